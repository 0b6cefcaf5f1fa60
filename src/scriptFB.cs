/*
 * Handles Facebook login and Google Play Games leaderboards. Start activates Play Games,
 * authenticates, then initializes Facebook. A Facebook session flows through LoggedIn,
 * FacebookCallback and FriendsListCallBack, which store the token, profile name and friend ids in
 * shared static fields. Each outcome of that chain reports to the optional OnLoginFinished
 * callback, and isLoginFinishCalled makes it fire at most once until Login resets it. A score kept
 * encrypted in PlayerPrefs is decrypted and reported to the leaderboard after authentication and
 * before the leaderboard UI opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using GooglePlayGames;
 
public class scriptFB : MonoBehaviour {

   	public bool isLoggedIn = false;
	public static string MyUser="";
	
	FacebookFinishDelegate OnLoginFinished;
	
	
	/// <summary>
	/// Reset only at the start of Login; every OnLoginFinished invocation checks and sets it, and
	/// any exception from the callback is caught and logged.
	/// </summary>
	private bool isLoginFinishCalled = false;
	
	public static string fbname="";
	public static string fbemail="";
	public static string fbfirstname="";
	public static string leadearboardid="";
	
	private UnityEngine.SocialPlatforms.ILeaderboard m_Leaderboard;
	/// <summary>
	/// Start calls this with no arguments, so OnLoginFinished stays null unless Init is called
	/// again with a delegate. FacebookInited runs either immediately or when FB.Init completes.
	/// </summary>
	public void Init(FacebookFinishDelegate OnLoginFinished_= null, HideUnityDelegate OnHideUnity = null)
    {

		Debug.Log ("Fb Init()");
			
		OnLoginFinished = OnLoginFinished_;
		 
			if (FB.IsInitialized)
			{
				FB.ActivateApp();
				FacebookInited();
			}
			else
			{									
				FB.Init(() => FacebookInited(), OnHideUnity);                 
			}

			// Deferred app-link data is only logged.
			FB.Mobile.FetchDeferredAppLinkData(DeepLinkCallback);
			
    }

    private void DeepLinkCallback(IAppLinkResult result)
    {
		if (!string.IsNullOrEmpty(result.Url))
        {
	        Debug.Log(result.Url);
        }
    }
 
    public void Login()
    {
        Debug.Log("Fb Login()");	
       
		MyAnalytics.MainAnalytics("facebook_pressed", "");	
		
		isLoginFinishCalled=false;
        // Reports failure at once when the SDK is not ready. An existing session reports success
        // without refetching the profile or friends.
        if (!FB.IsInitialized)
        {
			if (OnLoginFinished != null && !isLoginFinishCalled) { isLoginFinishCalled = true; try { OnLoginFinished.Invoke(false); } catch { Debug.Log("Callback error!"); } }
			return;
        }
       
        if (FB.IsLoggedIn)
        {           
            if (OnLoginFinished != null && !isLoginFinishCalled) { isLoginFinishCalled = true; try { OnLoginFinished.Invoke(true); } catch { Debug.Log("Callback error!"); } }
        }        
        else
        {
			Debug.Log("пробуем залогиниться");
			var perms = new List<string>(){"email", "user_friends"};
            FB.LogInWithReadPermissions(perms, LoginCallback);
        }
    }
		
    private void FacebookInited()
    {
        Debug.Log("FacebookInited()");
       
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
            isLoggedIn = FB.IsLoggedIn;		
			
            // обрабатываем результаты от сервера
            if (FB.IsLoggedIn) { Debug.Log("Already logged in"); LoggedIn(); }
            else { if (OnLoginFinished != null && !isLoginFinishCalled) { isLoginFinishCalled = true; try { OnLoginFinished.Invoke(false); } catch { Debug.Log("Callback error!"); } } }
        }      
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
            if (OnLoginFinished != null && !isLoginFinishCalled) { isLoginFinishCalled = true; try { OnLoginFinished.Invoke(false); } catch { Debug.Log("Callback error!"); } }
        }
    }
 
    /// <summary>
    /// Judges the outcome by FB.IsLoggedIn rather than by the result object, so a cancel and an
    /// error both report false.
    /// </summary>
    private void LoginCallback(ILoginResult result)
    {
        Debug.Log("LoginCallback()");

        if (FB.IsLoggedIn) { LoggedIn(); }			
        else
        {
            Debug.Log("User cancelled login");			
            if (OnLoginFinished != null && !isLoginFinishCalled) { isLoginFinishCalled = true; try { OnLoginFinished.Invoke(false); } catch { Debug.Log("Callback error!"); } }
        }
    }
 
    private void LoggedIn()
    {		
		
		// AccessToken class will have session details
        var aToken = AccessToken.CurrentAccessToken;
        // Print current access token's User ID
        Debug.Log("Logged in() FB ID: " + aToken.UserId);
		// The Facebook token string is shared through server.token.
		server.token=aToken.TokenString;
		// Print current access token's granted permissions
		foreach (string perm in aToken.Permissions) {
			
			Debug.Log("FB Perm: " + perm);
			
		}
        
        isLoggedIn = FB.IsLoggedIn;
		
		MyAnalytics.MainAnalytics("facebook_entered", "");
		MyUser =aToken.UserId;
		
		
		Debug.Log("sendtologin");
  	
		// The PlayerPrefs flag limits the 100-coin grant to the first Facebook login on this
		// device; Save writes the flag at once.
		if (!PlayerPrefs.HasKey("firsteneterfb")) 
		{  				
				addcoins.coin=100;		
				PlayerPrefs.SetString("firsteneterfb", "1");
				PlayerPrefs.Save();
    	}
		
		FB.API("me?fields=id,first_name,last_name,email", HttpMethod.GET, FacebookCallback);		
		
    }
	private void FacebookCallback(IGraphResult result)
    {
        Debug.Log("FacebookCallback()");
		if (result.Error != null)
        {
			if (OnLoginFinished != null && !isLoginFinishCalled) { isLoginFinishCalled = true; try { OnLoginFinished.Invoke(false); } catch { Debug.Log("Callback error!"); } }
		    return;
        }
		
		// Email is optional in the reply, so it falls back to empty; the first and last names are
		// read directly.
		fbemail=result.ResultDictionary.ContainsKey("email") ? result.ResultDictionary["email"].ToString() : "";
		fbfirstname=result.ResultDictionary["first_name"].ToString();
		fbname=result.ResultDictionary["last_name"].ToString();
		
		
		
		// The full name is stored encrypted under an encrypted "name" key, using the same Shifr
		// arguments as the score and ads keys.
		string myshifrs = Shifr.Encrypt("name", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		string inputstr = Shifr.Encrypt(fbname + " " + fbfirstname, "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		PlayerPrefs.SetString(myshifrs, inputstr);
		
		
		FB.API("/me/friends?fields=name,id", HttpMethod.GET, FriendsListCallBack);			
		
		
	}
	private void ReplaseText() 
	{
		Debug.Log("ReplaseText");
		string txt = Leaderboard.fbfriendlist;	
		var N = SimpleJSON.JSON.Parse(txt);
		
		int i=0;
		// Appends the player's id and then each friend id to Leaderboard.friendIdstr, each
		// followed by a comma, without clearing the string first. Example: MyUser 10 with friends
		// 20 and 30 adds "10,20,30,", and a second login appends the same text again.
		Leaderboard.friendIdstr = Leaderboard.friendIdstr+ MyUser+",";
		// Stops at the first data entry whose id compares equal to null.
		while (N["data"][i]["id"]!=null)
		{						
			Leaderboard.friendIdstr = Leaderboard.friendIdstr + (string)N["data"][i]["id"]+",";
			Debug.Log(Leaderboard.friendIdstr);
			i++;
		}
		
		
	}
	private void FriendsListCallBack(IGraphResult result)
    {
        Debug.Log("FriendsListCallBack()");
       
        Debug.Log("Friends List Data Result: " + result.RawResult);
		
		
        if (result.Error != null)
        {
			if (OnLoginFinished != null && !isLoginFinishCalled) { isLoginFinishCalled = true; try { OnLoginFinished.Invoke(false); } catch { Debug.Log("Callback error!"); } }
		    return;
        }
		
		// The raw JSON is kept in Leaderboard.fbfriendlist, which ReplaseText then parses.
		Leaderboard.fbfriendlist = result.RawResult;
		ReplaseText();
		
        
        if (OnLoginFinished != null && !isLoginFinishCalled) { isLoginFinishCalled = true; try { OnLoginFinished.Invoke(true); } catch { Debug.Log("Callback error!"); } }
       
    }
	
	
	// Use this for initialization
	void Start () {
		
		// Play Games authentication starts before Facebook init, and each continues through its
		// own callback.
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		GooglePlayGames.PlayGamesPlatform.Activate();
		DoAuth();
		
		Init();
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void DoAuth()
	{
		if (!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate (AuthCallback);	
		}
		
	}
	
	/// <summary>
	/// Runs whether or not authentication succeeded; if a score is stored, it is decrypted and
	/// reported.
	/// </summary>
	void AuthCallback(bool success)
	{
		string shifrtextscore = Shifr.Encrypt("score", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		
		if (PlayerPrefs.HasKey(shifrtextscore)) 
		{ 
		string shifrtextscoreval = PlayerPrefs.GetString(shifrtextscore);
			int score = Convert.ToInt32(Shifr.Decrypt(shifrtextscoreval, "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));	
			Social.ReportScore(score, "LEADERBOARD_ID", ReportScoreCallback);	
		}
		
	}
	
	
	void ReportScoreCallback(bool success)
	{
			
	}
	
	/// <summary>
	/// Re-sends the latest saved score before opening the Play Games leaderboard UI.
	/// </summary>
	public void ShowLeaderboard()
	{
		string shifrtextscore = Shifr.Encrypt("score", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		if (PlayerPrefs.HasKey(shifrtextscore)) {
			string shifrtextscoreval = PlayerPrefs.GetString (shifrtextscore);
			int score = Convert.ToInt32 (Shifr.Decrypt (shifrtextscoreval, "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256)); 
			
			Social.ReportScore(score, "LEADERBOARD_ID", ReportScoreCallback);
		}
		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");	
	}
	public void PressRequest()
	{
	
		// Without a Facebook session, pressing falls through to Login. The first app-request
		// response of any result grants 100 coins, and a PlayerPrefs flag keeps it from repeating.
		if (FB.IsLoggedIn)
		{
			
			FB.AppRequest("Play EURO-2016!", null,  null, null, null, null, null, delegate (IAppRequestResult result)
			{
				if (!PlayerPrefs.HasKey("firstrequestfb")) 
				{ 
					
						addcoins.coin=100;
						PlayerPrefs.SetInt("firstrequestfb",1);
				}
				
				Debug.Log(result.RawResult);
			});
		}
		else
		{
			Login();
		
		}
	
	
	}
}
