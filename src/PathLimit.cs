using UnityEngine;

public class PathLimit : MonoBehaviour {

	public string unitsTag;
	/// <summary>
	/// Spawners place a unit here only while this is true. It turns true again when the last matching
	/// unit inside has left.
	/// </summary>
	public bool empty = true;
	private int unitsInside;
	
	void OnTriggerEnter(Collider collider)
	{
		if (collider.tag == unitsTag) {
			unitsInside++;
			empty = false;
		}
	}
	void OnTriggerExit(Collider collider)
	{
		if (collider.tag == unitsTag) 
			empty = --unitsInside == 0;
	}
}
