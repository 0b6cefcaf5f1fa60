using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// The game's client of its server. Other scripts ask for a job by setting its static flag, and
/// Update starts the job once the login has given a token: adduser registers the player, find
/// fetches an opponent's recorded lineup and look, addpos records this player's lineups and score,
/// and isupdatedata sends the player's look. The top three countries are read after the login.
/// </summary>
public class server : MonoBehaviour {

    const string api = "https://api3.example/api/v1/";

    public static string Access_token = string.Empty;
    // The Facebook token, set by scriptFB.
    public static string token = string.Empty;

    public static bool find;
    public static bool isfindpos;
    public static bool adduser;
    public static bool addpos;
    public static bool isupdatedata;

    // The opponent found by find.
    public static string oponentname = string.Empty;
    public static int star;
    public static int boots;
    public static int hair;
    public static int skin;
    public static int formob;
    public static bool[] isfan = new bool[12];
    // One string a round, one lane digit 0-6 a figure.
    public static string[] positionooponent = new string[5];

    // This player's lineups and score of the match just played.
    public static string[] position = new string[5];
    public static int score;

    public static string[] CountryName = new string[3];
    public static int[] CountryScore = new int[3];
    public static Sprite[] CoutryFlag = new Sprite[3];
    public static string[] countrycodestatic = { "FR", "RO", "AL", "CH", "EN", "RU", "WA", "SK", "DE", "UA", "PL", "NI", "ES", "CZ", "TR", "HR", "BE", "IT", "IE", "SE", "PT", "IS", "AT", "HU" };

    // The Facebook id last sent with the registration.
    static string fbid = string.Empty;
    bool islogin;
    bool iscountry;

    void Start () {
        // The top three are read anew in each scene; until they arrive, no row shows the last answer.
        CountryName = new string[3];
    }

    void Update () {
        if (Access_token == string.Empty)
        {
            if (!islogin)
            {
                islogin = true;
                StartCoroutine(Login());
            }
            return;
        }
        // A Facebook id that becomes known after the registration is sent again with it.
        if (scriptFB.MyUser != fbid && Saved("country") != string.Empty)
        {
            fbid = scriptFB.MyUser;
            adduser = true;
        }
        if (adduser)
        {
            adduser = false;
            StartCoroutine(AddUser());
        }
        if (find)
        {
            find = false;
            isfindpos = false;
            StartCoroutine(Find());
        }
        if (addpos)
        {
            addpos = false;
            StartCoroutine(AddPos());
        }
        if (isupdatedata)
        {
            isupdatedata = false;
            StartCoroutine(UpdateData());
        }
        if (!iscountry)
        {
            iscountry = true;
            StartCoroutine(LoadCountry());
        }
    }

    Dictionary<string, string> Headers()
    {
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", "Token " + Access_token);
        return headers;
    }

    static string Saved(string key)
    {
        string name = Shifr.Encrypt(key, "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(name))
        {
            return Shifr.Decrypt(PlayerPrefs.GetString(name), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        }
        return string.Empty;
    }

    static int Country(string code)
    {
        return System.Array.IndexOf(countrycodestatic, code);
    }

    /// <summary>
    /// The device's identifier names the player; a failed login is tried again five seconds later.
    /// </summary>
    IEnumerator Login()
    {
        WWWForm form = new WWWForm();
        form.AddField("device_id", SystemInfo.deviceUniqueIdentifier);
        WWW www = new WWW(api + "login/", form.data);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Access_token = JSON.Parse(www.text)["token"];
        }
        else
        {
            Debug.Log("server: login failed: " + www.error);
            yield return new WaitForSeconds(5);
            islogin = false;
        }
    }

    IEnumerator AddUser()
    {
        string country = Saved("country");
        WWWForm form = new WWWForm();
        form.AddField("name", Saved("name"));
        form.AddField("country", country == string.Empty ? string.Empty : countrycodestatic[System.Convert.ToInt32(country)]);
        form.AddField("fb_id", scriptFB.MyUser);
        WWW www = new WWW(api + "add-user/", form.data, Headers());
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Menu.isregist = true;
        }
    }

    IEnumerator Find()
    {
        WWW www = new WWW(api + "find/", null, Headers());
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("server: find failed: " + www.error);
            yield break;
        }
        JSONNode n = JSON.Parse(www.text);
        oponentname = n["name"];
        star = n["star"].AsInt;
        boots = n["boots"].AsInt;
        hair = n["hair"].AsInt;
        skin = n["skin"].AsInt;
        formob = n["form"].AsInt;
        for (int i = 0; i < 12; i++)
        {
            isfan[i] = false;
        }
        for (int i = 0; i < n["fans"].Count; i++)
        {
            isfan[n["fans"][i].AsInt] = true;
        }
        for (int i = 0; i < 5; i++)
        {
            positionooponent[i] = n["positions"][i];
        }
        int c = Country(n["country"]);
        CountryController.spflagopponent = c >= 0 ? CountryController.spFlegstatic[c] : null;
        isfindpos = true;
    }

    IEnumerator AddPos()
    {
        WWWForm form = new WWWForm();
        for (int i = 0; i < 5; i++)
        {
            form.AddField("position" + i, position[i]);
        }
        form.AddField("score", score.ToString());
        form.AddField("star", Menu.starcount.ToString());
        WWW www = new WWW(api + "add-position/", form.data, Headers());
        yield return www;
    }

    IEnumerator UpdateData()
    {
        string fans = string.Empty;
        for (int i = 0; i < 12; i++)
        {
            if (PlayerPrefs.HasKey(Shifr.Encrypt("fan" + i, "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256)))
            {
                fans += (fans == string.Empty ? "" : ",") + i;
            }
        }
        WWWForm form = new WWWForm();
        form.AddField("boots", Saved("boots"));
        form.AddField("hair", Saved("hair"));
        form.AddField("skin", Saved("skin"));
        form.AddField("form", Saved("form"));
        form.AddField("fans", fans);
        form.AddField("star", Menu.starcount.ToString());
        WWW www = new WWW(api + "update-data/", form.data, Headers());
        yield return www;
    }

    /// <summary>
    /// The best three countries of the country leaderboard, codes mapped to names and flags.
    /// </summary>
    IEnumerator LoadCountry()
    {
        WWW www = new WWW(api + "leader-board-data/?game_name=football", null, Headers());
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        JSONNode n = JSON.Parse(www.text)["country"];
        for (int i = 0; i < 3 && i < n.Count; i++)
        {
            int c = Country(n[i]["country"]);
            if (c >= 0)
            {
                CountryName[i] = CountryController.countryArraystatic[c];
                CountryScore[i] = n[i]["score"].AsInt;
                CoutryFlag[i] = CountryController.spFlegstatic[c];
            }
        }
    }
}
