/*
 * Handles the in-game pause menu, restart, level navigation and two cycling toggle buttons.
 * Pausing sets Time.timeScale to 0 and resuming or restarting sets it back to 1. Scene reloads
 * rely on the "Level" preference, which the gameplay scene reads on start.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class PlayUI : MonoBehaviour {

	public GameObject PausePanel;
	public GameObject PlayPanel;
	public GameObject CockPitArrow;
	public Button TiltSteertouch;
	public Sprite Tilt;
	public Sprite Steer;
	public Sprite Touch;
	int cockPitState;
	int controlMode;

	void Start(){
		// The second argument, false, turns test mode off.
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID",false);
	}
	
	public void OnPauseClick(){
		
		// An ad is shown only if one is already ready; the pause goes ahead either way.
		if(Advertisement.isReady ()){
			Advertisement.Show();
		}
		PlayPanel.SetActive (false);
		PausePanel.SetActive (true);
		// Freezes scaled time, physics and WaitForSeconds timers until resume or restart sets the
		// scale back to 1.
		Time.timeScale = 0;
	}

	public void OnResumeClick(){
		
		PausePanel.SetActive (false);
		PlayPanel.SetActive (true);
		Time.timeScale = 1;
	}

	public void OnMainMenuClick(){
		
		// Leaves the time scale as it is; MainMenu.Start resets it.
		Application.LoadLevel("MainMenu");
	}

	public void OnRestart(){
		
		Time.timeScale = 1;
		Application.LoadLevel ("GamePlay");
	}

	public void OnTitlSteertouchClick(){

		// controlMode cycles from 0 to 1 to 2 and back to 0, showing the Tilt, Touch and Steer
		// sprites in turn; only the button image changes here.
		if (controlMode == 0) {
			TiltSteertouch.image.sprite =Tilt;
			controlMode++;
		}
		else if (controlMode == 1) {
			TiltSteertouch.image.sprite =Touch;
			controlMode++;
		}
		else if (controlMode == 2) {
			TiltSteertouch.image.sprite =Steer;
			controlMode = 0;
		}
	}

	public void OnCockPitCamClick(){

		// The first click only advances the state to 1, the second shows CockPitArrow, and the
		// third hides it and returns to 0.
		if (cockPitState == 0) {
			cockPitState =1;
		}else if (cockPitState == 1) {
			CockPitArrow.SetActive(true);
			cockPitState =2;
		}
		else if (cockPitState == 2) {
			CockPitArrow.SetActive(false);
			cockPitState =0;
		}
	}
	
	public void OnNextLevelBtnClick(){
		// Reloads the same scene, so the level shown is whatever "Level" already holds.
		Application.LoadLevel("GamePlay");
	}

	/// <summary>
	/// Steps the stored level back by one for levels 2 to 15, then reloads; level 1 or any other
	/// value is left unchanged.
	/// </summary>
	public void OnReplay(){
		if (PlayerPrefs.GetInt("Level") == 2) {
			PlayerPrefs.SetInt("Level",1);
		}else if (PlayerPrefs.GetInt("Level") == 3) {
			PlayerPrefs.SetInt("Level",2);
		}else if (PlayerPrefs.GetInt("Level") == 4) {
			PlayerPrefs.SetInt("Level",3);
		}else if (PlayerPrefs.GetInt("Level") == 5) {
			PlayerPrefs.SetInt("Level",4);
		}else if (PlayerPrefs.GetInt("Level") == 6) {
			PlayerPrefs.SetInt("Level",5);
		}else if (PlayerPrefs.GetInt("Level") == 7) {
			PlayerPrefs.SetInt("Level",6);
		}else if (PlayerPrefs.GetInt("Level") == 8) {
			PlayerPrefs.SetInt("Level",7);
		}else if (PlayerPrefs.GetInt("Level") == 9) {
			PlayerPrefs.SetInt("Level",8);
		}else if (PlayerPrefs.GetInt("Level") == 10) {
			PlayerPrefs.SetInt("Level",9);
		}else if (PlayerPrefs.GetInt("Level") == 11) {
			PlayerPrefs.SetInt("Level",10);
		}else if (PlayerPrefs.GetInt("Level") == 12) {
			PlayerPrefs.SetInt("Level",11);
		}else if (PlayerPrefs.GetInt("Level") == 13) {
			PlayerPrefs.SetInt("Level",12);
		}else if (PlayerPrefs.GetInt("Level") == 14) {
			PlayerPrefs.SetInt("Level",13);
		}else if (PlayerPrefs.GetInt("Level") == 15) {
			PlayerPrefs.SetInt("Level",14);
		}
		Application.LoadLevel("GamePlay");
	}
}
