/*
 * Shows an intro camera shot of the current level's fire for ten seconds, then hands over to
 * normal play. Start reads the "Level" preference once, moves this camera to the matching preset
 * and turns on that level's heading, description and end text. For some levels it also starts
 * Rotate to orbit around target. FireLocateTime always runs: after ten seconds it stops the orbit,
 * turns on the driving camera, play and pause UI, shows the stop marker's mesh and destroys this
 * object, so nothing here runs afterward.
 */
using UnityEngine;
using System.Collections;

public class FireLocateCam : MonoBehaviour {

	/// <summary>
	/// All four arrays are indexed by level minus one, so each needs at least 15 entries for the
	/// levels handled.
	/// </summary>
	public GameObject[] FireLocateCamPositions;
	public GameObject RccMainCam;
	public GameObject PlayPanel;
	public GameObject LevelStopPoint;
	public GameObject StartLevelPanel;
	public GameObject pause;
	public GameObject TimeLeftImg;
	public GameObject target;

	public GameObject[] LevelDescription;
	public GameObject[] LevelHeading;
	public GameObject[] LevelEndtext;

	// Use this for initialization
	void Start () {
		// A level outside 1 to 15 matches no branch, so the camera stays where the scene put it
		// and no text appears, but the ten-second hand-off still runs.
		if (PlayerPrefs.GetInt ("Level") == 1) {
			transform.localPosition=FireLocateCamPositions[0].transform.position;
			transform.localRotation=FireLocateCamPositions[0].transform.rotation;
			LevelHeading[0].SetActive(true);
			LevelDescription[0].SetActive(true);
			LevelEndtext[0].SetActive(true);
		}

		else if (PlayerPrefs.GetInt ("Level") == 2) {
			transform.localPosition=FireLocateCamPositions[1].transform.position;
			transform.localRotation=FireLocateCamPositions[1].transform.rotation;
			LevelHeading[1].SetActive(true);
			LevelDescription[1].SetActive(true);
			LevelEndtext[1].SetActive(true);
		}

		else if (PlayerPrefs.GetInt ("Level") == 3) {
			transform.localPosition=FireLocateCamPositions[2].transform.position;
			transform.localRotation=FireLocateCamPositions[2].transform.rotation;
			LevelHeading[2].SetActive(true);
			LevelDescription[2].SetActive(true);
			LevelEndtext[2].SetActive(true);
		}

		else if (PlayerPrefs.GetInt ("Level") == 4) {
			transform.localPosition=FireLocateCamPositions[3].transform.position;
			transform.localRotation=FireLocateCamPositions[3].transform.rotation;
			LevelHeading[3].SetActive(true);
			LevelDescription[3].SetActive(true);
			LevelEndtext[3].SetActive(true);
		}

		else if (PlayerPrefs.GetInt ("Level") == 5) {
			transform.localPosition=FireLocateCamPositions[4].transform.position;
			transform.localRotation=FireLocateCamPositions[4].transform.rotation;
			LevelHeading[4].SetActive(true);
			LevelDescription[4].SetActive(true);
			LevelEndtext[4].SetActive(true);
		}

		else if (PlayerPrefs.GetInt ("Level") == 6) {
			transform.localPosition=FireLocateCamPositions[5].transform.position;
			transform.localRotation=FireLocateCamPositions[5].transform.rotation;
			LevelHeading[5].SetActive(true);
			LevelDescription[5].SetActive(true);
			LevelEndtext[5].SetActive(true);
		}

		else if (PlayerPrefs.GetInt ("Level") == 7) {
			transform.localPosition=FireLocateCamPositions[6].transform.position;
			transform.localRotation=FireLocateCamPositions[6].transform.rotation;
			LevelHeading[6].SetActive(true);
			LevelDescription[6].SetActive(true);
			LevelEndtext[6].SetActive(true);
			// Levels 7 to 10, 12, 14 and 15 orbit the target, while levels 1 to 6, 11 and 13 hold
			// a still shot. The coroutine is started by name so that StopCoroutine("Rotate") can
			// stop it.
			StartCoroutine("Rotate");
		}

		else if (PlayerPrefs.GetInt ("Level") == 8) {
			transform.localPosition=FireLocateCamPositions[7].transform.position;
			transform.localRotation=FireLocateCamPositions[7].transform.rotation;
			LevelHeading[7].SetActive(true);
			LevelDescription[7].SetActive(true);
			LevelEndtext[7].SetActive(true);
			StartCoroutine("Rotate");
		}

		else if (PlayerPrefs.GetInt ("Level") == 9) {
			transform.localPosition=FireLocateCamPositions[8].transform.position;
			transform.localRotation=FireLocateCamPositions[8].transform.rotation;
			LevelHeading[8].SetActive(true);
			LevelDescription[8].SetActive(true);
			LevelEndtext[8].SetActive(true);
			StartCoroutine("Rotate");
		}

		else if (PlayerPrefs.GetInt ("Level") == 10) {
			transform.localPosition=FireLocateCamPositions[9].transform.position;
			transform.localRotation=FireLocateCamPositions[9].transform.rotation;
			LevelHeading[9].SetActive(true);
			LevelDescription[9].SetActive(true);
			LevelEndtext[9].SetActive(true);
			StartCoroutine("Rotate");
		}

		else if (PlayerPrefs.GetInt ("Level") == 11) {
			transform.localPosition=FireLocateCamPositions[10].transform.position;
			transform.localRotation=FireLocateCamPositions[10].transform.rotation;
			LevelHeading[10].SetActive(true);
			LevelDescription[10].SetActive(true);
			LevelEndtext[10].SetActive(true);
		}

		else if (PlayerPrefs.GetInt ("Level") == 12) {
			transform.localPosition=FireLocateCamPositions[11].transform.position;
			transform.localRotation=FireLocateCamPositions[11].transform.rotation;
			LevelHeading[11].SetActive(true);
			LevelDescription[11].SetActive(true);
			LevelEndtext[11].SetActive(true);
			StartCoroutine("Rotate");
		}

		else if (PlayerPrefs.GetInt ("Level") == 13) {
			transform.localPosition=FireLocateCamPositions[12].transform.position;
			transform.localRotation=FireLocateCamPositions[12].transform.rotation;
			LevelHeading[12].SetActive(true);
			LevelDescription[12].SetActive(true);
			LevelEndtext[12].SetActive(true);
		}
		else if (PlayerPrefs.GetInt ("Level") == 14) {
			transform.localPosition=FireLocateCamPositions[13].transform.position;
			transform.localRotation=FireLocateCamPositions[13].transform.rotation;
			LevelHeading[13].SetActive(true);
			LevelDescription[13].SetActive(true);
			LevelEndtext[13].SetActive(true);
			StartCoroutine("Rotate");
		}

		else if (PlayerPrefs.GetInt ("Level") == 15) {
			transform.localPosition=FireLocateCamPositions[14].transform.position;
			transform.localRotation=FireLocateCamPositions[14].transform.rotation;
			LevelHeading[14].SetActive(true);
			LevelDescription[14].SetActive(true);
			LevelEndtext[14].SetActive(true);
			StartCoroutine("Rotate");
		}
		StartCoroutine ("FireLocateTime");
	}

	/// <summary>
	/// Turns 0.5 degrees around the target's vertical axis on each resume, roughly once per frame,
	/// so orbit speed follows frame rate: at 60 frames per second that is 30 degrees a second, one
	/// full circle in 12 seconds.
	/// </summary>
	IEnumerator Rotate(){
		while (true) {
			transform.RotateAround(target.transform.position, Vector3.up, .5f );
			yield return new WaitForSeconds(0);
		}
	}

	IEnumerator FireLocateTime(){
		// Counts scaled game time, not real time.
		yield return new WaitForSeconds (10);
		TimeLeftImg.SetActive(true);
		StartLevelPanel.SetActive (false);
		// Stopping by name does nothing harmful on levels where the orbit never started.
		StopCoroutine ("Rotate");
		RccMainCam.SetActive (true);
		PlayPanel.SetActive (true);
		pause.SetActive (true);
		// The marker's mesh is turned on here, at the moment play begins.
		LevelStopPoint.GetComponent<MeshRenderer> ().enabled = true;
		// Must come last, because this coroutine runs on the object being destroyed.
		Destroy (gameObject);
	}
}
