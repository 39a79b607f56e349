/*
 * Turns this object to face target every frame.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {
	
	public  Transform target;
	void Update () {
		transform.LookAt (target);
	}
}
