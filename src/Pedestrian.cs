/*
 * Moves a pooled pedestrian along its local forward axis, matching a slower pedestrian ahead on
 * the same axis and stopping at a red pedestrian signal, both found by a line cast ahead of it.
 * Each frame Update runs CheckSidewalk, then CheckPatienceBar, then moves at the speed they leave.
 * Standing still drains patience, and once it runs out the pedestrian ignores everything ahead and
 * walks at base speed.
 */
using UnityEngine;

public class Pedestrian : MonoBehaviour
{
    public PedestrianSpawner spawner;
    public bool xDirection; // Used to change the move direction

    private Vector3 direction; 
    private float rayLength; // Access from pedestrian spawner
    private bool hit;
    private RaycastHit hitInfo;
    private bool speedHasChanged;
    private string colliderTag;
    public Transform endPoint;
    public int score;
    public float pedestrianSpeed;
    float currentPedestrianSpeed;
    public float maxPatience;
    float currentPatience;
    Animator anim;
    bool pedestrianIsMad;

    void Start()
    {
        currentPedestrianSpeed = pedestrianSpeed;
        currentPatience = maxPatience;
        direction = new Vector3(0, 0, 1);

        // Start runs only on the first activation, so the end point is pushed forward by the ray
        // length the spawner set before that activation.
        endPoint.localPosition += new Vector3(0, 0, rayLength);

        if (xDirection) {
            // Translate works in local space, so turning 90 degrees about y makes the same forward
            // vector carry the pedestrian along world x.
            transform.eulerAngles += new Vector3(0, 90, 0);
        }

        anim = gameObject.GetComponent<Animator>();
    }

    void Update()
    {
        CheckSidewalk();
        CheckPatienceBar();

        anim.SetFloat("speed", currentPedestrianSpeed);
        transform.Translate(direction * Time.deltaTime * currentPedestrianSpeed);
    }

    void CheckSidewalk() {
        Vector3 endPointPos = transform.TransformPoint(endPoint.localPosition);
        // The cast starts at the end point's height so that it runs level.
        Vector3 startPoint = new Vector3(transform.position.x, endPointPos.y, transform.position.z);
        hit = Physics.Linecast(startPoint, endPoint.position, out hitInfo, 1 << LayerMask.NameToLayer("Hit"));

        if (hit) {
            if (!pedestrianIsMad) {
                colliderTag = hitInfo.collider.tag;
                if (colliderTag == "Pedestrian") {
                    Pedestrian p = hitInfo.collider.gameObject.GetComponent<Pedestrian>();
                    // Compares against this pedestrian's base speed, not its current one, and only
                    // follows pedestrians moving along the same axis.
                    if (p.GetPedestrianSpeed() < pedestrianSpeed && p.xDirection == xDirection) {
                        currentPedestrianSpeed = p.GetPedestrianSpeed();
                        speedHasChanged = true;
                    }
                } else if (colliderTag == "PedestrianSignal") {
                    SignalCollider sCollider = hitInfo.collider.gameObject.GetComponent<SignalCollider>();
                    if (sCollider.stop) {
                        currentPedestrianSpeed = 0;
                    } else if (currentPedestrianSpeed == 0) {
                        currentPedestrianSpeed = pedestrianSpeed;
                    }
                }
            }
        }
        else if (speedHasChanged) {
            currentPedestrianSpeed = pedestrianSpeed;
            speedHasChanged = false;
        }

        Debug.DrawLine(startPoint, endPoint.position, Color.green);
    }

    void CheckPatienceBar() {
        // With maxPatience 3, about three seconds at zero speed empty the bar; from then on the
        // pedestrian stays mad until OnDisable.
        if (currentPatience <= 0) {
            pedestrianIsMad = true;
            currentPedestrianSpeed = pedestrianSpeed;
        }
        if (currentPedestrianSpeed <= 0) {
            currentPatience -= Time.deltaTime;
        } else if (currentPatience < maxPatience) {
            currentPatience += Time.deltaTime;
        }
    }

    public float GetPedestrianSpeed() {
        return currentPedestrianSpeed;
    }

    public void SetPersonRayLength(float length) {
        rayLength = length;
    }

    void OnTriggerEnter(Collider collider) {
        // A car hit sends the pedestrian back to the pool and costs one life point.
        if (collider.tag == "Car") {
            spawner.DisablePerson(gameObject);
            spawner.controller.UpdateLifePoint(-1);
        }
    }

    void OnDisable() {
        // Restores per-use state so a pedestrian taken from the pool again starts at base speed
        // and full patience.
        currentPedestrianSpeed = pedestrianSpeed;
        currentPatience = maxPatience;
        speedHasChanged = false;
        pedestrianIsMad = false;
    }
}
