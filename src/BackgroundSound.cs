/*
 * Plays a random clip from clip and re-invokes itself after that clip's length to pick the next.
 * SetSong toggles between paused and playing.
 */
using UnityEngine;

public class BackgroundSound : MonoBehaviour {
	public AudioClip[] clip;
	
	private bool pauseSong;
	
	// Use this for initialization
	void Start () 
	{
		PlaySong ();
	}
	
	private void PlaySong(){
		audio.clip = clip [Random.Range (0, clip.Length)];
		audio.Play ();
		Invoke ("PlaySong", audio.clip.length);
	}
	
	public void SetSong(){
		pauseSong = !pauseSong;
		if (pauseSong)
			audio.Pause ();
		else
			audio.Play();
	}
}
