using UnityEngine;

/// <summary>
/// Car-only mover: follows slower cars on the same axis and stops at a TrafficLight collider while
/// its stop flag is set.
/// </summary>
public class Car : MonoBehaviour {
	
	public CarSpawner spawner;
	public int score;
	public float carSpeed;
	private float currentCarSpeed;
	public bool xDirection;
	
	private Vector3 direction;
	private float rayLength;
	private bool hit;
	private RaycastHit hitInfo;
	private bool speedHasChanged;
	private string colliderTag;
	
	public Transform endPoint;
	public float maxPatience;
	public float currentPatience;
	private bool driverIsMad;
	
	// Use this for initialization
	void Start () {
		currentCarSpeed = carSpeed;
		currentPatience = maxPatience;
		direction = new Vector3 (0, 0, 1);
		// Start runs once per object, so the ray length from the first spawn stays for later
		// reuses.
		endPoint.localPosition += new Vector3 (0, 0, rayLength);
		if(xDirection)
			transform.eulerAngles += new Vector3(0, 90.0f, 0);
	}
	
	// Update is called once per frame
	void Update () {
		CheckRoad ();
		CheckPatienceBar();
		transform.Translate (direction * Time.deltaTime * currentCarSpeed);
	}	

	
	void OnGUI() 
	{
	}
		
	
	void CheckRoad(){
		//Should convert the endPoint to a world's space
		Vector3 endPointWorld = transform.TransformPoint (endPoint.localPosition);
		//Creates a helper vector for start drawing the line
		Vector3 startPointPos;
		// The ray starts half a unit behind the endpoint along the travel axis, so it probes only
		// a short stretch ahead.
		if(xDirection)
			startPointPos = new Vector3 (endPointWorld.x - 0.5f, endPointWorld.y, endPointWorld.z);
		else
			startPointPos = new Vector3 (endPointWorld.x, endPointWorld.y, endPointWorld.z - 0.5f);
		
		//Shoot an imaginary line in front of the car in the Hit layer to check if there is someone in his path
		hit = Physics.Linecast (startPointPos, endPoint.position, out hitInfo, 1 << LayerMask.NameToLayer ("Hit"));
		
		if (hit) {
			if(!driverIsMad){
				colliderTag = hitInfo.collider.tag;
				//If he hit something and is not mad, set his speed to the car speed either if the car or the traffic light
				if(colliderTag == "Car"){
					Car car = hitInfo.collider.gameObject.GetComponent<Car>();
					// Compares with carSpeed, not the current speed, so an already slowed car
					// still copies any slower car ahead.
					if(car.GetCarSpeed() < carSpeed && car.xDirection == xDirection){
						currentCarSpeed = car.GetCarSpeed();
						speedHasChanged = true;
					}
				}
				else if(colliderTag == "TrafficLight"){
					SignalCollider signal = hitInfo.collider.gameObject.GetComponent<SignalCollider>();
					// Any TrafficLight collider is obeyed whatever its unitType. The car resumes
					// only from a full stop.
					if(signal.stop)
						currentCarSpeed = 0;
					else if(currentCarSpeed == 0)
						currentCarSpeed = carSpeed;
				}
			}
		} 
		else{
			if(speedHasChanged){
				currentCarSpeed = carSpeed;	//If he hit nothing, reset the speed
				speedHasChanged = false;
			}
		}

		//Debug line for show the path
		Debug.DrawLine(startPointPos, endPoint.position, Color.red);
	}
	
	void CheckPatienceBar(){
		//Check if the patience has reached 0. If so, he is mad
		if(currentPatience <= 0){
			// driverIsMad stays set until OnDisable, so obstacles are ignored for the rest of this
			// trip.
			driverIsMad = true;
			currentCarSpeed = carSpeed;
		}

		//If he can't move, his patience will decrease, otherwise his patience will be recovering
		if(currentCarSpeed <= 0)
			currentPatience -= Time.deltaTime;
		else if(currentPatience < maxPatience)
			currentPatience += Time.deltaTime;
	}
	
	//Method for send the car speed to the traffic light
	public float GetCarSpeed(){
		return currentCarSpeed;
	}
	public void SetCarRayLength(float length){
		rayLength = length;
	}
	
	/// <summary>
	/// Both cars run this, so a car-to-car crash costs two life points.
	/// </summary>
	void OnTriggerEnter(Collider collider)
	{
		//When he crashes with a car or a pedestrian, disable him and take a life point
		if(collider.tag == "Car" || collider.tag == "Pedestrian"){
			spawner.DisableCar (gameObject);
			spawner.controller.UpdateLifePoint(-1);
		}
	}

	/// <summary>
	/// Resets state for pooling, because Start does not run again when a car is reused.
	/// </summary>
	void OnDisable(){
		currentCarSpeed = carSpeed;
		currentPatience = maxPatience;
		speedHasChanged = false;
		driverIsMad = false;
	}
}
