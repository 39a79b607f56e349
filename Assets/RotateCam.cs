/*
 * Orbits target about the world vertical axis, 0.5 degrees per frame.
 */
using UnityEngine;

public class RotateCam : MonoBehaviour {

	public GameObject target;

	void Update () {

		transform.RotateAround (target.transform.position, Vector3.up,.5f);
	}
}
