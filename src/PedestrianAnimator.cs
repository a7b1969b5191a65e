using UnityEngine;

public class PedestrianAnimator : MonoBehaviour {
	
	private Unit pedestrian;
	private Animator anim;
	
	// Use this for initialization
	void Start () {
		// Needs an Animator with a float parameter named speed on the same object.
		anim = GetComponent<Animator>();
		pedestrian = GetComponent<Unit>();
	}
	
	// Update is called once per frame
	void Update () {
		//Update the animator speed with the current speed of the pedestrian
		anim.SetFloat("speed", pedestrian.GetSpeed());
	}
}
