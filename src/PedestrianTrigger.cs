/*
 * When hit by a car, plays a crash sound, returns this pedestrian to its spawner's pool and costs
 * one life point.
 */
using UnityEngine;

public class PedestrianTrigger : MonoBehaviour {
	
	private Unit pedestrian;
	
	// Use this for initialization
	void Start () {
		pedestrian = GetComponent<Unit>();
	}
	
	void OnTriggerEnter(Collider collider){
		if(collider.tag == "Car"){
			pedestrian.spawner.noisesManager.crashNoise();
			pedestrian.spawner.DisableUnit(gameObject);
			pedestrian.spawner.controller.UpdateLifePoint(-1);
		}
	}
}
