// Stand-ins for the ad SDKs: AdMob (GoogleMobileAds.Api), Chartboost (ChartboostSDK), Unity Ads
// (UnityEngine.Advertisements) and Vungle. No ad server is called: an ad is ready once cached, and
// showing it is a log line.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }
    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        public bool Shown, Destroyed;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        /// <summary>
        /// Loading here never waits or fails: Shown is set and OnAdLoaded is raised inside the
        /// call. The real AdMob SDK requests an ad over the network and raises OnAdLoaded or
        /// OnAdFailedToLoad later.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Shown = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show() => Set(true, "shown");
        public void Hide() => Set(false, "hidden");

        public void Destroy()
        {
            Destroyed = true;
            Set(false, "destroyed");
        }

        void Set(bool shown, string state)
        {
            Shown = shown && !Destroyed;
            UnityEngine.Debug.Log("AdMob banner " + state);
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show() => UnityEngine.Debug.Log("AdMob interstitial shown");
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static CBLocation Default = new CBLocation();
        public override string ToString() => "Default";
    }

    public static class Chartboost
    {
        static bool interstitial, rewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void cacheInterstitial(CBLocation location) => interstitial = true;
        public static void cacheRewardedVideo(CBLocation location) => rewardedVideo = true;
        public static bool hasInterstitial(CBLocation location) => interstitial;
        public static bool hasRewardedVideo(CBLocation location) => rewardedVideo;

        public static void showInterstitial(CBLocation location)
        {
            interstitial = false;
            UnityEngine.Debug.Log("Chartboost interstitial shown");
        }

        public static void showRewardedVideo(CBLocation location)
        {
            rewardedVideo = false;
            UnityEngine.Debug.Log("Chartboost rewarded video played");
            // The reward event fires at once, inside the show call, with a fixed amount of 10.
            // Real Chartboost raises it only after the video has been watched.
            didCompleteRewardedVideo?.Invoke(location, 10);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string gameId) => initialized = true;
        public static bool isReady() => initialized;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads video played");
            // Every video reports Finished at once. In Unity Ads the result comes after playback
            // and may be Skipped or Failed.
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

public class AdFinishedEventArgs : EventArgs
{
}

public static class Vungle
{
    static bool initialized;
    public static event Action onAdStartedEvent;
    public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
    public static event Action<bool> adPlayableEvent;
    public static event Action<string> onLogEvent;

    public static void init(string androidAppId, string iosAppId, string windowsAppId)
    {
        initialized = true;
        adPlayableEvent?.Invoke(true);
    }

    public static bool isAdvertAvailable() => initialized;

    public static void playAd(bool incentivized, string user, int orientation)
    {
        onAdStartedEvent?.Invoke();
        UnityEngine.Debug.Log("Vungle video played");
        onLogEvent?.Invoke("played");
        onAdFinishedEvent?.Invoke(new AdFinishedEventArgs());
    }
}

/// <summary>Stand-in for OneSignal push notifications: Init keeps the handler.</summary>
public static class OneSignal
{
    public delegate void NotificationReceived(string message, System.Collections.Generic.Dictionary<string, object> additionalData, bool isActive);
    public static NotificationReceived Handler;

    public static void Init(string appId, string projectNumber, NotificationReceived handler)
    {
        Handler = handler;
        UnityEngine.Debug.Log("OneSignal: notification handler registered");
    }
}

namespace cakeslice
{
    // Stand-in for the cakeslice outline effect: forAbout names the namespace and calls nothing in it.
    internal class Outline
    {
    }
}
