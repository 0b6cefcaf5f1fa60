/*
 * Fetches cross-promotion content from an ad server and sets up AdMob banner and interstitial ads,
 * keeping the results in static fields that other scripts read. Start begins the Login coroutine.
 * Its token unlocks the fetches that Update starts: line and custom banners once, and the
 * full-screen and about lists each time the static isbaner or isabout flag is raised. Each list
 * request parses a JSON results array, stores each project's link at the result's index, and
 * starts one download coroutine per matching file. That coroutine fills a texture array at the
 * same index and bumps a counter. AdMob ads and line banners are skipped when PlayerPrefs holds
 * the key that Shifr.Encrypt derives from "ads".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using SimpleJSON;
using cakeslice;
using System;

public class forAbout : MonoBehaviour {	
		
	/// <summary>
	/// Last full-screen image downloaded by LoadFullScreen; each later download replaces it.
	/// </summary>
	public static Texture2D full_tex;

	/// <summary>
	/// Created only in Start when the ads key is absent, so it stays null otherwise.
	/// </summary>
	public static BannerView bannerView;
	/// <summary>
	/// Loaded in Start under the same condition as bannerView and left null otherwise; nothing in
	/// this class shows it.
	/// </summary>
	public static InterstitialAd interstitial;

	/// <summary>
	/// Inspector-visible copy of whichever banner or custom texture finished loading most recently.
	/// </summary>
	public Texture2D tex;
	//------------------------------------------------

	private bool isstart=false;
	//------------------------------------------------
	//-----------------------------------------------
	public static string[] link = new string[50];
	/// <summary>
	/// These arrays are indexed by a project's position in its results list, so link slot i and
	/// texture slot i belong to the same project; each array holds 50 slots.
	/// </summary>
	public static string[] linkline = new string[50];
	/// <summary>
	/// Overwritten for every result in GetDataBaner, so it keeps the last project's link.
	/// </summary>
	public static string linkfullscreen = "";
	public static string[] linkcustom = new string[50];
	
	/// <summary>
	/// A slot stays null when its project has no matching file or the download failed.
	/// </summary>
	public static Texture2D[] custom_tex = new Texture2D[50];
	public static Texture2D[] icon_tex = new Texture2D[50];
	public static Texture2D[] baner_tex = new Texture2D[50];
	public static Texture2D[] baner_texline = new Texture2D[50];
	
	public static int levelnum = 0;
	/// <summary>
	/// count and countline hold the result counts of the last about and line-banner lists. The
	/// other counters count successful downloads, so they can be lower. Example: three projects
	/// with one failed icon download give count 3 and counticon 2, leaving one null slot in
	/// icon_tex.
	/// </summary>
	public static int count = 0;
	public static int countline = 0;
	public static int countbaner = 0;
	public static int countbanerline = 0;
	public static int countcustom = 0;
	public static int counticon = 0;
	/// <summary>
	/// Triggers: setting either flag to true makes the next Update after a token exists start one
	/// fetch and clear the flag.
	/// </summary>
	public static bool isbaner=false;
	public static bool isabout=false;
	//-------------------------------------------------
	//------------------------------------------
	private string Access_token = string.Empty;

	// Use this for initialization
	void Start () {
		// The token set by Login is what lets Update start any fetch. If login fails, Access_token
		// stays empty and no cross-promotion request is made.
		StartCoroutine(Login());	
		// If PlayerPrefs holds this derived key, both AdMob ads are turned off; Update checks the
		// same key before fetching line banners.
		string myshifrs = Shifr.Encrypt("ads", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);	
		if (!PlayerPrefs.HasKey(myshifrs))
		{				
			string adUnitIds = "ADMOB_BANNER_UNIT_ID";
			bannerView = new BannerView(adUnitIds, AdSize.Banner, AdPosition.Bottom);
			
			AdRequest request = new AdRequest.Builder()
							.Build();
			// Both handlers only log the outcome.
			bannerView.OnAdLoaded += HandleOnAdLoaded;
			bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
			bannerView.LoadAd(request);
			
			string adUnitIDd = "ADMOB_INTERSTITIAL_UNIT_ID";
			interstitial = new InterstitialAd(adUnitIDd);
			AdRequest requestd = new AdRequest.Builder()
							.Build();
			// The interstitial is only loaded here; showing it is left to whatever reads the
			// static field.
			interstitial.LoadAd(requestd);
		}
	}				
	public void HandleOnAdLoaded(object sender, System.EventArgs args)
	{
		Debug.Log("have baner");
	}
	public void HandleOnAdFailedToLoad(object sender, System.EventArgs args)
	{
		Debug.Log("baner error");
	}
	// Update is called once per frame
	void Update () {
		// isstart makes this block run once, on the first frame after Login stores a token. The
		// custom-banner fetch runs whether or not ads are off.
		if(!isstart&&Access_token!="")
		{
			isstart=true;
			
			string myshifrs = Shifr.Encrypt("ads", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);	
			if (!PlayerPrefs.HasKey(myshifrs))
			{				
				StartCoroutine(GetDataBanerLine("arithmania","banners_android"));	
			
			}	
			StartCoroutine(GetDataBanerCustom("arithmania","custom_banners_android"));		
			
			
			
		}
		// The flag is cleared before the coroutine starts, so one raise gives exactly one fetch
		// even though Update runs every frame.
		if(isbaner&&Access_token!="")
		{
			isbaner=false;	
			StartCoroutine(GetDataBaner("arithmania","ads_android"));				
		}
		
				
		if(isabout&&Access_token!="")
		{
			isabout=false;	
			StartCoroutine(GetData("arithmania","android"));				
		}
		
		
	}	
	/// <summary>
	/// Posts the account form and reads the token field from the JSON reply; on any request error
	/// Access_token is left unchanged.
	/// </summary>
	public IEnumerator Login()
    {
        string url = "https://ads.adserver.example/api/v1/auth/";
        WWWForm form = new WWWForm();
        form.AddField("username", "AD_SERVER_USERNAME");
        form.AddField("email", "AD_SERVER_EMAIL");
        form.AddField("password", "AD_SERVER_PASSWORD");       
        
        WWW idurlAll = new WWW(url, form.data);
        //Send the request
        if (!idurlAll.isDone) { yield return idurlAll; }        
        if (idurlAll.isDone && string.IsNullOrEmpty(idurlAll.error))
        {
            JSONNode search = JSON.Parse(idurlAll.text);
            Access_token = (string)search["token"];
			
        }
    }
	/// <summary>
	/// Loads the about list: records each project's link, then starts an icon download and a
	/// vertical-banner download for it, each storing its texture at the project's index i.
	/// </summary>
	public IEnumerator GetData(string game_name, string os)
    {
       
		var headers = new Dictionary<string, string>();				
		headers.Add("Authorization", "Token "+Access_token);
		
		  
		WWW idurlAll = new WWW("https://ads.adserver.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os,null, headers);

		if (!idurlAll.isDone) { yield return idurlAll; }        
		if (idurlAll.isDone && string.IsNullOrEmpty(idurlAll.error))
		{					
				JSONNode N = JSON.Parse(idurlAll.text);
				// Writes the static count; the other list methods do not change it.
				count=N["results"].Count;				
				for(int i=0; i<count; i++)
				{						
						
						link[i]=(string)N["results"][i]["link"];						
						for(int j=0; j<N["results"][i]["project_files"].Count; j++)
						{						
							// ToString returns the node as JSON text with its quotes, so it is
							// compared against the quoted literal.
							if(N["results"][i]["project_files"][j]["file_type"].ToString()=="\"icon\"")
							{								
								 // Downloads run in parallel and may finish in any order; the
								 // index argument keeps each texture with its project.
								 StartCoroutine(LoadIcon((string)N["results"][i]["project_files"][j]["id"],i));
							}						
							if(N["results"][i]["project_files"][j]["file_type"].ToString()=="\"vertical_banner\"")
							{								
								 StartCoroutine(LoadBaner((string)N["results"][i]["project_files"][j]["id"],i));
							}	
							
						}
				}
		}	
	}
	
	
	
	/// <summary>
	/// Follows the same pattern as GetData for the line-banner list, but keeps only vertical_strip
	/// files and fills linkline and baner_texline.
	/// </summary>
	public IEnumerator GetDataBanerLine(string game_name, string os)
    {
       Debug.Log ("GetDataBanerLine");
		var headers = new Dictionary<string, string>();				
		headers.Add("Authorization", "Token "+Access_token);
		
		
                  
		WWW idurlAll = new WWW("https://ads.adserver.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os,null, headers);
		Debug.Log ("https://ads.adserver.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os);

		if (!idurlAll.isDone) { yield return idurlAll; }        
		if (idurlAll.isDone && string.IsNullOrEmpty(idurlAll.error))
		{	
				Debug.Log(idurlAll.text);
				JSONNode N = JSON.Parse(idurlAll.text);
				countline=N["results"].Count;				
				for(int i=0; i<countline; i++)
				{						
						
						linkline[i]=(string)N["results"][i]["link"];						
						for(int j=0; j<N["results"][i]["project_files"].Count; j++)
						{						
							if(N["results"][i]["project_files"][j]["file_type"].ToString()=="\"vertical_strip\"")
							{								
								 StartCoroutine(LoadBanerLine((string)N["results"][i]["project_files"][j]["id"],i));
							}						
						
						}
				}
		}	
	}
	
	//-----------------------------------------------
	

    IEnumerator LoadIcon(string id, int index)
    {
		
		// Fetches one project file by id with the token header and decodes it as a texture; a
		// failed request leaves icon_tex[index] and counticon unchanged.
		var headers = new Dictionary<string, string>();				
		headers.Add("Authorization", "Token "+Access_token);
		
        // Start a download of the given URL
		
		string url = "https://ads.adserver.example/api/v1/ads/project-file/"+id+"/";
	
        WWW www = new WWW(url,null,headers);
		

        // Wait for download to complete
        yield return www;


        // Assign texture
        if(www.isDone && string.IsNullOrEmpty(www.error))
		{				
			icon_tex[index] = www.texture;	
			counticon++;
		}
    }
	
	/// <summary>
	/// Works like LoadIcon, but also copies the texture into tex.
	/// </summary>
	IEnumerator LoadBaner(string id, int index)
    {
		
		var headers = new Dictionary<string, string>();				
		headers.Add("Authorization", "Token "+Access_token);
		
        // Start a download of the given URL
		
		string url = "https://ads.adserver.example/api/v1/ads/project-file/"+id+"/";
	
        WWW www = new WWW(url,null,headers);
		

        // Wait for download to complete
        yield return www;


        // Assign texture
        if(www.isDone && string.IsNullOrEmpty(www.error))
		{				
			baner_tex[index] = www.texture;	
			countbaner++;
			tex=baner_tex[index];
		}
    }
	
	IEnumerator LoadBanerLine(string id, int index)
    {
			Debug.Log ("LoadBanerLine");
		var headers = new Dictionary<string, string>();				
		headers.Add("Authorization", "Token "+Access_token);
		
        // Start a download of the given URL
		
		string url = "https://ads.adserver.example/api/v1/ads/project-file/"+id+"/";
	
        WWW www = new WWW(url,null,headers);
		

        // Wait for download to complete
        yield return www;


        // Assign texture
        if(www.isDone && string.IsNullOrEmpty(www.error))
		{				
			baner_texline[index] = www.texture;	
			countbanerline++;
		}
    }
	
	/// <summary>
	/// Takes no index, so each finished download replaces full_tex; when several full-screen files
	/// exist, the one that finishes last is kept.
	/// </summary>
	IEnumerator LoadFullScreen(string id)
    {
		Debug.Log ("LoadFullScreen");
		var headers = new Dictionary<string, string>();				
		headers.Add("Authorization", "Token "+Access_token);
		
        // Start a download of the given URL
		
		string url = "https://ads.adserver.example/api/v1/ads/project-file/"+id+"/";
	
        WWW www = new WWW(url,null,headers);

        // Wait for download to complete
        yield return www;


        // Assign texture
        if(www.isDone && string.IsNullOrEmpty(www.error))
		{				
		
			full_tex= www.texture;
		}
    }
	/// <summary>
	/// Fills custom_tex and, like LoadBaner, also copies the texture into tex.
	/// </summary>
	IEnumerator LoadCustom(string id,int index)
    {
		
		
		Debug.Log ("LoadCustom");
		var headers = new Dictionary<string, string>();				
		headers.Add("Authorization", "Token "+Access_token);
		
        // Start a download of the given URL
		
		string url = "https://ads.adserver.example/api/v1/ads/project-file/"+id+"/";
	
        WWW www = new WWW(url,null,headers);

        // Wait for download to complete
        yield return www;


        // Assign texture
        if(www.isDone && string.IsNullOrEmpty(www.error))
		{				
		
			custom_tex[index]= www.texture;
			countcustom++;
			
			tex=custom_tex[index];
		}
    }
	
	//-------------------------------------
	public IEnumerator GetDataBaner(string game_name, string os)
    {
       // Reads the full-screen list. Only the last result's link stays in linkfullscreen, while
       // every full_screen_vertical file in any result is downloaded into full_tex.
       Debug.Log ("GetDataBaner");
		var headers = new Dictionary<string, string>();				
		headers.Add("Authorization", "Token "+Access_token);
		
		
		  
		WWW idurlAll = new WWW("https://ads.adserver.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os,null, headers);
		Debug.Log ("https://ads.adserver.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os);

		if (!idurlAll.isDone) { yield return idurlAll; }        
		if (idurlAll.isDone && string.IsNullOrEmpty(idurlAll.error))
		{	
			Debug.Log(idurlAll.text);
				JSONNode N = JSON.Parse(idurlAll.text);
				// This local count shadows the static count, so the about count is not changed.
				int count=N["results"].Count;				
				for(int i=0; i<count; i++)
				{
					linkfullscreen=(string)N["results"][i]["link"];	
					Debug.Log(N["results"][i]["project_files"].Count);
					
					for(int j=0; j<N["results"][i]["project_files"].Count; j++)
					{						
							if(N["results"][i]["project_files"][j]["file_type"].ToString()=="\"full_screen_vertical\"")
							{		
								 StartCoroutine(LoadFullScreen((string)N["results"][i]["project_files"][j]["id"]));
							}
					}	
				}
				
		}	
	}
	
	
	
	/// <summary>
	/// Uses the same query shape as the line list with a different os value; its vertical_strip
	/// files go to custom_tex, its links go to linkcustom, and countcustom is the only count kept.
	/// </summary>
	public IEnumerator GetDataBanerCustom(string game_name, string os)
    {
       Debug.Log ("GetDataBanerCustom");
		var headers = new Dictionary<string, string>();				
		headers.Add("Authorization", "Token "+Access_token);
		
		
		  
		WWW idurlAll = new WWW("https://ads.adserver.example/api/v1/ads/projects/?game_name="+game_name+"&oc="+os,null, headers);

		if (!idurlAll.isDone) { yield return idurlAll; }        
		if (idurlAll.isDone && string.IsNullOrEmpty(idurlAll.error))
		{					
				JSONNode N = JSON.Parse(idurlAll.text);
				int count=N["results"].Count;				
				for(int i=0; i<count; i++)
				{						
						
						linkcustom[i]=(string)N["results"][i]["link"];	
						Debug.Log(N["results"][i]["project_files"].Count);
						for(int j=0; j<N["results"][i]["project_files"].Count; j++)
						{						
							if(N["results"][i]["project_files"][j]["file_type"].ToString()=="\"vertical_strip\"")
							{								
								 StartCoroutine(LoadCustom((string)N["results"][i]["project_files"][j]["id"],i));
							}							
						}
				}
		}	
	}
	
	
}
