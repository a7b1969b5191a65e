/*
 * Moves the camera toward one of two preset positions, switching target on P (faster move) or O
 * (slower move).
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {
	public float speed;
	public Vector3[] pos;
	int index;
	bool asc;
	Vector3 newCamPos;
	// Use this for initialization
	void Start () {
		pos = new Vector3[2];
		pos[0] = new Vector3(-7f, 9f, -7f);
		pos[1] = new Vector3(-9.22f, 11.9f, -9.22f); 
		asc = true;
		index = 1;
		newCamPos = pos[index];
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.P)){
			speed = 0.5f;
			ChangeCam();
		}
		
		if(Input.GetKeyDown(KeyCode.O)){
			speed = 0.1f;
			ChangeCam();
		}
		
		transform.position = Vector3.MoveTowards(transform.position, newCamPos, speed * Time.deltaTime);
	}
	
	void ChangeCam(){
		// With two positions the direction flips at each end, so index alternates from 1 to 0,
		// then from 0 to 1.
		if((index == 0) || (index == pos.Length-1))
			asc = !asc;
		
		if(asc)
			index++;
		else
			index--;
		
		newCamPos = pos[index];
	}
}
