/*
 * Rescales a particle effect at start. Awake records each system's original sizes, and Start
 * multiplies them and the transform scale by ScaleSize.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScaleParticles : MonoBehaviour
{
    public float ScaleSize = 1f;

    /// <summary>
    /// A flat list holding startSize for each system, then lengthScale and velocityScale when that
    /// system has a renderer.
    /// </summary>
    private List<float> initialSizes = new List<float>();

    void Awake()
    {
        var particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();
        foreach (var ps in particleSystems)
        {
            initialSizes.Add(ps.startSize);

            var renderer = ps.GetComponent<ParticleSystemRenderer>();
            if (renderer)
            {
                initialSizes.Add(renderer.lengthScale);
                initialSizes.Add(renderer.velocityScale);
            }
        }
    }

    void Start()
    {
        gameObject.transform.localScale = new Vector3(ScaleSize, ScaleSize, ScaleSize);

        var i = 0;
        var particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>();

        foreach (var ps in particleSystems)
        {
            // Reads the list in the same order it was written in Awake, so the child systems and
            // their renderers must not change in between. With ScaleSize 2, a startSize of 0.5
            // becomes 1.
            ps.startSize = initialSizes[i++] * ScaleSize;

            var renderer = ps.GetComponent<ParticleSystemRenderer>();
            if (renderer)
            {
                renderer.lengthScale = initialSizes[i++] * ScaleSize;
                renderer.velocityScale = initialSizes[i++] * ScaleSize;
            }
        }
    }
}
