using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pools units of unitsTag from unitSet and spawns them on random lanes on a timer. Units reaching
/// this trigger are scored and requeued.
/// </summary>
public class UnitSpawner : MonoBehaviour {

	public GameObject unitSet;
	public string unitsTag;
	
	private Queue<GameObject> unitQueue;
	private GameObject unit;

	public Vector3[] spawnPos;
	public float minSpawnRate;
	public float maxSpawnRate;
	public float alternativeSpawnRate;
	public float minRay;
	public float maxRay;
	private float spawnTimer;

	public PathLimit[] spawnZone;
	public Controller controller;
	public BalloonSpawner balloonSpawner;
	public NoisesManager noisesManager;

	// Use this for initialization
	void Start () {
		unitQueue = new Queue<GameObject> ();
		//Put'em all on queue
		foreach (Transform obj in unitSet.transform) {
			if(obj.tag == unitsTag)
				unitQueue.Enqueue(obj.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		//If there is any space, ask for a unit randomly
		if (spawnTimer > 0) {
			spawnTimer -= Time.deltaTime;
		} else {
			// With an empty pool it retries after alternativeSpawnRate instead of a full interval.
			if(unitQueue.Count > 0){
				CheckUnits();
				spawnTimer = Random.Range (minSpawnRate, maxSpawnRate);
			}
			else{
				spawnTimer = alternativeSpawnRate;
			}
		}
	}
	
	//Test.. if it can instantiate a unit
	void CheckUnits(){
		// If the head unit is still active, or the chosen lane is occupied, this cycle spawns
		// nothing.
		if (!unitQueue.Peek ().activeInHierarchy) {
			int index = Random.Range(0, spawnPos.Length);
			// spawnZone must be at least as long as spawnPos, with matching indices.
			if(spawnZone[index].empty)
				EnableUnit(index);
		}
	}
	
	private void EnableUnit(int path){
		//Ask for a new unit, place on the position and give him a ray length randomly. Then enable
		unit = unitQueue.Dequeue ();
		unit.transform.position = spawnPos[path];
		unit.GetComponent<Unit>().SetUnitRayLength( Random.Range (minRay, maxRay));
		unit.SetActive (true);
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// Scores the unit's score value at the moment it arrives.
		if (collider.tag == unitsTag) {
			controller.UpdateScore(collider.gameObject.GetComponent<Unit>().score);
			DisableUnit (collider.gameObject);
		}
	}
	
	/// <summary>
	/// The unit must not already be in the queue, or it would be handed out twice.
	/// </summary>
	public void DisableUnit(GameObject unit){
		unit.SetActive (false);
		unit.transform.position = new Vector3 (0, 0, 0);
		unitQueue.Enqueue (unit);
	}

	//Method for update the stat of the units on spawner
	public void UpdateUnitsStat(int score, float speed, float patience){
		foreach(Transform obj in unitSet.transform){
			// Every child of unitSet, active or not, must carry a Unit.
			Unit o = obj.gameObject.GetComponent<Unit>();
			o.score += score;
			o.maxSpeed += speed;
			
			//Because the max patience is reduced by seconds
			if(o.maxPatience + patience > 2.0f)
				o.maxPatience += patience;
		}
	}

	/// <summary>
	/// Adds deltas instead of setting values, and nothing here clamps the rates or ray lengths.
	/// </summary>
	public void SetUnitSpawnerStat(float minSR, float maxSR, float altSR, float minRay, float maxRay){
		minSpawnRate += minSR;
		maxSpawnRate += maxSR;
		alternativeSpawnRate += altSR;
		this.minRay += minRay;
		this.maxRay += maxRay;
	}
}
