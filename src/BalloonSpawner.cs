/*
 * Pools the children of balloonSet tagged "Balloon" in a queue and hands one to a unit on request.
 * When a balloon disables itself, it is moved back to the origin and requeued.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BalloonSpawner : MonoBehaviour {

	public GameObject balloonSet;
	public Queue<GameObject> balloonQueue;

	private GameObject balloon;
	
	// Use this for initialization
	void Start () {
		balloonQueue = new Queue<GameObject>();
		
		foreach(Transform obj in balloonSet.transform){
			if(obj.tag == "Balloon")
				balloonQueue.Enqueue(obj.gameObject);
		}
	}

	public void AskForBalloon(Unit unit){
		// If the queue is empty or its head is still active, the request is dropped without retry.
		if(balloonQueue.Count > 0 && !balloonQueue.Peek().activeInHierarchy){
			balloon = balloonQueue.Dequeue();
			balloon.transform.position = unit.transform.position;
			balloon.GetComponent<Balloon>().unit = unit;
			balloon.SetActive(true);
		}
	}

	public void DisableBalloon(GameObject balloon){
		balloon.transform.position = new Vector3(0, 0, 0);
		balloonQueue.Enqueue(balloon);
	}
}
