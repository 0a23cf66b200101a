/*
 * Checks when ADDisplayManager allows an interstitial. Each test builds a fresh manager with a
 * score threshold of 5 and a play threshold of 2, feeds it scores, game starts, shown ads or paid
 * status, and asks CanShowAds. Time since the last ad is faked by rewriting the saved last-ad time
 * in PlayerPrefs instead of waiting. PlayerPrefs is one static store, so the assembly attribute
 * runs the tests one at a time.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// ADDisplayManager's rules for when an interstitial may show.
public class AdRulesTests
{
    static ADDisplayManager Manager()
    {
        PlayerPrefs.DeleteAll();
        ADDisplayManager manager = new GameObject("ads").AddComponent<ADDisplayManager>();
        manager.score_Threshold = 5;
        manager.noOfTimesPlayed_Threshold = 2;
        return manager;
    }

    static void Played(ADDisplayManager manager, float score, int games)
    {
        manager.RegisterScore(score);
        for (int i = 0; i < games; i++) manager.RegisterGameStartEvent();
    }

    static void LastAdSecondsAgo(double seconds)
    {
        // Backdates the saved time by the given seconds, in DateTime.ToBinary form, so 91 lands
        // just past the ninety-second gap.
        PlayerPrefs.SetString("ad_display_manager_last_ad_displayed_time", DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());
    }

    [Fact]
    public void FirstAdShowsOnceScoreAndPlaysReachTheirThresholds()
    {
        ADDisplayManager manager = Manager();
        Played(manager, 4, 2);
        Assert.False(manager.CanShowAds());
        // A score of 5 meets the threshold of 5, with the two plays already counted.
        Played(manager, 5, 0);
        Assert.True(manager.CanShowAds());

        manager = Manager();
        // A score of 9 clears 5, but one play is short of the 2 required.
        Played(manager, 9, 1);
        Assert.False(manager.CanShowAds());
    }

    [Fact]
    public void HighestScoreIsKeptWhenALowerOneIsRegistered()
    {
        ADDisplayManager manager = Manager();
        Played(manager, 8, 2);
        manager.RegisterScore(1);
        Assert.True(manager.CanShowAds());
    }

    [Fact]
    public void NextAdWaitsMoreThanNinetySeconds()
    {
        ADDisplayManager manager = Manager();
        Played(manager, 8, 2);
        manager.RegisterADDisplayedEvent();
        Assert.False(manager.CanShowAds());
        LastAdSecondsAgo(91);
        Assert.True(manager.CanShowAds());
    }

    [Fact]
    public void PayingUserSeesNoAdsUnlessAllowedAndThenEveryFourMinutes()
    {
        ADDisplayManager manager = Manager();
        Played(manager, 8, 2);
        manager.MarkPaidUser();
        Assert.False(manager.CanShowAds());

        manager.showAdToPayingUsers = true;
        Assert.True(manager.CanShowAds());
        LastAdSecondsAgo(200);
        Assert.False(manager.CanShowAds());
        LastAdSecondsAgo(241);
        Assert.True(manager.CanShowAds());
    }
}
