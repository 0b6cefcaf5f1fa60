/*
 * Builds a three-tab leaderboard (world, local, friends) from one authenticated web request. Start
 * launches LoadLeaderboardLoad, which waits for the response and parses it with SimpleJSON. It
 * fills each tab's parallel num/name/score/id arrays and the player's own positions and score,
 * then calls Generate. Generate clones one template row per entry into each tab's panel and
 * highlights the row whose id equals scriptFB.MyUser. When the player is not among the listed
 * entries, it appends an extra highlighted row for them. The Press methods only switch which tab
 * content is visible and recolour the tab buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Leaderboard : MonoBehaviour
{
    /// <summary>
    /// Appended as-is to the query string as fb_friends, so it must be set before Start sends the
    /// request for the friends list to reflect it.
    /// </summary>
    public static string friendIdstr = string.Empty;
    public static string fbfriendlist = string.Empty;
    public RectTransform elementworld;
    public RectTransform panelworld;
    public RectTransform elementlocal;
    public RectTransform panellocal;
    public RectTransform elementfriends;
    public RectTransform panelfriends;
    public GameObject contentWorld;
    public GameObject contentLocal;
    public GameObject contentFriends;
    /// <summary>
    /// Player's own rank per tab as reported by the server: index 0 world, 1 local, 2 friends. It
    /// is shown only in the extra row Generate adds when the player is not in a tab's list.
    /// </summary>
    public int[] mypos = new int[3];
    public int myscore;
    /// <summary>
    /// Parallel arrays per tab: entry i of num, name, score and id describe the same row. Their
    /// length of 51 caps how many entries are read, because LoadLeaderboardLoad takes the minimum
    /// of the JSON count and these lengths.
    /// </summary>
    public int[] world_num = new int[51];
    public string[] world_name = new string[51];
    public int[] world_score = new int[51];
    public string[] world_id = new string[51];
    public int[] local_num = new int[51];
    public string[] local_name = new string[51];
    public int[] local_score = new int[51];
    public string[] local_id = new string[51];
    public int[] friends_num = new int[51];
    public string[] friends_name = new string[51];
    public int[] friends_score = new int[51];
    public string[] friends_id = new string[51];
    /// <summary>
    /// Number of valid entries in each tab's arrays, set by LoadLeaderboardLoad; Generate reads
    /// only indices below these.
    /// </summary>
    private int countworld;
    private int countlocal;
    private int countfriends;
    /// <summary>
    /// Set by Generate when a listed row's id matches scriptFB.MyUser; a true value suppresses the
    /// extra player row for that tab.
    /// </summary>
    private bool isfindworld;
    private bool isfindlocal;
    private bool isfindfriends;
    public Button btnWorld;
    public Button btnLocal;
    public Button btnfriends;
    public Color clActive;
    public Color clDisActive;

    /// <summary>
    /// Starts the request without waiting for it and shows the world tab by default; rows only
    /// appear once the coroutine finishes.
    /// </summary>
    private void Start()
    {
        StartCoroutine(LoadLeaderboardLoad());
        contentWorld.SetActive(true);
        contentLocal.SetActive(false);
        contentFriends.SetActive(false);
        btnWorld.GetComponent<Image>().color = clActive;
        btnLocal.GetComponent<Image>().color = clDisActive;
        btnfriends.GetComponent<Image>().color = clDisActive;
    }

    private void OnEnable()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Button handler: shows one tab's content, hides the other two and gives only its own button
    /// clActive; PressLocal and PressFriends follow the same pattern.
    /// </summary>
    public void PressWolrd()
    {
        contentWorld.SetActive(true);
        contentLocal.SetActive(false);
        contentFriends.SetActive(false);
        btnWorld.GetComponent<Image>().color = clActive;
        btnLocal.GetComponent<Image>().color = clDisActive;
        btnfriends.GetComponent<Image>().color = clDisActive;
    }

    public void PressLocal()
    {
        contentWorld.SetActive(false);
        contentLocal.SetActive(true);
        contentFriends.SetActive(false);
        btnWorld.GetComponent<Image>().color = clDisActive;
        btnLocal.GetComponent<Image>().color = clActive;
        btnfriends.GetComponent<Image>().color = clDisActive;
    }

    public void PressFriends()
    {
        contentWorld.SetActive(false);
        contentLocal.SetActive(false);
        contentFriends.SetActive(true);
        btnWorld.GetComponent<Image>().color = clDisActive;
        btnLocal.GetComponent<Image>().color = clDisActive;
        btnfriends.GetComponent<Image>().color = clActive;
    }

    /// <summary>
    /// Only deactivates the object. Start does not run again when it is re-enabled and OnEnable is
    /// empty, so the data is not reloaded.
    /// </summary>
    public void PressClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called once per successful response. It appends rows to the panels without removing existing
    /// children, and all four fields of a row must be filled for index i before it runs.
    /// </summary>
    private void Generate()
    {
        for (int i = 0; i < countworld; i++)
        {
            // SetParent keeps the world position by default, so localScale is set back to 1
            // afterwards to undo any scale change from reparenting.
            RectTransform row = UnityEngine.Object.Instantiate<RectTransform>(elementworld);
            row.SetParent(panelworld);
            row.localScale = new Vector3(1f, 1f, 1f);
            // Activated before the child lookup, because GetComponentsInChildren skips inactive
            // objects by default.
            row.gameObject.SetActive(true);
            int index = 0;
            // GetComponentsInChildren returns the row's own RectTransform first, then its
            // descendants in hierarchy order. Index 0 is therefore the row's own Image, and 1–3
            // are the rank, name and score Text fields, so the template must keep that child
            // order.
            foreach (RectTransform child in row.GetComponentsInChildren<RectTransform>())
            {
                // The id check repeats for every child, but only index 0 is recoloured, with a
                // fixed highlight colour.
                if (world_id[i] == scriptFB.MyUser)
                {
                    isfindworld = true;
                    if (index == 0)
                    {
                        child.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                    }
                }
                if (index == 1)
                {
                    child.GetComponent<Text>().text = world_num[i].ToString();
                }
                if (index == 2)
                {
                    child.GetComponent<Text>().text = world_name[i].ToString();
                }
                if (index == 3)
                {
                    child.GetComponent<Text>().text = world_score[i].ToString();
                }
                index++;
            }
        }
        // Extra player row: added only when no listed world id matched, a user id is known and the
        // server reported a non-zero score. It shows the server's position, so mypos[0] = 137 puts
        // rank 137 below the listed entries.
        if (!isfindworld && scriptFB.MyUser != string.Empty && myscore != 0)
        {
            RectTransform row = UnityEngine.Object.Instantiate<RectTransform>(elementworld);
            row.SetParent(panelworld);
            row.localScale = new Vector3(1f, 1f, 1f);
            row.gameObject.SetActive(true);
            int index = 0;
            foreach (RectTransform child in row.GetComponentsInChildren<RectTransform>())
            {
                if (index == 0)
                {
                    child.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                }
                if (index == 1)
                {
                    child.GetComponent<Text>().text = mypos[0].ToString();
                }
                if (index == 2)
                {
                    // The displayed name comes from Menu.Name rather than from the response.
                    child.GetComponent<Text>().text = Menu.Name;
                }
                if (index == 3)
                {
                    child.GetComponent<Text>().text = myscore.ToString();
                }
                index++;
            }
        }
        // Local tab: same layout and matching as the world tab, using the local arrays and
        // mypos[1] for the extra row.
        for (int i = 0; i < countlocal; i++)
        {
            RectTransform row = UnityEngine.Object.Instantiate<RectTransform>(elementlocal);
            row.SetParent(panellocal);
            row.localScale = new Vector3(1f, 1f, 1f);
            row.gameObject.SetActive(true);
            int index = 0;
            foreach (RectTransform child in row.GetComponentsInChildren<RectTransform>())
            {
                if (local_id[i] == scriptFB.MyUser)
                {
                    isfindlocal = true;
                    if (index == 0)
                    {
                        child.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                    }
                }
                if (index == 1)
                {
                    child.GetComponent<Text>().text = local_num[i].ToString();
                }
                if (index == 2)
                {
                    child.GetComponent<Text>().text = local_name[i].ToString();
                }
                if (index == 3)
                {
                    child.GetComponent<Text>().text = local_score[i].ToString();
                }
                index++;
            }
        }
        if (!isfindlocal && scriptFB.MyUser != string.Empty && myscore != 0)
        {
            RectTransform row = UnityEngine.Object.Instantiate<RectTransform>(elementlocal);
            row.SetParent(panellocal);
            row.localScale = new Vector3(1f, 1f, 1f);
            row.gameObject.SetActive(true);
            int index = 0;
            foreach (RectTransform child in row.GetComponentsInChildren<RectTransform>())
            {
                if (index == 0)
                {
                    child.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                }
                if (index == 1)
                {
                    child.GetComponent<Text>().text = mypos[1].ToString();
                }
                if (index == 2)
                {
                    child.GetComponent<Text>().text = Menu.Name;
                }
                if (index == 3)
                {
                    child.GetComponent<Text>().text = myscore.ToString();
                }
                index++;
            }
        }
        // Friends tab: same layout and matching, using the friends arrays and mypos[2].
        for (int i = 0; i < countfriends; i++)
        {
            RectTransform row = UnityEngine.Object.Instantiate<RectTransform>(elementfriends);
            row.SetParent(panelfriends);
            row.localScale = new Vector3(1f, 1f, 1f);
            row.gameObject.SetActive(true);
            int index = 0;
            foreach (RectTransform child in row.GetComponentsInChildren<RectTransform>())
            {
                if (friends_id[i] == scriptFB.MyUser)
                {
                    isfindfriends = true;
                    if (index == 0)
                    {
                        child.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                    }
                }
                if (index == 1)
                {
                    child.GetComponent<Text>().text = friends_num[i].ToString();
                }
                if (index == 2)
                {
                    child.GetComponent<Text>().text = friends_name[i].ToString();
                }
                if (index == 3)
                {
                    child.GetComponent<Text>().text = friends_score[i].ToString();
                }
                index++;
            }
        }
        // Unlike the other tabs, this also requires at least one friends entry, so an empty
        // friends list shows no rows at all rather than only the player.
        if (!isfindfriends && scriptFB.MyUser != string.Empty && countfriends != 0 && myscore != 0)
        {
            RectTransform row = UnityEngine.Object.Instantiate<RectTransform>(elementfriends);
            row.SetParent(panelfriends);
            row.localScale = new Vector3(1f, 1f, 1f);
            row.gameObject.SetActive(true);
            int index = 0;
            foreach (RectTransform child in row.GetComponentsInChildren<RectTransform>())
            {
                if (index == 0)
                {
                    child.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                }
                if (index == 1)
                {
                    child.GetComponent<Text>().text = mypos[2].ToString();
                }
                if (index == 2)
                {
                    child.GetComponent<Text>().text = Menu.Name;
                }
                if (index == 3)
                {
                    child.GetComponent<Text>().text = myscore.ToString();
                }
                index++;
            }
        }
    }

    /// <summary>
    /// Sends a GET with a token Authorization header and waits for it. On success it fills every
    /// tab's arrays, then calls Generate; on any error it does nothing and the panels stay empty.
    /// </summary>
    public IEnumerator LoadLeaderboardLoad()
    {
        UnityEngine.Debug.Log("LoadLeaderboard");
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", "Token " + server.Access_token);
        headers.Add("Content-Type", "application/json; charset=utf-8");
        string url = "https://api3.example/api/v1/leader-board-data/?game_name=football&fb_friends=" + friendIdstr;
        // Passing null as post data makes WWW issue a GET with the given headers.
        WWW idurlAll = new WWW(url, null, headers);
        // Yielding the WWW object suspends the coroutine until the download finishes.
        if (!idurlAll.isDone)
        {
            yield return idurlAll;
        }
        if (idurlAll.isDone && string.IsNullOrEmpty(idurlAll.error))
        {
            UnityEngine.Debug.Log(idurlAll.text);
            SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(idurlAll.text);
            // AsInt yields 0 when a field is absent or not numeric, so a missing position or score
            // reads as 0; a score of 0 suppresses the extra player rows.
            mypos[0] = n["my_pos_world"].AsInt;
            mypos[1] = n["my_pos_local"].AsInt;
            mypos[2] = n["my_pos_friends"].AsInt;
            myscore = n["score"].AsInt;
            // Clamp to array capacity: 80 world entries give countworld = Min(80, 51, 51, 51, 51)
            // = 51, and the rest are dropped.
            countworld = Mathf.Min(n["world"].Count, world_num.Length, world_name.Length, world_score.Length, world_id.Length);
            for (int i = 0; i < countworld; i++)
            {
                // Rank comes from list order, not from a server field: entry 0 becomes rank 1.
                world_num[i] = i + 1;
                world_name[i] = n["world"][i]["name"];
                world_score[i] = n["world"][i]["score"].AsInt;
                // Generate compares fb_id with scriptFB.MyUser to find the player's own row.
                world_id[i] = n["world"][i]["fb_id"];
            }
            countlocal = Mathf.Min(n["local"].Count, local_num.Length, local_name.Length, local_score.Length, local_id.Length);
            for (int i = 0; i < countlocal; i++)
            {
                local_num[i] = i + 1;
                local_name[i] = n["local"][i]["name"];
                local_score[i] = n["local"][i]["score"].AsInt;
                local_id[i] = n["local"][i]["fb_id"];
            }
            countfriends = Mathf.Min(n["friends"].Count, friends_num.Length, friends_name.Length, friends_score.Length, friends_id.Length);
            for (int i = 0; i < countfriends; i++)
            {
                friends_num[i] = i + 1;
                friends_name[i] = n["friends"][i]["name"];
                friends_score[i] = n["friends"][i]["score"].AsInt;
                friends_id[i] = n["friends"][i]["fb_id"];
            }
            // Rows are built only after all three tabs' arrays are filled.
            Generate();
        }
    }
}
