/*
 * Drives the title screen: a five-second loading panel, the main and level-select panels, level
 * unlock display, store links and a saved music toggle. Awake restores the music volume from the
 * "Sound" preference before Start runs. Start resets the time scale, starts the loading timer and
 * unlocks level buttons from stored "T" flags. A level click writes "Level" for the gameplay scene
 * to read.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainMenu : MonoBehaviour {

	public GameObject LoadingPanel;
	public GameObject MainMenuPanel;
	public GameObject LevelsPanel;

	/// <summary>
	/// Slot 0 holds the button for level two, so LevelBtn[n] is level n + 2; level one has no entry
	/// and is never locked here.
	/// </summary>
	public Button[] LevelBtn;

	public Button sound;
	public Sprite soundOn;
	public Sprite soundOff;
	public UnityEngine.Audio.AudioMixer audio;

	bool isSoundOn = true;

	void Awake(){
		// The preference stores 1 for off and 2 for on. A missing key gives 0, which matches
		// neither branch, so the mixer keeps its asset value and isSoundOn stays true.
		if (PlayerPrefs.GetInt ("Sound") == 1) {
			// -80 dB on the exposed "Music" parameter is the mixer's floor and is effectively
			// silent; 0 dB leaves the volume unchanged.
			audio.SetFloat ("Music",-80);
			sound.image.sprite= soundOff;
			isSoundOn = false;
		}
		else if(PlayerPrefs.GetInt ("Sound") == 2){
			audio.SetFloat ("Music",0);
			sound.image.sprite= soundOn;
			isSoundOn =true;
		}
	}

	void Update(){

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	void Start () {
		// PlayUI sets the time scale to 0 on pause and leaves it there when going to the menu, so
		// it is restored here.
		Time.timeScale = 1;
		StartCoroutine ("Loading");
		// Any flag other than exactly "T", including a missing key, leaves the button in its scene
		// state.
		if (PlayerPrefs.GetString ("LevelTwoUnlock").Equals ("T")) {
			LevelBtn[0].enabled =true;
			// Needs a child named exactly LockImage; the lock is hidden, not destroyed.
			LevelBtn[0].transform.FindChild("LockImage").gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetString ("LevelThreeUnlock").Equals ("T")) {
			LevelBtn[1].enabled =true;
			LevelBtn[1].transform.FindChild("LockImage").gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetString ("LevelFourUnlock").Equals ("T")) {
			LevelBtn[2].enabled =true;
			LevelBtn[2].transform.FindChild("LockImage").gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetString ("LevelFiveUnlock").Equals ("T")) {
			LevelBtn[3].enabled =true;
			LevelBtn[3].transform.FindChild("LockImage").gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetString ("LevelSixUnlock").Equals ("T")) {
			LevelBtn[4].enabled =true;
			LevelBtn[4].transform.FindChild("LockImage").gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetString ("LevelSevenUnlock").Equals ("T")) {
			LevelBtn[5].enabled =true;
			LevelBtn[5].transform.FindChild("LockImage").gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetString ("LevelEightUnlock").Equals ("T")) {
			LevelBtn[6].enabled =true;
			LevelBtn[6].transform.FindChild("LockImage").gameObject.SetActive(false);
		}

		if (PlayerPrefs.GetString ("LevelNineUnlock").Equals ("T")) {
			LevelBtn[7].enabled =true;
			LevelBtn[7].transform.FindChild("LockImage").gameObject.SetActive(false);
		}

		if (PlayerPrefs.GetString ("LevelTenUnlock").Equals ("T")) {
			LevelBtn[8].enabled =true;
			LevelBtn[8].transform.FindChild("LockImage").gameObject.SetActive(false);
		}

		if (PlayerPrefs.GetString ("LevelElevenUnlock").Equals ("T")) {
			LevelBtn[9].enabled =true;
			LevelBtn[9].transform.FindChild("LockImage").gameObject.SetActive(false);
		}

		if (PlayerPrefs.GetString ("LevelTwelveUnlock").Equals ("T")) {
			LevelBtn[10].enabled =true;
			LevelBtn[10].transform.FindChild("LockImage").gameObject.SetActive(false);
		}

		if (PlayerPrefs.GetString ("LevelThirteenUnlock").Equals ("T")) {
			LevelBtn[11].enabled =true;
			LevelBtn[11].transform.FindChild("LockImage").gameObject.SetActive(false);
		}

		if (PlayerPrefs.GetString ("LevelFourteenUnlock").Equals ("T")) {
			LevelBtn[12].enabled =true;
			LevelBtn[12].transform.FindChild("LockImage").gameObject.SetActive(false);
		}

		if (PlayerPrefs.GetString ("LevelFifteenUnlock").Equals ("T")) {
			LevelBtn[13].enabled =true;
			LevelBtn[13].transform.FindChild("LockImage").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stores level one and loads play.
	/// </summary>
	public void OnLevelOneClick(){
		PlayerPrefs.SetInt ("Level", 1);
		Application.LoadLevel ("GamePlay");
	}

	/// <summary>
	/// Each level button passes its own number. The value is saved and read by the gameplay scene's
	/// Start methods.
	/// </summary>
	public void OnLevelsClick(int level){
		PlayerPrefs.SetInt ("Level", level);
		LoadingPanel.SetActive (true);
		Application.LoadLevel ("GamePlay");
	}

	public void OnPlayClick(){
		MainMenuPanel.SetActive (false);
		LevelsPanel.SetActive (true);
	}

	public void OnBackClick(){
		LevelsPanel.SetActive (false);
		MainMenuPanel.SetActive (true);
	}

	IEnumerator Loading(){
		yield return new WaitForSeconds (5);
		LoadingPanel.SetActive (false);
		MainMenuPanel.SetActive (true);
	}

	public void OnRateUsClick(){

		Application.OpenURL ("market://details?id=com.dalmelio.firebrigade.truck.game");
	}

	public void OnMoreGamesClick(){
		
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Dalmelio+Studio+Games");
	}

	/// <summary>
	/// Flips the current state, applies it to the mixer and icon, and saves it with the same codes
	/// Awake reads: 1 for off, 2 for on.
	/// </summary>
	public void musicOnff(){

		if (isSoundOn) {
			audio.SetFloat ("Music",-80);
			sound.image.sprite= soundOff;
			isSoundOn = false;
			PlayerPrefs.SetInt ("Sound", 1);
		}else{
			audio.SetFloat ("Music",0);
			sound.image.sprite= soundOn;
			isSoundOn =true;
			PlayerPrefs.SetInt ("Sound", 2);
		}
	}
}
