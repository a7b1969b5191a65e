/*
 * Space or the button toggles time between frozen and running, switching the traffic lights and
 * the music pause along with it.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public Controller controller;
	public BackgroundSound songController;

	private void Update(){
		if(Input.GetKeyDown(KeyCode.Space))
			PauseGame();
	}

	public void PauseGame(){
		if(Time.timeScale != 0){
			Time.timeScale = 0f;
			controller.LightsOut();
			songController.SetSong();
		}
		else{
			Time.timeScale = 1f;
			controller.LightsOn();
			songController.SetSong();
		}
	}
}
