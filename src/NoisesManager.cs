using UnityEngine;

public class NoisesManager : MonoBehaviour {

	public AudioClip[] madClip;
	public AudioClip[] collisionClip;
	public float madClipVolume;
	public float collisionClipVolume;
	
	/// <summary>
	/// Integer Random.Range excludes its upper bound, so the pick runs from index 1 to Length-1.
	/// </summary>
	public void makeNoise(){
		int rand = Random.Range(1, madClip.Length);
		AudioSource.PlayClipAtPoint(madClip[rand], transform.position, madClipVolume);
	}

	public void crashNoise(){
		int rand = Random.Range(1, collisionClip.Length);
		AudioSource.PlayClipAtPoint(collisionClip[rand], transform.position, collisionClipVolume);
	}
}
