using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Same pooling scheme as UnitSpawner, for objects tagged Car, with default rates and ray lengths
/// set in code.
/// </summary>
public class CarSpawner : MonoBehaviour {

	public GameObject carSet;
	private Queue<GameObject> cars;
	private GameObject car;

	public Vector3[] spawnPos;
	public float minSpawnRate = 1.0f;
	public float maxSpawnRate = 3.5f;
	public float alternativeSpawnRate = 0.5f;
	public float minCarRay = 2.0f;
	public float maxCarRay = 3.0f;
	private float spawnTimer;

	public RoadLimit[] spawnZone;
	public StageController controller;

	// Use this for initialization
	void Start () {
		cars = new Queue<GameObject>();
		//Put cars on the queue
		foreach (Transform obj in carSet.transform) {
			if(obj.tag == "Car")
				cars.Enqueue(obj.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		//If there is any space, ask for a car randomly
		if (spawnTimer > 0) {
			spawnTimer -= Time.deltaTime;
		} else {
			if(cars.Count > 0){
				CheckCars();
				// Next attempt comes 1.0 to 3.5 s later by default, whether or not a car was
				// placed.
				spawnTimer = Random.Range (minSpawnRate, maxSpawnRate);
			}
			else{
				spawnTimer = alternativeSpawnRate;
			}
		}
	}
	
	//Test.. if it can instantiate a car
	void CheckCars(){
		// A car still active at the head of the queue blocks spawning this cycle.
		if (!cars.Peek ().activeInHierarchy) {
			int index = Random.Range(0, spawnPos.Length);
			// spawnZone must align by index with spawnPos.
			if(spawnZone[index].empty)
				EnableCar(index);
		}
	}
	
	private void EnableCar(int road){
		//Ask for a new car, place on the road and give him a ray length randomly. Then enable
		car = cars.Dequeue ();
		car.transform.position = spawnPos[road];
		// Ray length is 2 to 3 by default. The car applies it only on its first Start.
		car.GetComponent<Car>().SetCarRayLength( Random.Range (minCarRay, maxCarRay));
		car.SetActive (true);
	}
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == "Car") {
			controller.UpdateScore(collider.gameObject.GetComponent<Car>().score);
			DisableCar (collider.gameObject);
		}
	}
	
	/// <summary>
	/// Deactivating first runs Car.OnDisable, which restores speed and patience before the car is
	/// requeued.
	/// </summary>
	public void DisableCar(GameObject car){
		car.SetActive (false);
		car.transform.position = new Vector3 (0, 0, 0);
		cars.Enqueue (car);
	}
}
