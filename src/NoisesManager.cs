/*
 * Plays a random clip from madClip or collisionClip at this object's position and set volume.
 * Units call makeNoise when impatient and crashNoise on collisions.
 */
using UnityEngine;

public class NoisesManager : MonoBehaviour {

	public AudioClip[] madClip;
	public AudioClip[] collisionClip;
	public float madClipVolume;
	public float collisionClipVolume;
	
	public void makeNoise(){
		int rand = Random.Range(0, madClip.Length);
		AudioSource.PlayClipAtPoint(madClip[rand], transform.position, madClipVolume);
	}

	public void crashNoise(){
		int rand = Random.Range(0, collisionClip.Length);
		AudioSource.PlayClipAtPoint(collisionClip[rand], transform.position, collisionClipVolume);
	}
}
