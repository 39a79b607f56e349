/*
 * Makes the object blink by switching its MeshRenderer and Light off and on together every 0.1
 * seconds, which gives five cycles a second.
 */
using UnityEngine;
using System.Collections;

public class Lights : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine ("LightsOn");
	}

	IEnumerator LightsOn(){
		while (true) {
			GetComponent<MeshRenderer>().enabled=false;
			GetComponent<Light>().enabled=false;
			yield return new WaitForSeconds(.1f);
			GetComponent<MeshRenderer>().enabled=true;
			GetComponent<Light>().enabled=true;
			yield return new WaitForSeconds(.1f); 
		}
	}

}
