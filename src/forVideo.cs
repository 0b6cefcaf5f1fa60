/*
 * Sets up three rewarded-video networks and plays from the first one with an ad ready, granting
 * coins through VideoEnd when a video completes.
 */
using System;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
public class forVideo : MonoBehaviour {

	// Use this for initialization		
	string zoneID;
	
	void Start () {
		// A Chartboost exception is only logged, so Unity Ads and Vungle still initialize.
		try{
			Chartboost.cacheRewardedVideo (CBLocation.Default);
			Chartboost.cacheInterstitial(CBLocation.Default);
			
			Chartboost.didCompleteRewardedVideo += DidCompleteRewardedVideo;
		}
		catch(Exception e){
			Debug.Log(e.Message);
	    }
		
		if(Application.platform == RuntimePlatform.Android) {
			Advertisement.Initialize ("UNITY_ADS_GAME_ID_ANDROID");
		} else {
			Advertisement.Initialize ("UNITY_ADS_GAME_ID_IOS");
		}


		Vungle.init("VUNGLE_ANDROID_APP_ID", "VUNGLE_IOS_APP_ID", "");
		initializeEventHandlers ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Tries Chartboost, then Unity Ads, then Vungle; if none has an ad ready, nothing plays and no
	/// analytics event is sent.
	/// </summary>
	public void PressVideo()
	{
		if (Chartboost.hasRewardedVideo (CBLocation.Default))
		{
			Chartboost.showRewardedVideo (CBLocation.Default);	
			MyAnalytics.MainAnalytics("Chartboost_video_started", "");				
		}
		else
			if (Advertisement.isReady()) {
				ShowOptions options = new ShowOptions {
					resultCallback = AdCallbackhandler
				};		
				Advertisement.Show(null, options);
				MyAnalytics.MainAnalytics("Unity_video_started", "");	
				
	          
			}
			else {
				if (Vungle.isAdvertAvailable ()) {
					Vungle.playAd (false, "", 6);
					MyAnalytics.MainAnalytics("Vungle_video_started", "");	
				}
			}
		
		
			
	}
	void AdCallbackhandler (ShowResult result)
	{
		// Only a finished Unity Ads video earns the reward; skipped and failed results are
		// ignored.
		switch (result) {
		case ShowResult.Finished:
			VideoEnd();
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}	
	void VideoEnd()
	{
		// Assigns 10 rather than adding it; every network's completion path ends here.
		addcoins.coin=10;
	}
	public void DidCompleteRewardedVideo(CBLocation location, int reward)
	{
		VideoEnd();
	}	
	void OnVideoFinished(bool ad_was_shown) {
		if(ad_was_shown)
		{
			VideoEnd();
		}
	}
	void initializeEventHandlers()
	{
		Vungle.onAdStartedEvent += () => {
		};
		
		// Vungle completion grants the reward without reading args.
		Vungle.onAdFinishedEvent += (args) => {
			VideoEnd();
		};
		
		Vungle.adPlayableEvent += (adPlayable) => {
		};
		
		Vungle.onLogEvent += (log) => {
		};
		
	}
}
