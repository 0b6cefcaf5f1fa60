/*
 * Fetches a list of promoted apps from an ad server, parses its JSON-like reply by string
 * replacement into up to 15 slots of name, icon, picture and link, and downloads each icon and
 * picture as a texture in its own coroutine. It also logs in to a leaderboard API, with or without
 * a Facebook token, and keeps the returned token in the static Access_token. That token is then
 * used to post saved level scores and to fetch leaderboard data. Other code drives this only
 * through static flags (isloadbaner, isfadata, isinsert), which Update polls, clears and turns
 * into coroutines, so each raised flag starts one request.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine.UI;
using SimpleJSON;

public class script_for_leaderboard : MonoBehaviour {
	public static int							Timertestint = 0;
	private static bool							isstop = false;

	int											number;
	public string								ossys = "";
	public string								deviceID = "";
	public string 								Text = "";
	/// <summary>
	/// '}' cuts the ad reply into one chunk per record; '$' later cuts a chunk into fields, after
	/// SplitText has turned the JSON separators into '$'.
	/// </summary>
	public char[]								forsplit={'}'};
	public char[]								forsplit1={'$'};
	
	/// <summary>
	/// Parallel slot arrays indexed by a record's position in the ad reply; records past the
	/// fifteenth are dropped by SplitText.
	/// </summary>
	public static string[]						appname = new string[15];
	public static string[]						appicon = new string[15];
	public static string[]						apppicture = new string[15];
	public static string[]						applink = new string[15];
	/// <summary>
	/// Filled asynchronously by Pict and PictBig, so a slot stays null until its download finishes.
	/// </summary>
	public static Texture2D[]					tex = new Texture2D[15];
	public static Texture2D[]					texImage = new Texture2D[15];
	private string[] 							textpath = new string[15];
	public static bool							isload = false;
	public static int							countbaner1 = 0;
	public Texture2D[]							tex1 = new Texture2D[15];
	public UnityEngine.UI.Text 					textResult;
	public int 									Timerhuyamber;
	public Texture2D 							Textur;
	public static int							countbaner = 0;

	#region для private


	/// <summary>
	/// Written by either login coroutine; InsertData and the GetData coroutines send it as "Token
	/// &lt;value&gt;", so they rely on a login having finished first.
	/// </summary>
	public static string Access_token = "";
	public static string resultinsert = "";
	public static string access_from_fb = "";
	public static bool isfadata = false;
	public static bool isinsert = false;
	#endregion

	public static bool isloadbaner = false;

	// Use this for initialization
	void Start () {
	}
	
	private IEnumerator LoadData()
	{
		Debug.Log ("EnterinLoad");
		WWWForm form = new WWWForm ();
		form.AddField ("UD_ID", deviceID);
		form.AddField ("app_slug", "70sec");
		form.AddField ("os_slug", ossys);
		
		WWW postRequest = new WWW ("http://adv.gamestudio.example/links", form);
		if (!postRequest.isDone) {
		yield return postRequest;
		}
		
		Text = postRequest.text;
		Debug.Log (postRequest.text);
		// An empty reply leaves every slot as it was.
		if (Text != string.Empty) {
			
			SplitText();
			Debug.Log ("Loaddata");
		}
	}
	
	void SplitText()
	{
		int i = 0;
		string[] arraytest = Text.Split(forsplit);
		foreach (string forreplace in arraytest) {
			// Stops after 15 chunks, the size of textpath and the static slot arrays.
			if (i == textpath.Length) break;
			textpath[i] = forreplace;
			// Example trace: the chunk {"name":"A","slug":"b","icon":"C" becomes
			// name$A$slug$b$icon$C, then $A$$b$$C once keys are stripped, then $A$b$C after the $$
			// collapse.
			textpath[i] = textpath[i].Replace("\":\"", "$");
			textpath[i] = textpath[i].Replace("\",\"", "$");
			
			
			textpath[i] = textpath[i].Replace("\"", string.Empty);
			textpath[i] = textpath[i].Replace(",", string.Empty);
			textpath[i] = textpath[i].Replace("[", string.Empty);
			textpath[i] = textpath[i].Replace("{", string.Empty);
			textpath[i] = textpath[i].Replace("]", string.Empty);
			textpath[i] = textpath[i].Replace("}", string.Empty);
			textpath[i] = textpath[i].Replace("name", string.Empty);
			textpath[i] = textpath[i].Replace("slug", string.Empty);
			textpath[i] = textpath[i].Replace("icon", string.Empty);
			textpath[i] = textpath[i].Replace("link", string.Empty);
			textpath[i] = textpath[i].Replace("image_v", string.Empty);
			// "image_v" is stripped before "image" so the longer key is removed whole and leaves
			// no trailing "_v".
			textpath[i] = textpath[i].Replace("image", string.Empty);
			textpath[i] = textpath[i].Replace("$$", "$");
			
			MySplit (i, textpath [i]);
			i++;
		}
	}
	
	void MySplit(int i, string result)
	{
		// Starts at 1 because the leading '$' makes the first split piece empty. In $A$b$C that
		// gives name at 2 and icon at 4, so fields are picked by position and depend on the
		// server's field order.
		int count = 1; 
		string[] arraytest = result.Split(forsplit1);
		foreach (string forreplace in arraytest) {
			
			if(count == 2)
			{
				appname[i] = forreplace;
			}
			else
			{
				if(count == 4)
				{
					appicon[i] = forreplace;
					StartCoroutine(Pict(appicon[i], i));
				}
				else
				{
					if(count == 6)
					{
						apppicture[i] = forreplace;
						StartCoroutine(PictBig(apppicture[i], i));
						countbaner1++;
					}
					else
					{
						if(count == 7)
						{
							applink[i] = forreplace;
							// Reset to 0 so the increment below makes it 1; any later fields in
							// the same chunk are read as a new cycle into the same slot i.
							count = 0;
						}
					}
				}
			}
			count++;
		}
	}
	
	private IEnumerator Pict(string link, int i)
	{
		
		WWW www = new WWW (link);
		yield return www;
		tex[i] = www.texture;
		// tex1 mirrors tex on this instance, unlike the static arrays.
		tex1 [i] = tex [i];
	}
	
	private IEnumerator PictBig(string link, int i)
	{
		
		WWW www = new WWW (link);
		yield return www;
		
		texImage[i] = www.texture;
		// Counts finished picture downloads; Update compares it with countbaner1.
		countbaner++;
		
	}


	#region игры с сервером

	

	public IEnumerator Login_without_fb ()
	{
		Debug.Log ("Login_without_fb");

		string url = "https://api2.gamestudio.example/api/v1/auth/";
		
		WWWForm form = new WWWForm ();
		form.AddField("username","USERNAME_PLACEHOLDER");
		form.AddField("email","EMAIL_PLACEHOLDER");
		form.AddField("password","PASSWORD_PLACEHOLDER");
		
		
		// Form data with fixed account fields; on success the "token" field of the JSON reply
		// becomes Access_token.
		WWW idurlAll = new WWW(url,form.data);
		if (!idurlAll.isDone)
		{
			yield return idurlAll;
		}
		// On any error, Access_token keeps its previous value.
		if(idurlAll.isDone && string.IsNullOrEmpty(idurlAll.error))
		{
			var searchLogin = JSON.Parse (idurlAll.text);
			Access_token = (string)searchLogin["token"];
			Debug.Log ("login_succsesfulfb");
		}
	}
	
	public IEnumerator Login_with_fb(string aceesstokenfb)
	{
		Debug.Log ("Login_with_fb");
		string url = "https://api2.gamestudio.example/api/v1/register/";
		
		WWWForm form = new WWWForm ();
		form.AddField("facebook_token",aceesstokenfb);
		
		
		WWW idurlAll = new WWW(url,form.data);
		if (!idurlAll.isDone)
		{
			yield return idurlAll;
		}
		if(idurlAll.isDone && string.IsNullOrEmpty(idurlAll.error))
		{
			var searchLogin = JSON.Parse (idurlAll.text);
			Access_token = (string)searchLogin["token"];
			Debug.Log ("login_succsesfulfb");
			// A successful Facebook login immediately uploads scores, using the user id and name
			// held by scriptFB.
			StartCoroutine(InsertData("70sec", scriptFB.MyUser, scriptFB.fbname + " " + scriptFB.fbfirstname, 24));
		}
	}

	public IEnumerator InsertData(string game_name, string fb_id, string name, int count_level)
	{
		Debug.Log ("InsertData");
		Dictionary<string, string> headers = new Dictionary<string, string> ();

		string data_scores = "[";
		// Checks levels 0 to 29. Each PlayerPrefs key is the Shifr.Encrypt output for "level"+i,
		// and the stored value is decrypted and parsed as an int.
		for (int i = 0; i < 30; i++) {
			string shifrtext = Shifr.Encrypt("level" + i, "PASS_PHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256);
			if(PlayerPrefs.HasKey(shifrtext))
			{
				int scoresave = Convert.ToInt32 ( Shifr.Decrypt(PlayerPrefs.GetString(shifrtext), "PASS_PHRASE_PLACEHOLDER", "SALT_PLACEHOLDER", "SHA1", 2, "16CHARSLONG12345", 256));
				data_scores +="{\"level\":" + i + ",\"score\":" + scoresave + "},";
			}
		}
		// Drops the trailing comma. For example, scores 120 and 45 on levels 3 and 7 give
		// [{"level":3,"score":120},{"level":7,"score":45}]; with no saved levels the result is [].
		if (data_scores != "[") {
			data_scores = data_scores.Substring (0, data_scores.Length - 1);
		}
		data_scores += "]";
		
		WWWForm form = new WWWForm ();
		Debug.Log (data_scores);
		headers.Add ("Authorization", "Token " + Access_token);
		headers.Add ("Content-Type", "application/json; charset=utf-8");
		string url = "https://api2.gamestudio.example/api/v1/update-scores/";
		form.AddField ("game_name", game_name);
		form.AddField ("fb_id", fb_id);
		form.AddField("name",name);
		form.AddField ("data_scores", data_scores);
		// The body is JSON built by hand: only name has backslashes and quotes escaped, while
		// game_name and fb_id go in as given.
		string data = "{\"game_name\":\"" + game_name + "\",\"fb_id\":\"" + fb_id + "\",\"name\":\"" + name.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\",\"data_scores\":" + data_scores + "}";
		Debug.Log (data);
		Debug.Log (url);
		byte[] bytes = Encoding.UTF8.GetBytes (data);
		WWW idurlAll = new WWW (url, bytes, headers);
		if (!idurlAll.isDone) {
			yield return idurlAll;
		}
		if (idurlAll.isDone && string.IsNullOrEmpty (idurlAll.error)) {
			Debug.Log (idurlAll.text);
			var searchInsert = JSON.Parse (idurlAll.text);
			// Stores the reply's "result" node as text for other code to read.
			resultinsert = searchInsert ["result"].ToString();
		}
	}



	public IEnumerator GetData_without_fb(string game_name, string level)
	{
		Debug.Log ("GetData_without_fb");
		Dictionary<string, string> headers = new Dictionary<string, string> ();
		headers.Add ("Authorization", "Token " + Access_token);
		// Query values are concatenated without URL encoding; the reply is only logged.
		WWW idurlAll = new WWW("https://api2.gamestudio.example/api/v1/leader-board-data/?game_name=" + game_name + "&level=" + level, null, headers);
		Debug.Log ("https://api2.gamestudio.example/api/v1/leader-board-data/?game_name=" + game_name + "&level=" + level);
		if (!idurlAll.isDone)
		{
			yield return idurlAll;
		}
		if (idurlAll.isDone && string.IsNullOrEmpty (idurlAll.error))
		{
			Debug.Log (idurlAll.text);
		}
	}

	public IEnumerator GetData_with_fb(string game_name, string level, string fb_id, string fb_friends)
	{
		Debug.Log ("GetData_with_fb");
		Dictionary<string, string> headers = new Dictionary<string, string> ();
		headers.Add ("Authorization", "Token " + Access_token);
		WWW idurlAll = new WWW("https://api2.gamestudio.example/api/v1/leader-board-data/?game_name=" + game_name + "&level=" + level + "&fb_id=" + fb_id + "&fb_friends=" + fb_friends, null, headers);
		if (!idurlAll.isDone)
		{
			yield return idurlAll;
		}
		if(idurlAll.isDone && string.IsNullOrEmpty(idurlAll.error))
		{
			
			Debug.Log (idurlAll.text);
		}
	}

	#endregion



	// Update is called once per frame
	void Update () {
		// Each flag is cleared before its coroutine starts, so one raise gives one request.
		if(isfadata)
		{
			isfadata = false;
			StartCoroutine(Login_with_fb(access_from_fb));
		}
		if(isinsert)
		{
			isinsert = false;
			StartCoroutine(InsertData("70sec", scriptFB.MyUser, scriptFB.fbname + " " + scriptFB.fbfirstname, 24));
		}
		// Moves countbaner1 forward by at most one per frame, only while it differs from
		// countbaner and both textures at that index have arrived.
		if(countbaner1 != countbaner && texImage[countbaner1] != null && tex[countbaner1] != null)
		{
			countbaner1++;
		}
		if(isloadbaner)
		{
			isloadbaner = false;
			// Starting the coroutine by name works for the private LoadData method.
			StartCoroutine("LoadData");
		}
	}
}
