/*
 * Spins in place about the world vertical axis, 30 degrees every frame.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	void Update () {
	
		transform.RotateAround (transform.position, Vector3.up, 30);
	}
}
