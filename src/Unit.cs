using UnityEngine;

/// <summary>
/// Shared mover for cars and pedestrians. It follows slower units, stops at matching signals, and
/// ignores both once patience runs out.
/// </summary>
public class Unit : MonoBehaviour {

	public UnitSpawner spawner;
	public int unitType;		//0 - Car 		1 - Pedestrian
	public bool xDirection;

	private Vector3 direction;
	private float rayLength;
	private bool hit;
	private RaycastHit hitInfo;
	private bool speedHasChanged;
	private string colliderTag;

	public Transform endPoint;
	private Vector3 endPointWorld;
	private Vector3 startPointPos;

	public float rayOffset;
	public int score;

	public float maxSpeed;
	private float currentSpeed;

	public float maxPatience;
	private float currentPatience;
	public float patiencePercentage;

	private bool haveBalloon;
	private bool isMad;
	private bool madeNoise;
	
	// Use this for initialization
	void Start () {
		// Start runs once per object, so this rotation is applied only on first activation, not on
		// pool reuse.
		if(xDirection)
			transform.eulerAngles += new Vector3(0, 90.0f, 0);

		currentSpeed = maxSpeed;
		currentPatience = maxPatience;
		// Overrides any inspector value, so the balloon appears at half of max patience.
		patiencePercentage = 0.5f;
		direction = new Vector3 (0, 0, 1);
		// The spawner sets rayLength before the first activation. This extension uses that first
		// value only.
		endPoint.localPosition += new Vector3 (0, 0, rayLength);
	}
	
	// Update is called once per frame
	void Update () {
		CheckPath ();
		CheckPatienceBar();
		transform.Translate (direction * Time.deltaTime * currentSpeed);
	}

	void CheckPath(){
		// Calculate his vector in world space
		endPointWorld = transform.TransformPoint(endPoint.localPosition);
		// The ray starts at the unit's own x and z, at the endpoint's height, so it covers the
		// whole stretch ahead.
		startPointPos = new Vector3(transform.position.x, endPointWorld.y, transform.position.z);
		
		// Shoot an imaginary line in front of him in the Hit layer to check if there is someone in his path
		hit = Physics.Linecast (startPointPos, endPoint.position, out hitInfo, 1 << LayerMask.NameToLayer ("Hit"));
		
		if (hit) {
			if(!isMad){
				colliderTag = hitInfo.collider.tag;
				//If he hit something and is not mad, set his speed to the obstacle speed either if it's an unit or the traffic light
				if(colliderTag == gameObject.tag){
					Unit unit = hitInfo.collider.gameObject.GetComponent<Unit>();
					// Slows only for a slower unit moving on the same axis. Crossing units are
					// ignored here.
					if(unit.GetSpeed() < currentSpeed && unit.xDirection == xDirection){
						currentSpeed = unit.GetSpeed();
						speedHasChanged = true;
					}
				}
				else if(colliderTag == "SignalCollider" && unitType == hitInfo.collider.GetComponent<SignalCollider>().unitType){
					SignalCollider signal = hitInfo.collider.gameObject.GetComponent<SignalCollider> ();
					// A stop signal halts the unit. A go signal resumes it only from a full stop.
					if (signal.stop)
						currentSpeed = 0;
					else if(currentSpeed == 0)
						currentSpeed = maxSpeed;
				}
			}
		} 
		else{
			if(speedHasChanged){
				currentSpeed = maxSpeed;	//If he hit nothing, reset the speed
				speedHasChanged = false;
			}
		}
		
		//Debug line for show the path
		Debug.DrawLine(startPointPos, endPoint.position, Color.red);
	}
	
	void CheckPatienceBar(){
		// Asks for a balloon once per spawn. haveBalloon is set even when no pooled balloon was
		// free.
		if(!haveBalloon && currentPatience <= (maxPatience * patiencePercentage)){
			spawner.balloonSpawner.AskForBalloon(GetComponent<Unit>());
			haveBalloon = true;
		}
		// Complains at 20% of max patience, e.g. at 2 s when max patience is 10.
		if(!madeNoise && currentPatience <= (maxPatience * 0.2f)){
			spawner.noisesManager.makeNoise();
			madeNoise = true;
		}
		//Check if the patience has reached 0. If so, he is mad
		if(currentPatience <= 0){
			// Once mad, the unit runs at max speed and ignores obstacles until it is disabled.
			isMad = true;
			currentSpeed = maxSpeed;
		}
		
		//If he can't move, his patience will decrease, otherwise his patience will be recovering
		if(currentSpeed <= 0)
			currentPatience -= Time.deltaTime;
		else if(currentPatience < maxPatience)
			currentPatience += Time.deltaTime;
	}
	
	//Method for send the unit's speed to the traffic light
	public float GetSpeed(){
		return currentSpeed;
	}
	public float GetPatience(){
		return currentPatience;
	}
	public void SetUnitRayLength(float length){
		rayLength = length;
	}

	/// <summary>
	/// Resets state for pooling, because Start does not run again when a unit is reused.
	/// </summary>
	void OnDisable(){
		currentSpeed = maxSpeed;
		currentPatience = maxPatience;
		speedHasChanged = false;
		isMad = false;
		haveBalloon = false;
		madeNoise = false;
	}
}
