/*
 * Exposes its mats array globally through Instance, which Awake sets.
 */
using UnityEngine;

public class MatMgr : MonoBehaviour
{
    public static MatMgr Instance;
    public Material[] mats;

    private void Awake()
    {
        Instance = this;
    }
}
