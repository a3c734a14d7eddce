/*
 * Moves its object straight to a given world position, with no easing or bounds.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public void MoveToPos(Vector3 pos)
    {
        transform.position = pos;
    }
}
