/*
 * Links a collider object to its Drone; BuildMain puts both on one object.
 */
using UnityEngine;

public class DroneCollision : MonoBehaviour
{
    public Drone drone;
}
