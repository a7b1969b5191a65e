/*
 * Keeps a queue of inactive pedestrians and, on a randomized timer, places the head of the queue
 * at a random spawn point whose sidewalk zone is empty. Pedestrians rejoin the queue on reaching
 * this object's trigger, which adds their score, or when a car hits them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PedestrianSpawner : MonoBehaviour
{
    public GameObject pedestrianSet;
    Queue<GameObject> people;
    GameObject person;
    public Vector3[] spawnPos;
    float spawnTimer;
    public float minSpawnRate = 1;
    public float maxSpawnRate = 2;
    public float alternativeSpawnRate = 0.5f;
    public float minPersonRay = 0.5f;
    public float maxPersonRay = 1f;
    public SidewalkLimit[] spawnZone;
    public StageController controller;

    void Start()
    {
        people = new Queue<GameObject>();
        foreach (Transform obj in pedestrianSet.transform) {
            if (obj.tag == "Pedestrian") {
                people.Enqueue(obj.gameObject);
            }
        }
    }

    void Update()
    {
        if (spawnTimer > 0) {
            spawnTimer -= Time.deltaTime;
        } else {
            // A spawn attempt resets the random delay even if nothing spawned; an empty pool
            // retries after alternativeSpawnRate.
            if (people.Count > 0) {
                CheckPeople();
                spawnTimer = Random.Range(minSpawnRate, maxSpawnRate);
            } else {
                spawnTimer = alternativeSpawnRate;
            }
        }
    }

    void CheckPeople() {
        if (!people.Peek().activeInHierarchy) {
            // The same index selects the spawnZone entry, so spawnZone needs at least as many
            // entries as spawnPos.
            int n = Random.Range(0, spawnPos.Length);
            if (spawnZone[n].empty) {
                EnablePerson(n);
            }
        }
    }

    void EnablePerson(int sidewalk) {
        person = people.Dequeue();
        person.transform.position = spawnPos[sidewalk];
        // Set before SetActive, since Pedestrian.Start reads the ray length on first activation.
        person.GetComponent<Pedestrian>().SetPersonRayLength(Random.Range(minPersonRay, maxPersonRay));
        person.SetActive(true);
    }

    void OnTriggerEnter(Collider collider) {
        if (collider.tag == "Pedestrian") {
            controller.UpdateScore(collider.gameObject.GetComponent<Pedestrian>().score);
            DisablePerson(collider.gameObject);
        }
    }

    public void DisablePerson(GameObject person) {
        // Deactivating runs Pedestrian.OnDisable, which resets its speed and patience before it
        // rejoins the queue.
        person.SetActive(false);
        person.transform.position = new Vector3(0, 0, 0);
        people.Enqueue(person);
    }
}
