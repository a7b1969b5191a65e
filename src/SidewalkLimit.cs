/*
 * Marks the zone occupied when a Pedestrian-tagged collider enters and empty when one leaves;
 * PedestrianSpawner spawns only into empty zones.
 */
using UnityEngine;

public class SidewalkLimit : MonoBehaviour
{
    public bool empty = true;

    void OnTriggerEnter(Collider collider) {
        if (collider.tag == "Pedestrian") {
            empty = false;
        }
    }

    void OnTriggerExit(Collider collider) {
        if (collider.tag == "Pedestrian") {
            empty = true;
        }
    }
}
