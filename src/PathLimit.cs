using UnityEngine;

public class PathLimit : MonoBehaviour {

	public string unitsTag;
	/// <summary>
	/// Spawners place a unit here only while this is true. It follows the latest matching enter or
	/// exit.
	/// </summary>
	public bool empty = true;
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == unitsTag)
			empty = false;
	}
	void OnTriggerExit(Collider collider)
	{
		if (collider.tag == unitsTag) 
			empty = true;
	}
}
