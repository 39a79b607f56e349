/*
 * Places a stop marker and the fire for the level stored under the "Level" preference, then hands
 * control from driving to the water view once the object tagged FireBrigade has stayed in the
 * marker's trigger long enough. Start reads the level once. OnTriggerStay counts overlapping
 * physics steps in stayCount; past 150 it freezes the truck's Rigidbody, removes the play panel,
 * hides the marker and arrow, swaps RccMainCam for Fps and shows WaterButton.
 */
using UnityEngine;

public class FireBrigadeStopPoint : MonoBehaviour {

	public GameObject Fps;
	public GameObject WaterButton;
	public GameObject RccMainCam;
	public GameObject arrow;
	public GameObject Fire;
	public GameObject FireBrigadePos;
	public GameObject FireBrigade;
	public GameObject PlayPanel;

	/// <summary>
	/// Both arrays share one slot per level, but the slot is not level minus one: level 1 uses slot
	/// 6, levels 2 to 7 use slots 0 to 5, and levels 8 to 15 use slots 7 to 14, so each array needs
	/// 15 entries.
	/// </summary>
	public GameObject[] LevelStopPos;
	public GameObject[] FirePos;

	/// <summary>
	/// Counts truck overlap steps and is not reset here, so leaving and re-entering the trigger
	/// keeps adding toward the threshold.
	/// </summary>
	int stayCount ;

	// Use this for initialization
	void Start () {
		// A level outside 1 to 15, including 0 from a missing key, matches no branch and leaves
		// the marker and fire where the scene placed them.
		if (PlayerPrefs.GetInt ("Level") == 1) {
			this.transform.position=LevelStopPos[6].transform.position;
			Fire.transform.position=FirePos[6].transform.position;
		}
		else if (PlayerPrefs.GetInt ("Level") == 2) {
			this.transform.position=LevelStopPos[0].transform.position;
			Fire.transform.position=FirePos[0].transform.position;
		}

		else if (PlayerPrefs.GetInt ("Level") == 3) {
			this.transform.position=LevelStopPos[1].transform.position;
			Fire.transform.position=FirePos[1].transform.position;
		}

		else if (PlayerPrefs.GetInt ("Level") == 4) {
			this.transform.position=LevelStopPos[2].transform.position;
			Fire.transform.position=FirePos[2].transform.position;
		}

		else if (PlayerPrefs.GetInt ("Level") == 5) {
			this.transform.position=LevelStopPos[3].transform.position;
			Fire.transform.position=FirePos[3].transform.position;
		}

		else if (PlayerPrefs.GetInt ("Level") == 6) {
			this.transform.position=LevelStopPos[4].transform.position;
			Fire.transform.position=FirePos[4].transform.position;
		}

		else if (PlayerPrefs.GetInt ("Level") == 7) {
			this.transform.position=LevelStopPos[5].transform.position;
			Fire.transform.position=FirePos[5].transform.position;
			Instantiate(Resources.Load("Level7Resources"));
		}

		else if (PlayerPrefs.GetInt ("Level") == 8) {
			this.transform.position=LevelStopPos[7].transform.position;
			Fire.transform.position=FirePos[7].transform.position;
			Instantiate(Resources.Load("Level7Resources"));
		}

		else if (PlayerPrefs.GetInt ("Level") == 9) {
			this.transform.position=LevelStopPos[8].transform.position;
			Fire.transform.position=FirePos[8].transform.position;
			Instantiate(Resources.Load("Level9Resources"));
		}

		else if (PlayerPrefs.GetInt ("Level") == 10) {
			this.transform.position=LevelStopPos[9].transform.position;
			Fire.transform.position=FirePos[9].transform.position;
			Instantiate(Resources.Load("Level10Resources"));
		}

		else if (PlayerPrefs.GetInt ("Level") == 11) {
			this.transform.position=LevelStopPos[10].transform.position;
			Fire.transform.position=FirePos[10].transform.position;
			// From level 11 on, the truck itself is also moved and turned to match FireBrigadePos
			// before play begins.
			FireBrigade.transform.localPosition=FireBrigadePos.transform.position;
			FireBrigade.transform.localRotation=FireBrigadePos.transform.rotation;
		}

		else if (PlayerPrefs.GetInt ("Level") == 12) {
			this.transform.position=LevelStopPos[11].transform.position;
			Fire.transform.position=FirePos[11].transform.position;
			FireBrigade.transform.localPosition=FireBrigadePos.transform.position;
			FireBrigade.transform.localRotation=FireBrigadePos.transform.rotation;
			Instantiate(Resources.Load("Level12Resources"));
		}

		else if (PlayerPrefs.GetInt ("Level") == 13) {
			this.transform.position=LevelStopPos[12].transform.position;
			Fire.transform.position=FirePos[12].transform.position;
			FireBrigade.transform.localPosition=FireBrigadePos.transform.position;
			FireBrigade.transform.localRotation=FireBrigadePos.transform.rotation;
		}

		else if (PlayerPrefs.GetInt ("Level") == 14) {
			this.transform.position=LevelStopPos[13].transform.position;
			Fire.transform.position=FirePos[13].transform.position;
			FireBrigade.transform.localPosition=FireBrigadePos.transform.position;
			FireBrigade.transform.localRotation=FireBrigadePos.transform.rotation;
			Instantiate(Resources.Load("Level14Resources"));
		}

		else if (PlayerPrefs.GetInt ("Level") == 15) {
			this.transform.position=LevelStopPos[14].transform.position;
			Fire.transform.position=FirePos[14].transform.position;
			FireBrigade.transform.localPosition=FireBrigadePos.transform.position;
			FireBrigade.transform.localRotation=FireBrigadePos.transform.rotation;
			Instantiate(Resources.Load("Level15Resources"));
		}
	}

	/// <summary>
	/// Called once per physics step while a collider overlaps this trigger, so the threshold is
	/// counted in fixed steps, not seconds.
	/// </summary>
	void OnTriggerStay(Collider other) {
		if (other.gameObject.CompareTag("FireBrigade")) {
			// The check runs before the increment, so the hand-off first fires on the 152nd
			// overlapping step; with a 0.02 s fixed step that is about three seconds.
			if (stayCount > 150) {
				other.GetComponent<Rigidbody>().isKinematic=true;
				Destroy (PlayPanel);
				// Turning off the capsule collider stops further trigger calls from this marker,
				// so the hand-off does not repeat.
				GetComponent<CapsuleCollider>().enabled=false;
				GetComponent<MeshRenderer>().enabled=false;
				arrow.SetActive(false);
				RccMainCam.SetActive(false);
				WaterButton.SetActive(true);
				Fps.SetActive(true);

			}
			stayCount++;
		}
	}
}
