/*	LightController.cs
 * 	Controlador de semaforo. Ligado a um SignalCollider
 */
using UnityEngine;

/// <summary>
/// Toggles one traffic light between red and green from a named input button or a mouse click. It
/// also flips its SignalCollider's stop flag so that units halt or proceed.
/// </summary>
public class LightController : MonoBehaviour {
	public SignalCollider signalCollider;
	public GameObject lightOnRoadObject;
	public GameObject lightObject;
	public float RedLocalZ;
	public float GreenLocalZ;
	public string button;
	public AudioClip clip;
	/// <summary>
	/// Controller's LightsOut clears this and LightsOn sets it, blocking toggling while paused or
	/// after game over.
	/// </summary>
	public bool isEnabled = true;
	
	private Light lightOnRoad;
	private Light light;
	private Color red;
	private Color green;
	
	// Use this for initialization
	void Start ()
	{
		lightOnRoad = lightOnRoadObject.GetComponent<Light> ();
		light = lightObject.GetComponent<Light> ();
		red = Color.red;
		green = Color.green;
	}
	
	// Update is called once per frame
	void Update () 
	{

		if(isEnabled && Input.GetButtonDown (button))
			ChangeColor();
	}
	
	void OnMouseOver()
	{
		if(isEnabled && Input.GetMouseButtonDown (0))
			ChangeColor();
	}

	void ChangeColor () 
	{
		AudioSource.PlayClipAtPoint(clip, transform.position);
		// stop and the light colour are flipped separately, so they stay matched only if the scene
		// starts them in agreement.
		signalCollider.stop = !signalCollider.stop;
		if (light.color == red)
		{
			lightObject.transform.localPosition = new Vector3 (lightObject.transform.localPosition.x, lightObject.transform.localPosition.y, GreenLocalZ);
			light.color = green;
			lightOnRoad.color = green;
		} 
		else 
		{
			lightObject.transform.localPosition = new Vector3 (lightObject.transform.localPosition.x, lightObject.transform.localPosition.y, RedLocalZ);
			light.color = red;
			lightOnRoad.color = red;
		}
	}
}
