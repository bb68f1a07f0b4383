// Stand-in for the ad network and analytics SDKs: nothing is shown or sent; each call writes one line to the console.
using System;
using UnityEngine;

public class Advertisement : PersistentSingleton<Advertisement>
{
    public delegate void RewardedDelegate(string type);

    // Called when a rewarded video has been watched to the end.
    public RewardedDelegate rewardedDelegate;
    private float _lastInterstitial = float.NegativeInfinity;

    public void InitAdsInGame()
    {
        Console.WriteLine("ads: init");
    }

    public void ShowAdmobBar()
    {
        Console.WriteLine("ads: banner shown");
    }

    public void HideAdmobBar()
    {
        Console.WriteLine("ads: banner hidden");
    }

    // At most one interstitial every 60 seconds.
    public void ShowInterstitialInDuration()
    {
        if (Time.time - _lastInterstitial < 60)
        {
            Console.WriteLine("ads: interstitial skipped");
            return;
        }
        _lastInterstitial = Time.time;
        Console.WriteLine("ads: interstitial shown");
    }

    // No video here: it reports a finished one.
    public void ShowRewardedVideo()
    {
        Console.WriteLine("ads: rewarded video finished");
        rewardedDelegate?.Invoke("video");
    }

    public void FlurryLogEvent(int eventId)
    {
        Console.WriteLine("analytics: event " + eventId);
    }
}
