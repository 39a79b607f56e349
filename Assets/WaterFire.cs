/*
 * Holding the pointer on this UI element sprays water: sound plays, three particle systems emit
 * and a coroutine drains the water slider, and releasing stops all of these. If the slider runs
 * down, time is frozen and the game-over panel appears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WaterFire : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {
	public AudioSource WaterSound;
	public GameObject WaterParticleOne;
	public GameObject WaterParticleTwo;
	public GameObject WaterParticleThree;
	public GameObject GameOverPanel;
	public Slider WaterSlider;


	void Start () {


	
	}

	public void OnPointerDown (PointerEventData data)
	{
		WaterSound.Play ();
		WaterParticleOne.GetComponent<ParticleSystem> ().enableEmission = true;
		WaterParticleTwo.GetComponent<ParticleSystem> ().enableEmission = true;
	    WaterParticleThree.GetComponent<ParticleSystem> ().enableEmission = true;
		StartCoroutine ("SliderDecrement");
	}

	public void OnPointerUp (PointerEventData data)
	{
		StopCoroutine ("SliderDecrement");
		WaterSound.Stop ();
		WaterParticleOne.GetComponent<ParticleSystem> ().enableEmission = false;
		WaterParticleTwo.GetComponent<ParticleSystem> ().enableEmission = false;
		WaterParticleThree.GetComponent<ParticleSystem> ().enableEmission = false;
	}

	IEnumerator SliderDecrement(){

		while (WaterSlider.value>1) {
			
			// Each step removes 2 before waiting, so every press costs water at once, and holding
			// drains 4 per second. For example, a slider starting at 140 reaches 0 and ends the
			// game after 35 seconds of holding.
			WaterSlider.value -= 2;
		
			yield return new WaitForSeconds (0.5f);
		
		}
			 Time.timeScale = 0f;
			 GameOverPanel.SetActive (true);  
	}
}
