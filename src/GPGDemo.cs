/*
 * Connects the game to Google Play Games: on scene load it makes Play Games the Social platform
 * and signs in, then lets UI code open a leaderboard or submit the saved high score to it, logging
 * analytics events along the way.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;

public class GPGDemo : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one reached here.
    /// </summary>
    public static GPGDemo gpgdemo_ins;

    public string leaderboard;

    void Awake()
    {
        gpgdemo_ins = this;
        // Activation must come before LogIn, since Social calls go to whichever platform is
        // active.
        PlayGamesPlatform.Activate();
        PlayGamesPlatform.DebugLogEnabled = true;
        LogIn();
    }

    public void LogIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
        });
    }

	public void OnShowLeaderBoard()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
    }

    public void OnAddScoreToLeaderBorad()
    {
        Analytics.CustomEvent("sns_request_to_add_score", new Dictionary<string, object>()
        {
            {"RequestedHighScore", PlayerPrefs.GetInt("highscore") },
        });

        // When signed out, only the request event is logged; no score is sent and no sign-in is
        // retried.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(PlayerPrefs.GetInt("highscore"), leaderboard, (bool success) =>
            {
                if (success)
                {
                    Analytics.CustomEvent("sns_score_added_successfully");
                    OnShowLeaderBoard();
                }
                else
                    LogIn();
            });
        }
    }
}
