using UnityEngine;

public class RotateAroundFire : MonoBehaviour {

	
	public GameObject target;
	
	// Update is called once per frame
	void Update () {
		// Turns 0.5 degrees per frame, so orbit speed follows frame rate.
		transform.RotateAround(target.transform.position, Vector3.up,0.5f);
	}
}
