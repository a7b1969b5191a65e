/*
 * Runs the stage clock, shows life points, score and seconds, and ends the round by pausing time
 * once life points reach zero. At the times in eventTime it activates further spawners, then
 * raises car and pedestrian speed, score and impatience and shortens spawn delays. Pedestrian
 * calls UpdateLifePoint on a car hit and PedestrianSpawner calls UpdateScore; each event's changes
 * add to those of the events before it.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageController : MonoBehaviour
{
    private int eventIndex;
    private float timer;
    /// <summary>
    /// Seconds since start at which TriggerEvent fires the case with the same index; the last entry
    /// is moved forward so the extra event repeats.
    /// </summary>
    private float[] eventTime = { 15, 30, 60, 100, 150, 200, 260, 320, 380 };
    private bool thereIsEvents = true;
    public Text lifePointText;
    public Text scoreText;
    public Text seconds;
    private int lifePoint;
    public int playerLifePoint = 10;
    public int playerScore;
    public GameObject playButton;
    public Text RetryText;
    public LightController[] lightController;
    public CarSpawner carSpawner;
    public CarSpawner carSpawnerZ;
    public PedestrianSpawner pedestrianSpawner;
    public PedestrianSpawner pedestrianSpawnerZ;

    private void Awake() {
        // Time.timeScale is global and survives scene loads, so the pause set on game over is
        // undone when this stage starts again.
        if (Time.timeScale == 0) {
            Time.timeScale = 1;
        }
    }

    void Start()
    {
        timer = 0;
    }

    void Update()
    {
        timer += Time.deltaTime;
        seconds.text = ((int)timer).ToString();
        
        if (thereIsEvents) {
            if (eventIndex < eventTime.Length) {
                // At most one event fires per frame, and each index fires once, in order.
                if (timer >= eventTime[eventIndex]) {
                    TriggerEvent(eventIndex);
                    eventIndex++;
                }
            } else {
                thereIsEvents = false;
            }
        } else { // Extra event
            // After the last event, one frame clears thereIsEvents and the next pushes the final
            // time 18 seconds later and steps the index back, so case 8 fires at 380, then 398,
            // 416 and so on.
            eventTime[eventTime.Length - 1] += 18;
            eventIndex--;
            thereIsEvents = true;
        }

        // Integer division shows half the internal count: 10 shows 5, and after one car hit 9
        // shows 4.
        lifePoint = playerLifePoint / 2;
        lifePointText.text = lifePoint.ToString();
        scoreText.text = playerScore.ToString();

        CheckLifePoint();
    }

    void CheckLifePoint() {
        // A timeScale of 0 makes deltaTime zero, so the clock and all movement stop while Update
        // keeps running.
        if (playerLifePoint <= 0) {
            LightsOut();
            playButton.SetActive(true);
            RetryText.enabled = true;
            Time.timeScale = 0;
        }
    }

    public void UpdateLifePoint(int point) {
        playerLifePoint += point;
    }

    public void UpdateScore(int score) {
        playerScore += score;
    }

    /// <summary>
    /// Sets isEnabled to false on every LightController in the array when the round ends.
    /// </summary>
    void LightsOut() {
        for (int i = 0; i < lightController.Length; i++) {
            lightController[i].isEnabled = false;
        }
    }

    public void UpdateCarStat(GameObject set, int score, float speed, float patience) {
        // Walks only the direct children of the set, and each child needs a Car component.
        foreach (Transform car in set.transform) {
            Car cr = car.gameObject.GetComponent<Car>();
            cr.score += score;
            cr.carSpeed += speed;

            // Patience changes only if the result stays above 2: maxPatience 3 with -1 would give
            // 2, so it stays at 3.
            if (cr.maxPatience + patience > 2) {
                cr.maxPatience += patience;
            }
        }
    }

    public void UpdatePedestrianStat(GameObject set, int score, float speed, float patience) {
        foreach (Transform person in set.transform) {
            Pedestrian p = person.gameObject.GetComponent<Pedestrian>();
            p.score += score;
            // Active pedestrians take up the new base speed the next time their current speed is
            // reset from it.
            p.pedestrianSpeed += speed;

            // Same guard with a floor of 1.5: 2.5 with -1 gives 1.5 and is skipped.
            if (p.maxPatience + patience > 1.5f) {
                p.maxPatience += patience;
            }
        }
    }

    public void SetCarSpawnerStat(CarSpawner spawner, float minSR, float maxSR, float altSR, float minRay, float maxRay) {
        // Offsets are added to the spawner's current values, so changes from successive events
        // accumulate.
        spawner.minSpawnRate += minSR;
        spawner.maxSpawnRate += maxSR;
        spawner.alternativeSpawnRate += altSR;
        spawner.minCarRay += minRay;
        spawner.maxCarRay += maxRay;
    }

    public void SetPedestrianSpawnerStat(PedestrianSpawner spawner, float minSR, float maxSR, float altSR, float minRay, float maxRay) {
        spawner.minSpawnRate += minSR;
        spawner.maxSpawnRate += maxSR;
        spawner.alternativeSpawnRate += altSR;
        // minPersonRay and maxPersonRay bound the look-ahead length given to each pedestrian when
        // it spawns.
        spawner.minPersonRay += minRay;
        spawner.maxPersonRay += maxRay;
    }

    void TriggerEvent(int i) {
        // Cases 0 to 2 activate the Z car spawner and both pedestrian spawners, cases 3 to 7 raise
        // difficulty, and case 8 is the repeating extra event.
        switch (i) {
            case 0:
                print(" - 15 SEC. - ");
                carSpawnerZ.gameObject.SetActive(true);
                break;
            case 1:
                print(" - 30 SEC. - ");
                pedestrianSpawner.gameObject.SetActive(true);
                break;
            case 2:
                print(" - 60.0 SEC. - ");
                pedestrianSpawnerZ.gameObject.SetActive(true);
                break;
            case 3:
                print(" -  100.0 SEC. - ");
                // score, speed, patience

                UpdateCarStat(carSpawner.carSet, 0, 0.2f, -1);
                UpdateCarStat(carSpawnerZ.carSet, 0, 0.2f, -1);
                UpdatePedestrianStat(pedestrianSpawner.pedestrianSet, 0, 0.2f, -1);
                UpdatePedestrianStat(pedestrianSpawnerZ.pedestrianSet, 0, 0.2f, -1);
                break;
            case 4:
                print(" -  150.0 SEC. - ");

                // Arguments are offsets for the minimum, maximum and alternative spawn rates, then
                // for the minimum and maximum ray lengths.
                SetCarSpawnerStat(carSpawner, -0.50f, -1, 0, 0, 0);
                SetCarSpawnerStat(carSpawnerZ, -0.50f, -1, 0, 0, 0);
                SetPedestrianSpawnerStat(pedestrianSpawner, -0.50f, -1, 0, 0, 0);
                SetPedestrianSpawnerStat(pedestrianSpawnerZ, -0.50f, -1, 0, 0, 0);

                UpdateCarStat(carSpawner.carSet, 2, 0.2f, -1);
                UpdateCarStat(carSpawnerZ.carSet, 2, 0.2f, -1);
                UpdatePedestrianStat(pedestrianSpawner.pedestrianSet, 1, 0.2f, -1);
                UpdatePedestrianStat(pedestrianSpawnerZ.pedestrianSet, 1, 0.2f, -1);
                break;
            case 5:
                print(" -  200.0 SEC. - ");

                SetCarSpawnerStat(carSpawner, -0.50f, -1, 0, 0, 0);
                SetCarSpawnerStat(carSpawnerZ, -0.50f, -1, 0, 0, 0);

                SetPedestrianSpawnerStat(pedestrianSpawner, -0.50f, -2, -0.5f, 0, 0);
                SetPedestrianSpawnerStat(pedestrianSpawnerZ, -0.50f, -2, -0.5f, 0, 0);

                UpdateCarStat(carSpawner.carSet, 2, 0.2f, -1);
                UpdateCarStat(carSpawnerZ.carSet, 2, 0.2f, -1);
                UpdatePedestrianStat(pedestrianSpawner.pedestrianSet, 1, 0.2f, -1);
                UpdatePedestrianStat(pedestrianSpawnerZ.pedestrianSet, 1, 0.2f, -1);
                break;
            case 6:
                print(" -  260.0 SEC. - ");

                SetCarSpawnerStat(carSpawner, -0.50f, -1, -0.25f, -0.05f, -0.05f);
                SetCarSpawnerStat(carSpawnerZ, -0.50f, -1, -0.25f, -0.05f, -0.05f);
                
                SetPedestrianSpawnerStat(pedestrianSpawner, -0.50f, -2, -0.5f, -0.05f, -0.05f);
                SetPedestrianSpawnerStat(pedestrianSpawnerZ, -0.50f, -2, -0.5f, -0.05f, -0.05f);

                UpdateCarStat(carSpawner.carSet, 2, 0.2f, -1);
                UpdateCarStat(carSpawnerZ.carSet, 2, 0.2f, -1);
                UpdatePedestrianStat(pedestrianSpawner.pedestrianSet, 1, 0.2f, -1);
                UpdatePedestrianStat(pedestrianSpawnerZ.pedestrianSet, 1, 0.2f, -1);
                break;
            case 7:
                print(" -  320.0 SEC. - ");

                SetCarSpawnerStat(carSpawner, -0.50f, -.5f, -0.25f, -0.05f, -0.05f);
                SetCarSpawnerStat(carSpawnerZ, -0.50f, -.5f, -0.25f, -0.05f, -0.05f);
                
                SetPedestrianSpawnerStat(pedestrianSpawner, -.50f, -1.5f, -0.5f, -0.05f, -0.05f);
                SetPedestrianSpawnerStat(pedestrianSpawnerZ, -.50f, -1.5f, -0.5f, -0.05f, -0.05f);

                // This event doubles the speed and patience steps of the earlier ones and adds
                // more score.
                UpdateCarStat(carSpawner.carSet, 3, 0.4f, -2);
                UpdateCarStat(carSpawnerZ.carSet, 3, 0.4f, -2);
                
                UpdatePedestrianStat(pedestrianSpawner.pedestrianSet, 2, 0.4f, -2);
                UpdatePedestrianStat(pedestrianSpawnerZ.pedestrianSet, 2, 0.4f, -2);
                break;
            case 8:
                print(" - Extra - ");
                // score, speed, patience
                UpdateCarStat(carSpawner.carSet, 5, 0.2f, -0.05f);
                UpdateCarStat(carSpawnerZ.carSet, 5, 0.2f, -0.05f);
                UpdatePedestrianStat(pedestrianSpawner.pedestrianSet, 5, 0.2f, -0.05f);
                UpdatePedestrianStat(pedestrianSpawnerZ.pedestrianSet, 5, 0.2f, -0.05f);
                break;
            default:
                break;
        }
    }
}
