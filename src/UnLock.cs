/*
 * A component whose only data is a public building id.
 */
using UnityEngine;

public class UnLock : MonoBehaviour
{
    public int buildingId;
}
