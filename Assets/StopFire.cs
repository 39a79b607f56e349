/*
 * Runs one fire level. Start reads the saved Level from PlayerPrefs to set the hits needed, the
 * countdown and the starting water, then launches the timer coroutines. Particle hits on a
 * Fire-tagged object count toward putting it out. Once enough hits land, the flames are hidden, an
 * ad and the level-complete panel are shown, the next level is unlocked, and all coroutines stop
 * so the timer cannot also end the game. If the countdown reaches zero first, an ad and the
 * game-over panel appear instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class StopFire : MonoBehaviour {

	/// <summary>
	/// Hits needed to put the fire out. hitCount counts the hits so far.
	/// </summary>
	private int FireStopTime;
	private int hitCount;
	/// <summary>
	/// Seconds left on the countdown. Start sets it per level, and TimeLeft lowers it once per
	/// second.
	/// </summary>
	private int time;
	public GameObject RotatingCam;
	public GameObject Fps;
	public GameObject LevelCompletePanel;
	public GameObject GameOverPanel;
	public GameObject PlayPanel;
	public GameObject pause;
	public GameObject admobAd;
	public Text timeLeftText;
	public Slider WaterSlider;


	 void Start ()
	{

		// Ad services are started before any ad is requested, and a default video is fetched early
		// so it can be ready when the level ends.
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID",false);
	
		HeyzapAds.start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HZVideoAd.fetch ("default");

		// Levels come in bands of two, or three for 11–13, and higher bands need more hits and
		// give less time and water. A level outside 1–15, such as the 0 that GetInt returns when
		// the key is missing, matches no band. That leaves FireStopTime and time at 0, so the
		// countdown ends right after the initial wait.
		if (PlayerPrefs.GetInt ("Level") == 1 || PlayerPrefs.GetInt ("Level") == 2) {
			
			FireStopTime = 300;
			time = 220;
			WaterSlider.value = 140f;
		}

		else if (PlayerPrefs.GetInt ("Level") == 3 || PlayerPrefs.GetInt ("Level") == 4) {
			
			FireStopTime = 350;
			time = 200;
			WaterSlider.value = 120f;
		}

		else if (PlayerPrefs.GetInt ("Level") == 5 || PlayerPrefs.GetInt ("Level") == 6) {
			
			FireStopTime = 450;
			time = 175;
			WaterSlider.value = 110f;

		}

		else if (PlayerPrefs.GetInt ("Level") == 7 || PlayerPrefs.GetInt ("Level") == 8) {
			
			FireStopTime = 500;
			time = 150;
			WaterSlider.value = 110f;
		}

		else if (PlayerPrefs.GetInt ("Level") == 9 || PlayerPrefs.GetInt ("Level") == 10) {
			
			FireStopTime = 550;
			time = 120;
			WaterSlider.value = 100f;

		}

		else if (PlayerPrefs.GetInt ("Level") == 11 || PlayerPrefs.GetInt ("Level") == 12 || PlayerPrefs.GetInt ("Level") == 13) {
			
			FireStopTime = 600;
			time = 100;
			WaterSlider.value = 90f;

		}

		else if (PlayerPrefs.GetInt ("Level") == 14 || PlayerPrefs.GetInt ("Level") == 15) {
			
			FireStopTime = 650;
			time = 90;
			WaterSlider.value = 80f;

		}

		// The coroutine is started by name, and StopAllCoroutines on completion halts it; the real
		// countdown begins inside it.
		StartCoroutine ("WaitTime");
	}

	/// <summary>
	/// hitCount is checked before it is incremented, so the fire goes out on hit FireStopTime + 2. For
	/// levels 1 and 2 that is the 302nd hit.
	/// </summary>
	void OnParticleCollision (GameObject flash)
	{
		// Only objects tagged Fire respond; particles hitting anything else leave hitCount
		// untouched.
		if (gameObject.CompareTag ("Fire")) {
			if (hitCount > FireStopTime) {

				transform.FindChild("Fire").gameObject.SetActive(false);
				transform.FindChild("Fire2").gameObject.SetActive(false);
				transform.FindChild("Fire3").gameObject.SetActive(false);
				transform.FindChild("Fire4").gameObject.SetActive(false);
				transform.FindChild("FireStopSmoke").gameObject.SetActive(true);
				Fps.SetActive (false);


				if(HZVideoAd.isAvailable("default")){
					HZVideoAd.show("default");
				}
				else{
					admobAd.SetActive (true);
				}
				RotatingCam.SetActive (true);
				pause.SetActive (false);
				LevelCompletePanel.SetActive (true);
				UnlockLevels ();
				// Stopping coroutines here keeps TimeLeft from later reaching zero and opening the
				// game-over panel over the completed level.
				StopAllCoroutines();
				
			}
			hitCount++;
		}
	}

	IEnumerator WaitTime(){

		// This is a 10-second grace period before the countdown; with level 1's time of 220, the
		// player has 230 seconds in all.
		yield return new WaitForSeconds (10);
		StartCoroutine ("TimeLeft");


	}
	IEnumerator TimeLeft(){

		while(time > 0){

			yield return new WaitForSeconds (1);
			time -= 1;
			timeLeftText.text = time.ToString ();
		}

		// Because time drops by 1 from a non-negative start, the loop exits with time at 0. A
		// Heyzap video is preferred, a Unity ad plays only if no video is available, and the panel
		// shows either way.
		if (time == 0) {
			if (HZVideoAd.isAvailable ("default")) {
				HZVideoAd.show ("default");
			} else if (Advertisement.IsReady ()) {
				Advertisement.Show ();
			}
			GameOverPanel.SetActive (true);
		}
	}

	/// <summary>
	/// Raises the saved Level by one and marks the next level unlocked with "T"; level 15 or any
	/// other value changes nothing. Because Level is overwritten, the next Start loads the new
	/// level's settings.
	/// </summary>
	void UnlockLevels(){

		if (PlayerPrefs.GetInt ("Level") == 1) {
		
			PlayerPrefs.SetInt ("Level", 2);
			PlayerPrefs.SetString ("LevelTwoUnlock", "T");


		} else if (PlayerPrefs.GetInt ("Level") == 2) {
		
			PlayerPrefs.SetInt ("Level", 3);
			PlayerPrefs.SetString ("LevelThreeUnlock", "T");


		} else if (PlayerPrefs.GetInt ("Level") == 3) {
		
			PlayerPrefs.SetInt ("Level", 4);
			PlayerPrefs.SetString ("LevelFourUnlock", "T");


		} else if (PlayerPrefs.GetInt ("Level") == 4) {
		
			PlayerPrefs.SetInt ("Level", 5);
			PlayerPrefs.SetString ("LevelFiveUnlock", "T");


		} else if (PlayerPrefs.GetInt ("Level") == 5) {
		
			PlayerPrefs.SetInt ("Level", 6);
			PlayerPrefs.SetString ("LevelSixUnlock", "T");


		} else if (PlayerPrefs.GetInt ("Level") == 6) {
		
			PlayerPrefs.SetInt ("Level", 7);
			PlayerPrefs.SetString ("LevelSevenUnlock", "T");

		
		} else if (PlayerPrefs.GetInt ("Level") == 7) {
		
			PlayerPrefs.SetInt ("Level", 8);
			PlayerPrefs.SetString ("LevelEightUnlock", "T");

		
		} else if (PlayerPrefs.GetInt ("Level") == 8) {
		
			PlayerPrefs.SetInt ("Level", 9);
			PlayerPrefs.SetString ("LevelNineUnlock", "T");


		}else if (PlayerPrefs.GetInt ("Level") == 9) {
		
			PlayerPrefs.SetInt ("Level", 10);
			PlayerPrefs.SetString ("LevelTenUnlock", "T");


		}else if (PlayerPrefs.GetInt ("Level") == 10) {
		
			PlayerPrefs.SetInt ("Level", 11);
			PlayerPrefs.SetString ("LevelElevenUnlock", "T");


		}else if (PlayerPrefs.GetInt ("Level") == 11) {
		
			PlayerPrefs.SetInt ("Level", 12);
			PlayerPrefs.SetString ("LevelTwelveUnlock", "T");


		}else if (PlayerPrefs.GetInt ("Level") == 12) {
		
			PlayerPrefs.SetInt ("Level", 13);
			PlayerPrefs.SetString ("LevelThirteenUnlock", "T");


		}else if (PlayerPrefs.GetInt ("Level") == 13) {
		
			PlayerPrefs.SetInt ("Level", 14);
			PlayerPrefs.SetString ("LevelFourteenUnlock", "T");


		}else if (PlayerPrefs.GetInt ("Level") == 14) {
		
			PlayerPrefs.SetInt ("Level", 15);
			PlayerPrefs.SetString ("LevelFifteenUnlock", "T");


		}

	}
	}
