/*
 * On hitting a same-tagged unit or a pedestrian, plays a crash sound, returns this unit to its
 * spawner's pool and costs one life point.
 */
using UnityEngine;

public class CarTrigger : MonoBehaviour {
	
	private Unit car;
	
	// Use this for initialization
	void Start () {
		car = GetComponent<Unit>();
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == gameObject.tag || collider.tag == "Pedestrian") 
		{
			car.spawner.noisesManager.crashNoise();
			car.spawner.DisableUnit (gameObject);
			car.spawner.controller.UpdateLifePoint (-1);
		}
	}
}
