/*
 * Units halt here when unitType matches theirs and stop is true.
 */
using UnityEngine;

public class SignalCollider : MonoBehaviour {
	public int unitType;
	public bool stop;
}
