/*
 * Decides whether an ad may be shown, based on values kept in PlayerPrefs: best score, number of
 * game starts, a paid flag and when the last ad was shown. Callers feed these through the Register
 * and Mark methods, then ask CanShowAds. RegisterADDisplayedEvent must be called after each ad, or
 * the interval check never applies. One instance persists across scene loads through the static
 * Instance.
 */
using UnityEngine;
using System;

public class ADDisplayManager : MonoBehaviour 
{
	public static ADDisplayManager Instance;

	public float score_Threshold;
	public int noOfTimesPlayed_Threshold;

	public bool showAdToPayingUsers = false;
	public int timeBetWeenAdsSeconds = 90;
	public int timeBetWeenAdsSeconds_ForPayingUser = 240;  //4 mins

	string SCOREVAL = "ad_display_manager_score_value";
	string GAMEPLAYCOUNT = "ad_display_manager_game_play_count";
	string PAIDUSER = "ad_display_manager_is_paid_user";
	string LASTADDISPLAYED_TIME = "ad_display_manager_last_ad_displayed_time";

	/// <summary>
	/// The first instance becomes Instance and survives scene loads; any later copy destroys its
	/// own GameObject.
	/// </summary>
	void Awake()
	{
		if (Instance == null)
		{
			DontDestroyOnLoad (gameObject);
			Instance = this;
		}else if(Instance != this)
		{
			Destroy (gameObject);
		}
	}

	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public bool CanShowAds()
	{
		bool canShowAds = false;

		// Missing keys read as 0, so a new player with positive thresholds fails the score and
		// play-count checks.
		float highestScore =  PlayerPrefs.GetFloat(SCOREVAL);
		int gameCounter = PlayerPrefs.GetInt(GAMEPLAYCOUNT);
		int paidUser = PlayerPrefs.GetInt(PAIDUSER);

		if(showAdToPayingUsers == false && paidUser == 1){
			return false;
		}

		if (highestScore < score_Threshold) {
			return false;
		}

		if (gameCounter < noOfTimesPlayed_Threshold) {
			return false;
		}

		if (PlayerPrefs.HasKey (LASTADDISPLAYED_TIME)) {
			DateTime currentTimeStamp = DateTime.Now;
			string lastAddDisplayedTimeStampStr = PlayerPrefs.GetString (LASTADDISPLAYED_TIME);
			// The string holds the ToBinary value written by RegisterADDisplayedEvent, and
			// FromBinary turns it back into a DateTime.
			long lastAddDisplayedTimeStampLong = Convert.ToInt64 (lastAddDisplayedTimeStampStr);
			DateTime lastAddDisplayedTimeStamp = DateTime.FromBinary (lastAddDisplayedTimeStampLong);
			TimeSpan timeDifference = currentTimeStamp.Subtract(lastAddDisplayedTimeStamp);

			int timeBetWeenAdsSecondsToCompare = timeBetWeenAdsSeconds;	//non paying users
			if(paidUser == 1){
				timeBetWeenAdsSecondsToCompare = timeBetWeenAdsSeconds_ForPayingUser; //payingusers
			}

			// The comparison is strict: with 90 seconds, exactly 90.0 seconds still blocks and
			// 90.5 passes.
			if (timeDifference.TotalSeconds > timeBetWeenAdsSecondsToCompare) {
				return true;
			}


		} else {
			return true;
		}

		// This is reached only when the interval has not yet passed, so it returns false.
		return canShowAds;
	}

	public void RegisterScore(float newScore)
	{
		float highestScore =  PlayerPrefs.GetFloat(SCOREVAL);
		// Only a new maximum is stored, so score_Threshold is compared against the best score
		// ever.
		if (newScore > highestScore) {
			PlayerPrefs.SetFloat(SCOREVAL, newScore);
		}
	}

	public void RegisterGameStartEvent()
	{
		int gameCounter = PlayerPrefs.GetInt(GAMEPLAYCOUNT);
		PlayerPrefs.SetInt(GAMEPLAYCOUNT, (gameCounter + 1));
	}

	public void MarkPaidUser()
	{
		PlayerPrefs.SetInt(PAIDUSER, 1);
	}

	public void RegisterADDisplayedEvent()
	{
		DateTime currentDateTimeStamp = DateTime.Now;
		PlayerPrefs.SetString (LASTADDISPLAYED_TIME, currentDateTimeStamp.ToBinary ().ToString ());
	}
}
