/*
 * Marks the zone occupied when a Car-tagged collider enters it and empty when one leaves.
 */
using UnityEngine;

public class RoadLimit : MonoBehaviour
{
    public bool empty = true;

    void OnTriggerEnter(Collider collider) {
        if (collider.tag == "Car") {
            empty = false;
        }
    }

    void OnTriggerExit(Collider collider) {
        if (collider.tag == "Car") {
            empty = true;
        }
    }
}
