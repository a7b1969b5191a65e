/*
 * Runs the game clock and difficulty schedule, shows lives, score and seconds, and ends the game
 * when life points run out. Each frame the timer is checked against eventTime, and reaching an
 * entry fires TriggerEvent, which enables more spawners or tightens spawner and unit stats. Game
 * over freezes time, pauses the music, disables the traffic lights and shows the retry controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour {
	public Text lifePointText;
	public Text scoreText;
	public Text seconds;
	public int playerLifePoint;
	public int playerScore;

	public GameObject playButton;
	public Text RetryText;
	public AudioClip gameOverClip;

	public LightController[] lightController;

	public UnitSpawner[] us;

	private int lifePoint;
	private int eventIndex;
	/// <summary>
	/// Thresholds in seconds, ascending; entry i fires case i of TriggerEvent.
	/// </summary>
	private float[] eventTime = {
		15.0f, 
		30.0f, 
		60.0f,
		100f,
		150f,
		200f,
		260f,
		320f,
		380f
	};
	private float timer;
	private bool thereIsEvents = true;
	private bool gameOver;

	/// <summary>
	/// Time.timeScale is global and survives a scene reload, so a restart after game over would
	/// otherwise stay frozen.
	/// </summary>
	void Awake(){
		if(Time.timeScale == 0f)
			Time.timeScale = 1f;
	}

	// Use this for initialization
	void Start () {
		timer = 0;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		seconds.text = ((int)timer).ToString();

		// After the last event fires, the next frame clears thereIsEvents. The frame after that
		// adds 18 to the last threshold and steps eventIndex back, so case 8 repeats at 398, 416,
		// 434 seconds and so on.
		if(thereIsEvents){
			if(eventIndex < eventTime.Length){
				if(timer >= eventTime[eventIndex]){
					TriggerEvent(eventIndex);
					eventIndex++;
				}
			}
			else{
				thereIsEvents = false;
			}
		}
		else{
			eventTime[eventTime.Length-1] += 18f;
			eventIndex--;
			thereIsEvents = true;
		}

		// -- UPDATE USER STATUS INFORMATION --

		lifePoint = playerLifePoint/2;	//There are 2 points available for each life
		lifePointText.text = lifePoint.ToString();
		scoreText.text = playerScore.ToString();

		CheckLifePoint ();
		CheckBadges ();
	}

	void CheckLifePoint(){
		// gameOver makes this run once; a zero timeScale then makes deltaTime zero, halting timers
		// and movement.
		if(playerLifePoint <= 0 && !gameOver){
			gameOver = true;
			GetComponent<BackgroundSound>().SetSong();

			KongregateAPI.SubmitData("score", playerScore);
			AudioSource.PlayClipAtPoint(gameOverClip, transform.position);
			LightsOut();
			playButton.SetActive(true);
			RetryText.enabled = true;
			Time.timeScale = 0f;
		}
	}

	void CheckBadges(){
		// These are checked each frame, so once a threshold is passed its badge is submitted on
		// every later frame.
		if(timer >= 275.0f)
			KongregateAPI.SubmitData("badge1", 1);
		if(timer >= 375.0f)
			KongregateAPI.SubmitData("badge2", 1);
		if(timer >= 475.0f)
			KongregateAPI.SubmitData("badge3", 1);
	}

	public void LightsOut(){
		for(int i = 0; i < lightController.Length; i++)
			lightController [i].isEnabled = false;
	}
	public void LightsOn(){
		for(int i = 0; i < lightController.Length; i++)
			lightController [i].isEnabled = true;
	}

	public void UpdateLifePoint(int point){
		playerLifePoint += point;
	}
	public void UpdateScore(int score){
		playerScore += score;
	}

	/// <summary>
	/// Negative SetUnitSpawnerStat arguments shorten spawn intervals and ray lengths.
	/// UpdateUnitsStat adds score and speed to every unit in a spawner's set, and lowers
	/// maxPatience only while the result stays above 2 seconds.
	/// </summary>
	private void TriggerEvent(int i){
		switch(i){
		case 0:	// 0.15s
			print (" - 15 SEC. - ");
			us[1].gameObject.SetActive(true);
			break;
		case 1:	// 0.30s
			print (" - 30 SEC. - ");
			us[2].gameObject.SetActive(true);
			break;
		case 2:	// 1.00s
			print (" - 60.0 SEC. - ");
			us[3].gameObject.SetActive(true);
			break;
		case 3:	// 1.40s
			print (" -  100.0 SEC. - ");
			for(int j = 0; j < us.Length; j++){
				us[j].UpdateUnitsStat(0, 0.2f, -1f);
			}
			break;
		case 4:
			print (" -  150.0 SEC. - ");
			for(int j = 0; j < us.Length; j++){
				us[j].UpdateUnitsStat(2, 0.2f, -1f);
				us[j].SetUnitSpawnerStat(-0.5f, -1f, 0, 0, 0);
			}
			break;
		case 5:
			print (" -  200.0 SEC. - ");
			us[0].SetUnitSpawnerStat(-0.5f, -1f, 0, 0, 0);
			us[1].SetUnitSpawnerStat(-0.5f, -1f, 0, 0, 0);
			us[2].SetUnitSpawnerStat(-0.5f, -2.0f, -0.5f, 0, 0);
			us[3].SetUnitSpawnerStat(-0.5f, -2.0f, -0.5f, 0, 0);

			for(int j = 0; j < us.Length; j++)
				us[j].UpdateUnitsStat(2, 0.2f, -1f);
			break;
		case 6:
			print (" -  260.0 SEC. - ");
			us[0].SetUnitSpawnerStat(-0.5f, -1f, -0.25f, -0.05f, -0.05f);
			us[1].SetUnitSpawnerStat(-0.5f, -1f, -0.25f, -0.05f, -0.05f);
			us[2].SetUnitSpawnerStat(-0.5f, -2.0f, -0.5f, -0.05f, -0.05f);
			us[3].SetUnitSpawnerStat(-0.5f, -2.0f, -0.5f, -0.05f, -0.05f);
			
			for(int j = 0; j < us.Length; j++)
				us[j].UpdateUnitsStat(2, 0.2f, -1f);
			break;
		case 7:
			print (" -  320.0 SEC. - ");
			us[0].SetUnitSpawnerStat(-0.5f, -0.5f, -0.25f, -0.05f, -0.05f);
			us[1].SetUnitSpawnerStat(-0.5f, -0.5f, -0.25f, -0.05f, -0.05f);
			us[2].SetUnitSpawnerStat(-0.5f, -1.5f, -0.5f, -0.05f, -0.05f);
			us[3].SetUnitSpawnerStat(-0.5f, -1.5f, -0.5f, -0.05f, -0.05f);
			
			us[0].UpdateUnitsStat(3, 0.4f, -2f);
			us[1].UpdateUnitsStat(3, 0.4f, -2f);
			us[2].UpdateUnitsStat(3, 0, -2f);
			us[3].UpdateUnitsStat(3, 0, -2f);
			break;
		case 8:
			print (" - Extra - ");
			us[0].UpdateUnitsStat(5, 0.2f, -0.1f);
			us[1].UpdateUnitsStat(5, 0.2f, -0.1f);
			us[2].UpdateUnitsStat(5, 0f, -0.15f);
			us[3].UpdateUnitsStat(5, 0f, -0.15f);
			break;
		}
	}
}
