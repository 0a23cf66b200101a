/*
 * Runs the gameplay HUD and session flow: score, lives, pause, restart and menu, the boost panel,
 * ads and the end screen. Awake reads PlayerPrefs to decide whether to show the boost panel,
 * freezing time while it is open. boostSelectionFalse then applies the chosen boosts to forAxe and
 * resumes. A rewarded ad first sets one of three *_bool_on flags, and whichever callback reports
 * completion (HandleShowResult for Unity Ads, didCompleteRewardedVideo for Chartboost) grants the
 * matching reward. scoreIncrementFunc steps forAxe's mode every 10 points. playerDieFunction
 * removes a life, or on the last one stops every mode's enemies and saves the high score.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using ChartboostSDK;
using System.Collections.Generic;				// Required to access Lists.


public class guiScript : MonoBehaviour {

	public static guiScript ins;
	public Text score_text;
	public int score;
	public GameObject pause_Panel;
	public Button restart_BUTTON;
	/// <summary>
	/// Lives left. cross_ar holds one icon per life, so cross_ar[health_value - 1] is the top icon
	/// shown.
	/// </summary>
	public int health_value;
	public GameObject player_gm;
	/// <summary>
	/// Set when the last life is lost; lavaMan_script stops rescheduling Shoot once it is true.
	/// </summary>
	public bool player_died;
	public GameObject es_PANEL;
	public Text es_score_TEXT;
	public Text es_highScore_TEXT;
	public Button es_restart_BUTTON;
	public Button es_mainMenu_BUTTON;
	public Image bsod_IMG, blood_IMG, blood_IMG_end;
	public GameObject[] player_death;
	public Camera mainCamera;
	public Image bg_IMG;
	public GameObject[] cross_ar;
	public GameObject cross_parent;
	public Button rewarded_BUTTON;
	public Image rewarded_PANEL;
	public Text highscore_share_text;
	public GameObject running_source;
	public AudioSource player_die_witch_source;
	public GameObject boost_select_panel;
	/// <summary>
	/// Boosts picked on the boost panel; boostSelectionFalse writes them into forAxe.
	/// </summary>
	public bool doubleAxe_bool,startPower_bool;
	public Button doubleAxe_button;
	public Button startPower_button;
	public GameObject no_internet_panel;
	/// <summary>
	/// Which reward the pending rewarded ad grants. ShowRewardedAd sets exactly one of them for
	/// who_pressed 0, 1 or 2, and leaves them unchanged for any other value.
	/// </summary>
	public bool doubleAxe_bool_on, startPower_bool_on, getlife_bool_on;
	/// <summary>
	/// Session count stored in PlayerPrefs under numberOfTimes; an unset key reads 0.
	/// </summary>
	int number_of_times_int;
	void Awake(){
		ins = this;
		doubleAxe_bool = false;
		startPower_bool = false;
		number_of_times_int = PlayerPrefs.GetInt ("numberOfTimes");
		// The first 11 sessions (stored count 0 through 10) skip the panel and raise the count.
		// After that the count stays at 11, and the panel appears only when the stored highscore
		// is above 10.
		if (number_of_times_int <= 10) {
			boost_select_panel.SetActive (false);
			number_of_times_int = number_of_times_int + 1;
			PlayerPrefs.SetInt ("numberOfTimes", number_of_times_int);
			Time.timeScale = 1;
		} else if(PlayerPrefs.GetInt("highscore") > 10){
			boost_select_panel.SetActive (true);
			// Time stays stopped until boostSelectionFalse sets timeScale back to 1.
			Time.timeScale = 0;
		}else{
			boost_select_panel.SetActive (false);
			Time.timeScale = 1;
		}
		// Requests a Chartboost interstitial early, so showCharboostAd can find one at game over.
		Chartboost.cacheInterstitial (CBLocation.GameOver);
		PlayerPrefsX.SetBool("mode2_true",false);
		player_gm.transform.position = new Vector2 (-0.05156893f , 2.148777f);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	void Start(){
		ADDisplayManager.Instance.RegisterGameStartEvent ();
	}


	/// <summary>
	/// Closes the panel and writes the boosts into forAxe: 20 axes with double axe, otherwise 10.
	/// With start power, the power fill is full and the power button is usable; without it, the
	/// button is disabled.
	/// </summary>
	public void boostSelectionFalse(){
		boost_select_panel.SetActive (false);
		if (doubleAxe_bool) {
			forAxe.ins.current_axe = 20;
		} else {
			forAxe.ins.current_axe = 10;
		} 
		forAxe.ins.current_axe_text.text = string.Empty + forAxe.ins.current_axe;
		if(startPower_bool){
			forAxe.ins.power_fill_img.fillAmount = 1.0f;
			forAxe.ins.power_button.interactable = true;
		}else{
			forAxe.ins.power_button.interactable = false;
		}
		Time.timeScale = 1;
	}
	/// <summary>
	/// Only the label changes here; the count of 20 is applied later in boostSelectionFalse.
	/// </summary>
	public void doubleAxeFunc(){
		doubleAxe_bool = true;
		doubleAxe_button.interactable = false;
		forAxe.ins.current_axe_text.text = "20";
	}
	public void startPowerFunc(){
		startPower_bool = true;
		startPower_button.interactable = false;
		forAxe.ins.power_button.interactable = true;
	}
	/////////////////
	/// ADS PART //////
	/////////////////

	public void ShowAds(){
		if(ADDisplayManager.Instance.CanShowAds()){
			ShowActualAd();
			ADDisplayManager.Instance.RegisterADDisplayedEvent ();
		}
	}
	public void ShowActualAd(){
		// An int Random.Range(0, 3) gives 0, 1 or 2. Chartboost is tried first about one time in
		// three and Unity Ads otherwise, and each falls back to the other.
		var loaded_ad = UnityEngine.Random.Range (0, 3);
		if (loaded_ad == 1) {
			showCharboostAd();
		} else {
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
			} else {
				showCharboostAd ();
			}
		}
	}
	/// <summary>
	/// Same choice as ShowActualAd, without the ADDisplayManager check or event.
	/// </summary>
	public void ShowAd(){
		var loaded_ad = UnityEngine.Random.Range (0, 3);
		if (loaded_ad == 1) {
			showCharboostAd();
		}else{
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
			} else {
				showCharboostAd ();
			}
		}
	}
	/// <summary>
	/// Fallback order: a cached Chartboost interstitial, then a ready Unity Ads video, then a new
	/// cache request followed by one more check.
	/// </summary>
	public void showCharboostAd(){
		if (Chartboost.hasInterstitial (CBLocation.GameOver)) {
			Chartboost.showInterstitial (CBLocation.GameOver);
		} else {
			if (Advertisement.IsReady ()) {
				Advertisement.Show ();
			} else {
				Chartboost.cacheInterstitial (CBLocation.GameOver);
				if (Chartboost.hasInterstitial (CBLocation.GameOver)) {
					Chartboost.showInterstitial (CBLocation.GameOver);
				}
			}

		}
	}
	/// <summary>
	/// who_pressed 0 grants double axe, 1 start power and 2 an extra life. The flag is set before
	/// any ad is shown so the completion callbacks know what to grant.
	/// </summary>
	public void ShowRewardedAd(int who_pressed)
	{
		if (who_pressed == 0) {
			doubleAxe_bool_on = true;
			startPower_bool_on = false;
			getlife_bool_on = false;
		} else if (who_pressed == 1) {
			doubleAxe_bool_on = false;
			startPower_bool_on = true;
			getlife_bool_on = false;
		} else if (who_pressed == 2) {
			doubleAxe_bool_on = false;
			startPower_bool_on = false;
			getlife_bool_on = true;
		}
		// With no network, only the no-internet panel opens and no ad is requested.
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			no_internet_panel.SetActive (true);
			Debug.Log ("Error ! Check internet connection!");
		} else {
			// Records how many deaths came before the press: 2 lives left means one death, 1 means
			// two.
			if (health_value == 2) {
				Analytics.CustomEvent ("sns_pressed_after_1_die", new Dictionary<string, object>
				                       {
					{ "pressed_after_1_die", 0}
				});
			}
			if (health_value == 1) {
				Analytics.CustomEvent ("sns_pressed_after_2_die", new Dictionary<string, object>
				                       {
					{ "pressed_after_2_die", 0}
				});
			}
			// Unity Ads comes first and reports back through HandleShowResult. Chartboost
			// completions arrive through didCompleteRewardedVideo, which OnEnable subscribes.
			if (Advertisement.IsReady ("rewardedVideo")) {
				Analytics.CustomEvent ("sns_rewarded_ad_present", new Dictionary<string, object>
				                       {
					{ "rewarded_ad_present", 0}
				});
				ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show ("rewardedVideo", options);
			} else if (Chartboost.hasRewardedVideo (CBLocation.GameOver)) {
				Analytics.CustomEvent ("sns_chartboost_ad_present", new Dictionary<string, object>
				                       {
					{ "chartboost_ad_present", 0}
				});
				Time.timeScale = 1;
				Chartboost.showRewardedVideo (CBLocation.GameOver);
			} else {
				// If Unity Ads is still not ready, this only asks Chartboost to cache a rewarded
				// video; nothing is shown on this press.
				if (Advertisement.IsReady ("rewardedVideo")) {
					ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
					Advertisement.Show ("rewardedVideo", options);
				}else{
					Chartboost.cacheRewardedVideo (CBLocation.GameOver);
				}
			}
		}
	}

	/// <summary>
	/// Only Finished grants the reward picked by the flags; Skipped and Failed just set timeScale
	/// back to 1.
	/// </summary>
	private void HandleShowResult(ShowResult result) { 
		switch (result) { 
		case ShowResult.Finished: 
			if (doubleAxe_bool_on) {
				doubleAxeFunc ();
			} else if (startPower_bool_on) {
				startPowerFunc ();
			} else if (getlife_bool_on) {
				getBackOneLife ();
			}
			break; 
		case ShowResult.Skipped: 
			Time.timeScale = 1;
			break; 
		case ShowResult.Failed: 
			Time.timeScale = 1;
			break; 
		} 
	}

	/// <summary>
	/// The handler is attached to Chartboost's static event only while this component is enabled;
	/// OnDisable removes it.
	/// </summary>
	void OnEnable(){
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
	}
	void OnDisable(){
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
	}
	/// <summary>
	/// Grants the same reward as the Finished case above. The flags are never cleared, so each
	/// completion grants the most recently chosen reward.
	/// </summary>
	private void didCompleteRewardedVideo(CBLocation location, int reward) {
		if (doubleAxe_bool_on) {
			doubleAxeFunc ();
		} else if (startPower_bool_on) {
			startPowerFunc ();
		} else if (getlife_bool_on) {
			getBackOneLife ();
		}
	}
	/// <summary>
	/// Stops time while the panel is open and requests a Chartboost rewarded video in advance.
	/// </summary>
	public void openRewardedAdPanel(){
		rewarded_PANEL.gameObject.SetActive (true);
		Chartboost.cacheRewardedVideo (CBLocation.GameOver);
		Time.timeScale = 0;
	}
	public void closeRewardedAdPanel(){
		rewarded_PANEL.gameObject.SetActive (false);
		Time.timeScale = 1;
	}
	/// <summary>
	/// Adds one life and shows its icon at cross_ar[health_value - 1]; for example, 1 life becomes
	/// 2 and cross_ar[1] is shown. The rewarded button stays up with Animator bool one at 2 lives
	/// and two at 1, and hides at 3 or more. timeOne sets timeScale to 1 again 3 s later.
	/// </summary>
	public void getBackOneLife(){
		Analytics.CustomEvent ("sns_saw_full_rewarded_ad", new Dictionary<string, object>
		                       {
			{ "saw_full_rewarded_ad", 0}
		});
		rewarded_PANEL.gameObject.SetActive (false);
		Time.timeScale = 1;
		Invoke ("timeOne", 3.0f);
		health_value = health_value + 1;
		spl.ins.player_source.PlayOneShot (spl.ins.player_got_life_sound);
		cross_ar [health_value - 1].gameObject.SetActive (true);
		if(health_value<3){
			if(health_value==2){
				rewarded_BUTTON.gameObject.SetActive (true);
				rewarded_BUTTON.GetComponent<Animator> ().SetBool ("one",true);
				rewarded_BUTTON.GetComponent<Animator> ().SetBool ("two",false);
			}
			if(health_value==1){
				rewarded_BUTTON.gameObject.SetActive (true);
				rewarded_BUTTON.GetComponent<Animator> ().SetBool ("two",true);
				rewarded_BUTTON.GetComponent<Animator> ().SetBool ("one",false);
			}
		}else{
			rewarded_BUTTON.gameObject.SetActive (false);
		}
	}
	public void timeOne(){
		Time.timeScale = 1;
	}
	public void noInternetPanelTrue(){
		no_internet_panel.SetActive (true);
	}
	public void noInternetPanelFalse(){
		no_internet_panel.SetActive (false);
	}
	public void pauseFunc(){
		pause_Panel.gameObject.SetActive (true);
		Time.timeScale = 0;
	}
	public void unPauseFunc(){
		pause_Panel.gameObject.SetActive (false);
		Time.timeScale = 1;
	}
	public void restartFunc(){
		Analytics.CustomEvent ("sns_level_restarted", new Dictionary<string, object>
		                       {
			{ "level_restarted", 0}
		});
		// timeScale is global and carries over into the reloaded scene, so it is reset here.
		SceneManager.LoadScene ("gamePlay");
		Time.timeScale = 1;
	}
	/// <summary>
	/// timeScale is left alone here; mainmenu_script.Awake sets it to 1.
	/// </summary>
	public void mainMenuFunc(){
		SceneManager.LoadScene ("mainMenu");
	}
	/// <summary>
	/// On every tenth point (10, 20, …) forAxe's mode counter steps. A value of 10 or more wraps to
	/// 1, it rises by one unless a mode is still on, and the switch starts modes 2 to 10. Example:
	/// current 3 with no mode on at score 30 becomes 4, which calls mode4True. If a mode is on
	/// after a wrap, current stays 1 and nothing starts.
	/// </summary>
	public void scoreIncrementFunc(){
		score = score + 1;
		score_text.text = string.Empty + score;
		if (score % 10 == 0 && score != 0) {
			if (forAxe.ins.current >= 10)
				forAxe.ins.current = 1;
			if (forAxe.ins.mode_is_on == false) {
				forAxe.ins.current++;
			}
			switch (forAxe.ins.current) {
			case 2:
				forAxe.ins.mode2True ();
				break;
			case 3:
				forAxe.ins.mode3True ();
				break;
			case 4:
				forAxe.ins.mode4True ();
				break;
			case 5:
				forAxe.ins.mode5True ();
				break;
			case 6:
				forAxe.ins.mode6True ();
				break;
			case 7:
				forAxe.ins.mode7True ();
				break;
			case 8:
				forAxe.ins.mode8True ();
				break;
			case 9:
				forAxe.ins.mode9True ();
				break;
			case 10:
				forAxe.ins.mode10True ();
				break;
			}
		}
	}
	public void playerDieFunction(){
		// A Chartboost rewarded video is requested on every death, before the lives check.
		Chartboost.cacheRewardedVideo (CBLocation.GameOver);
		// The icon hidden is cross_ar[health_value] after the decrement, which belongs to the life
		// just lost. With 2 or 1 lives left, the rewarded button shows with Animator bool one or
		// two.
		if (health_value > 1) {
			health_value = health_value - 1;
			cross_ar [health_value].gameObject.SetActive (false);

			if(health_value<3){
				if(health_value==2){
					rewarded_BUTTON.gameObject.SetActive (true);
					rewarded_BUTTON.GetComponent<Animator> ().SetBool ("one",true);
					rewarded_BUTTON.GetComponent<Animator> ().SetBool ("two",false);
				}
				if(health_value==1){
					rewarded_BUTTON.gameObject.SetActive (true);
					rewarded_BUTTON.GetComponent<Animator> ().SetBool ("two",true);
					rewarded_BUTTON.GetComponent<Animator> ().SetBool ("one",false);
				}
			}
		}else {
			// Last life: the game ends. The score is recorded, running audio is muted, and each
			// mode's enemies are stopped through their static ins fields. Bats are disabled,
			// ghosts go to end_die, the end-screen animations start, and the high score is saved.
			player_died = true;
			ADDisplayManager.Instance.RegisterScore (score);
			spl.ins.indicator_pt.SetActive (false);
			Analytics.CustomEvent ("sns_currentScore", new Dictionary<string, object>
			{
				{ "CurrentScore", score}
			});
			running_source.GetComponent<AudioSource>().loop = false;
			running_source.GetComponent<AudioSource>().mute = true;
			player_die_witch_source.gameObject.SetActive (true);
			if (forAxe.ins.small_ghost.activeSelf) {
				forAxe.ins.small_ghost.gameObject.GetComponent<Animator> ().SetBool ("hit", true);
				forAxe.ins.small_ghost.gameObject.GetComponent<Animator> ().SetBool ("attack", false);
			}
			if (forAxe.ins.small_ghost_2.activeSelf) {
				forAxe.ins.small_ghost_2.gameObject.GetComponent<Animator> ().SetBool ("hit", true);
				forAxe.ins.small_ghost_2.gameObject.GetComponent<Animator> ().SetBool ("attack", false);
			}

			if (toad_mode4_script.ins.toad_ins != null) {
				toad_mode4_script.ins.tongue.GetComponent<Animator> ().SetTrigger ("exit");
				// tongueExit hides the tongue sprite 0.3 s after its exit trigger.
				Invoke ("tongueExit", 0.3f);
				toad_mode4_script.ins.toad_ins.GetComponent<Animator> ().SetBool ("exit", true);
			}
			mode_5_shadowKhan_script.ins.stopShoot ();
			goblin_mode5_script.ins.destroyGoblin ();
			mode_7_egg_worm_script.ins.playerDieSoDestroy ();
			if (mode_9_lava_script.ins.lava_ring_ins != null) {
				Destroy (mode_9_lava_script.ins.lava_ring_ins);
			}
			if (mode_10_snake_script.ins.mainSnake_ins != null) {
				mode_10_snake_script.ins.exitFunc ();
			}
			// <= childCount - 1 visits the same children as < childCount.
			for (int i = 0; i <= spawner_script.ins.bats_parent.gameObject.transform.childCount - 1; i++) {
				spawner_script.ins.bats_parent.gameObject.transform.GetChild (i).gameObject.SetActive (false);
			}
			rewarded_BUTTON.gameObject.SetActive (false);
			for (int i = 0; i <= spawner_script.ins.ghost_parent.transform.childCount - 1; i++) {
				spawner_script.ins.ghost_parent.transform.GetChild (i).GetComponent<Animator> ().SetBool ("end_die", true);
			}
			blood_IMG_end.gameObject.SetActive (true);
			bg_IMG.GetComponent<Animator> ().enabled = true;
			mainCamera.GetComponent<Animator> ().enabled = true;
			// health_value is not lowered on the final death, so the last remaining icon,
			// cross_ar[0], is hidden directly.
			cross_ar [0].gameObject.SetActive (false);
			setHighScoreFunc ();
		}} 
	public void tongueExit(){
		toad_mode4_script.ins.tongue.GetComponent<SpriteRenderer> ().enabled = false;
	}
	/// <summary>
	/// Saves the score only when it is positive and beats the stored highscore; an unset key reads
	/// 0, so the first positive score becomes the high score. Both branches fill the end-screen and
	/// share texts from the stored value.
	/// </summary>
	void setHighScoreFunc(){
		if (PlayerPrefs.GetInt ("highscore") < score && score > 0) {
			PlayerPrefs.SetInt ("highscore", score);
			ins.es_highScore_TEXT.text = "NEW High Score : " + PlayerPrefs.GetInt ("highscore");
			ins.es_highScore_TEXT.GetComponent<Animator> ().enabled = true;
			Analytics.CustomEvent ("sns_newHighScore", new Dictionary<string, object>
			                       {
				{ "newHighScore", PlayerPrefs.GetInt("highscore")}
			});
		} else {
			ins.es_highScore_TEXT.GetComponent<Animator> ().enabled = false;
			ins.es_highScore_TEXT.text = "High Score : " + PlayerPrefs.GetInt ("highscore");
		}
		highscore_share_text.text = "High Score : " + PlayerPrefs.GetInt ("highscore");
	}
}
