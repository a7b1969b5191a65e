/*
 * Keeps a patience balloon above its unit while the unit's patience is between zero and its
 * warning fraction. Outside that range the balloon deactivates itself and returns to its spawner.
 */
using UnityEngine;

public class Balloon : MonoBehaviour {

	public BalloonSpawner spawner;
	public Unit unit;
	public Vector3 offset;

	// Use this for initialization
	void Start () {
		CheckUnit();
	}
	
	// Update is called once per frame
	void Update () {
		// With maxPatience 10 and patiencePercentage 0.5, the balloon shows while patience is
		// between 0 and 5.
		if(unit.GetPatience() > 0 && unit.GetPatience() < (unit.maxPatience * unit.patiencePercentage)){
			CheckPosition();
		}
		else
			gameObject.SetActive(false);
	}

	private void CheckUnit(){
		if(unit.tag == "Car"){
			if(unit.xDirection){
				offset = new Vector3(0.5f, 1.25f, -1f);
			}
			else{
				offset = new Vector3(0.1f, 1.25f, -0.25f);
			}
		}
		else if(unit.tag == "Pedestrian"){
			if(unit.xDirection){
				offset = new Vector3(0.25f, 1.5f, -1f);
			}
			else{
				offset = new Vector3(0.25f, 1.5f, -1f);
			}
		}
	}
	private void CheckPosition(){
		transform.position = unit.transform.position + offset;
	}
	private void OnDisable(){
		spawner.DisableBalloon(gameObject);
	}
}
