/*
 * Shows a single country ranking. Start launches LoadLeaderboardLoad, which fetches the
 * leaderboard endpoint, reads the "country" array into parallel arrays and calls Generate to clone
 * one row per entry into the panel. Each entry's code is matched against server.countrycodestatic,
 * and the matching index selects the name and flag from CountryController's static arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardCountry : MonoBehaviour
{
    public RectTransform element;
    public RectTransform panel;
    /// <summary>
    /// Parallel arrays with capacity 25; entry i of each describes the same row, and the smallest
    /// length caps how many entries are read.
    /// </summary>
    public int[] country_num = new int[25];
    public string[] country_codename = new string[25];
    public int[] country_score = new int[25];
    public string[] country_name = new string[25];
    public Sprite[] country_flag = new Sprite[25];
    private int count;

    private void OnEnable()
    {
    }

    private void Start()
    {
        StartCoroutine(LoadLeaderboardLoad());
    }

    private void Update()
    {
    }

    public void PressClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Child index 0 is the row's own RectTransform and is left unchanged; indices 1–4 must be
    /// rank, flag Image, name and score in the template's hierarchy order.
    /// </summary>
    private void Generate()
    {
        for (int i = 0; i < count; i++)
        {
            RectTransform row = UnityEngine.Object.Instantiate<RectTransform>(element);
            row.SetParent(panel);
            row.localScale = new Vector3(1f, 1f, 1f);
            row.gameObject.SetActive(true);
            int index = 0;
            foreach (RectTransform child in row.GetComponentsInChildren<RectTransform>())
            {
                if (index == 1)
                {
                    child.GetComponent<Text>().text = country_num[i].ToString();
                }
                if (index == 2)
                {
                    child.GetComponent<Image>().sprite = country_flag[i];
                }
                if (index == 3)
                {
                    child.GetComponent<Text>().text = country_name[i];
                }
                if (index == 4)
                {
                    child.GetComponent<Text>().text = country_score[i].ToString();
                }
                index++;
            }
        }
    }

    public IEnumerator LoadLeaderboardLoad()
    {
        UnityEngine.Debug.Log("LoadLeaderboard");
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Authorization", "Token " + server.Access_token);
        headers.Add("Content-Type", "application/json; charset=utf-8");
        string url = "https://api3.example/api/v1/leader-board-data/?game_name=football";
        WWW idurlAll = new WWW(url, null, headers);
        if (!idurlAll.isDone)
        {
            yield return idurlAll;
        }

        if (idurlAll.isDone && string.IsNullOrEmpty(idurlAll.error))
        {
            UnityEngine.Debug.Log(idurlAll.text);
            SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(idurlAll.text);
            // For example, 30 countries in the response give count = Min(30, 25, 25, 25, 25, 25) =
            // 25.
            count = Mathf.Min(n["country"].Count, country_num.Length, country_codename.Length, country_score.Length, country_name.Length, country_flag.Length);

            for (var i = 0; i < count; i++)
            {
                country_num[i] = i + 1;
                country_codename[i] = n["country"][i]["country"];
                country_score[i] = n["country"][i]["score"].AsInt;
                // Linear search by code: j must index server.countrycodestatic,
                // CountryController.countryArraystatic and CountryController.spFlegstatic in the
                // same order. With no match, name and flag keep whatever the arrays already held.
                for (var j = 0; j < server.countrycodestatic.Length; j++)
                {
                    string code = country_codename[i].ToString();
                    // Double quotes are removed before the code is compared.
                    code = code.Replace("\"", string.Empty);
                    if (code == server.countrycodestatic[j])
                    {
                        country_name[i] = CountryController.countryArraystatic[j];
                        country_flag[i] = CountryController.spFlegstatic[j];
                        break;
                    }
                }
            }

            Generate();
        }
    }
}
