/*
 * Plays a click sound and loads the scene named MainScene.
 */
using UnityEngine;

public class PlayButton : MonoBehaviour {

	public AudioClip clip;

	public void PlayGame () {
		AudioSource.PlayClipAtPoint(clip, new Vector3(0, 0, 0));
		Application.LoadLevel("MainScene");
	}

}
