/*
 * Runs the main menu. Awake hooks the sound toggle to muteFunc, restores its saved state, starts a
 * seconds counter and schedules stopFlicker, which picks a random intro. playFunc stops the
 * counter, logs the seconds waited and loads gamePlay behind a loading slider.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class mainmenu_script : MonoBehaviour {
	public static mainmenu_script ins;
	public GameObject tv_flicker;
	public GameObject ghost_1;
	public GameObject ghost_closeUp_body,ghost_closeUp_head;
	public Image bat,b_patch1,b_patch2,b_patch3;
	public GameObject loading_screen;
	public Slider LoadingSlider;
	public bool outside_ghost;
	public Toggle soundToggle;
	public int timer;
	void Awake(){
		ins = this;
		timer = 0;
		// The listener is added before isOn is restored, so a saved value that differs from the
		// toggle's current state calls muteFunc and reapplies AudioListener.pause.
		soundToggle.onValueChanged.AddListener ((value) => {
			muteFunc(value);
		});
		if (PlayerPrefsX.GetBool ("mute")) {
			soundToggle.isOn =true;
		}
		else{
			soundToggle.isOn	 =false;

		}
		StartCoroutine ("whenUserPressedPlay");
		Time.timeScale = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Invoke ("stopFlicker", 0.5f);
	}
	public void muteFunc(bool mute){
		if (mute) {
			soundToggle.isOn = true;
			PlayerPrefsX.SetBool("mute",true);
			AudioListener.pause = true;
			Analytics.CustomEvent ("sns_mute_turned_on", new Dictionary<string, object>
			{
				{ "mute_turned_on", 0}
			});
		} else if (!mute) {
			soundToggle.isOn = false;
			PlayerPrefsX.SetBool("mute",false);
			AudioListener.pause = false;
		}
	}
	public void stopFlicker(){
		tv_flicker.gameObject.SetActive (false);
		// An int Random.Range(0, 4) gives 0 to 3, so the bat intro with the repeating flicker
		// appears one time in four.
		int intro = UnityEngine.Random.Range (0, 4);
		if (intro == 1) {
			bat.gameObject.SetActive (true);
			StartCoroutine ("startBlinkerInBetween",4);
		} else {
			ghost_1.gameObject.SetActive (true);
		}
	}
	public void playFunc(){
		StopCoroutine ("whenUserPressedPlay");
		Analytics.CustomEvent ("sns_whenUserPressedPlay", new Dictionary<string, object>
		                       {
			{ "whenUserPressedPlay", timer}
		});
		StartCoroutine (DisplayLoading ("gamePlay"));
		// forAd counts plays from 1 to 3; a multiple of 3 resets it to 0 before the increment,
		// e.g. 3 becomes 0, then 1.
		if (PlayerPrefs.GetInt ("forAd") % 3 == 0) {
			PlayerPrefs.SetInt ("forAd", 0);
		}
		PlayerPrefs.SetInt ("forAd", PlayerPrefs.GetInt ("forAd") + 1);
	}
	// Loading Process
	public IEnumerator DisplayLoading(string Scene){
		loading_screen.SetActive (true);
		LoadingSlider.value = 0;
		// The load starts after a fixed 3 s wait; the slider then follows AsyncOperation.progress
		// each frame.
		yield return new WaitForSeconds(3f);
		AsyncOperation Async = Application.LoadLevelAsync (Scene);
		while(!Async.isDone){
			LoadingSlider.value = Async.progress;
			yield return null;
		}

	}

	//BLINKING EYES
	public IEnumerator startBlinkerInBetween(int interval){
		// Nothing here stops this loop. Each pass waits interval seconds, then shows the flicker
		// for 1 s.
		while (true) {
			yield return new WaitForSeconds (interval); 
			tv_flicker.gameObject.SetActive (true);
			Invoke ("stopFlickerlater", 1f);
		}
	}
	void stopFlickerlater(){
		tv_flicker.gameObject.SetActive (false);
	}
	public IEnumerator whenUserPressedPlay(){
		while (true) {
			yield return new WaitForSeconds (1); 
			timer++;
		}
	}
}
