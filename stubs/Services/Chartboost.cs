// Stand-in for the Chartboost ads SDK: cached ads are shown by printing, a rewarded one is watched to the end.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
    public class CBLocation
    {
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public static readonly CBLocation GameOver = new CBLocation("Game Over");
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), rewarded = new HashSet<CBLocation>();

        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void cacheInterstitial(CBLocation location) { interstitials.Add(location); }
        public static bool hasInterstitial(CBLocation location) { return interstitials.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            if (!interstitials.Remove(location)) return;
            Console.WriteLine("chartboost: interstitial shown at " + location);
        }

        public static void cacheRewardedVideo(CBLocation location) { rewarded.Add(location); }
        public static bool hasRewardedVideo(CBLocation location) { return rewarded.Contains(location); }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!rewarded.Remove(location)) return;
            Console.WriteLine("chartboost: rewarded video shown at " + location);
            // Here the reward fires at once with an amount of 1. The SDK fires it only after the
            // user finishes the video, with the configured reward.
            didCompleteRewardedVideo?.Invoke(location, 1);
        }
    }
}
