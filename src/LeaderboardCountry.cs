using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardCountry : MonoBehaviour
{
    public RectTransform element;
    public RectTransform panel;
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
        base.gameObject.SetActive(false);
    }

    private void Generate()
    {
        for (int i = 0; i < count; i++)
        {
            RectTransform rectTransform = UnityEngine.Object.Instantiate<RectTransform>(element);
            rectTransform.SetParent(panel);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);
            rectTransform.gameObject.SetActive(true);
            int num = 0;
            foreach (RectTransform rectTransform2 in rectTransform.GetComponentsInChildren<RectTransform>())
            {
                if (num == 1)
                {
                    rectTransform2.GetComponent<Text>().text = country_num[i].ToString();
                }
                if (num == 2)
                {
                    rectTransform2.GetComponent<Image>().sprite = country_flag[i];
                }
                if (num == 3)
                {
                    rectTransform2.GetComponent<Text>().text = country_name[i];
                }
                if (num == 4)
                {
                    rectTransform2.GetComponent<Text>().text = country_score[i].ToString();
                }
                num++;
            }
        }
    }

    public IEnumerator LoadLeaderboardLoad()
    {
        UnityEngine.Debug.Log("LoadLeaderboard");
        Dictionary<string, string> headers = new Dictionary<string, string>();
        WWWForm form = new WWWForm();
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
            count = Mathf.Min(n["country"].Count, country_num.Length, country_codename.Length, country_score.Length, country_name.Length, country_flag.Length);

            for (var i = 0; i < count; i++)
            {
                country_num[i] = i + 1;
                country_codename[i] = n["country"][i]["country"];
                country_score[i] = n["country"][i]["score"].AsInt;
                for (var j = 0; j < 24; j++)
                {
                    string contryname = country_codename[i].ToString();
                    contryname = contryname.Replace("\"", string.Empty);
                    if (contryname == server.countrycodestatic[j])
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
