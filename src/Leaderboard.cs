using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Leaderboard : MonoBehaviour
{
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
    public int[] mypos = new int[3];
    public int myscore;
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
    private int countworld;
    private int countlocal;
    private int countfriends;
    private bool isfindworld;
    private bool isfindlocal;
    private bool isfindfriends;
    public Button btnWorld;
    public Button btnLocal;
    public Button btnfriends;
    public Color clActive;
    public Color clDisActive;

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

    public void PressClose()
    {
        base.gameObject.SetActive(false);
    }

    private void Generate()
    {
        for (int i = 0; i < countworld; i++)
        {
            RectTransform rectTransform = UnityEngine.Object.Instantiate<RectTransform>(elementworld);
            rectTransform.SetParent(panelworld);
            rectTransform.localScale = new Vector3(1f, 1f, 1f);
            rectTransform.gameObject.SetActive(true);
            int num = 0;
            foreach (RectTransform rectTransform2 in rectTransform.GetComponentsInChildren<RectTransform>())
            {
                if (world_id[i] == scriptFB.MyUser)
                {
                    isfindworld = true;
                    if (num == 0)
                    {
                        rectTransform2.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                    }
                }
                if (num == 1)
                {
                    rectTransform2.GetComponent<Text>().text = world_num[i].ToString();
                }
                if (num == 2)
                {
                    rectTransform2.GetComponent<Text>().text = world_name[i].ToString();
                }
                if (num == 3)
                {
                    rectTransform2.GetComponent<Text>().text = world_score[i].ToString();
                }
                num++;
            }
        }
        if (!isfindworld && scriptFB.MyUser != string.Empty && myscore != 0)
        {
            RectTransform rectTransform3 = UnityEngine.Object.Instantiate<RectTransform>(elementworld);
            rectTransform3.SetParent(panelworld);
            rectTransform3.localScale = new Vector3(1f, 1f, 1f);
            rectTransform3.gameObject.SetActive(true);
            int num2 = 0;
            foreach (RectTransform rectTransform4 in rectTransform3.GetComponentsInChildren<RectTransform>())
            {
                if (num2 == 0)
                {
                    rectTransform4.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                }
                if (num2 == 1)
                {
                    rectTransform4.GetComponent<Text>().text = mypos[0].ToString();
                }
                if (num2 == 2)
                {
                    rectTransform4.GetComponent<Text>().text = Menu.Name;
                }
                if (num2 == 3)
                {
                    rectTransform4.GetComponent<Text>().text = myscore.ToString();
                }
                num2++;
            }
        }
        for (int i = 0; i < countlocal; i++)
        {
            RectTransform rectTransform5 = UnityEngine.Object.Instantiate<RectTransform>(elementlocal);
            rectTransform5.SetParent(panellocal);
            rectTransform5.localScale = new Vector3(1f, 1f, 1f);
            rectTransform5.gameObject.SetActive(true);
            int num3 = 0;
            foreach (RectTransform rectTransform6 in rectTransform5.GetComponentsInChildren<RectTransform>())
            {
                if (local_id[i] == scriptFB.MyUser)
                {
                    isfindlocal = true;
                    if (num3 == 0)
                    {
                        rectTransform6.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                    }
                }
                if (num3 == 1)
                {
                    rectTransform6.GetComponent<Text>().text = local_num[i].ToString();
                }
                if (num3 == 2)
                {
                    rectTransform6.GetComponent<Text>().text = local_name[i].ToString();
                }
                if (num3 == 3)
                {
                    rectTransform6.GetComponent<Text>().text = local_score[i].ToString();
                }
                num3++;
            }
        }
        if (!isfindlocal && scriptFB.MyUser != string.Empty && myscore != 0)
        {
            RectTransform rectTransform7 = UnityEngine.Object.Instantiate<RectTransform>(elementlocal);
            rectTransform7.SetParent(panellocal);
            rectTransform7.localScale = new Vector3(1f, 1f, 1f);
            rectTransform7.gameObject.SetActive(true);
            int num4 = 0;
            foreach (RectTransform rectTransform8 in rectTransform7.GetComponentsInChildren<RectTransform>())
            {
                if (num4 == 0)
                {
                    rectTransform8.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                }
                if (num4 == 1)
                {
                    rectTransform8.GetComponent<Text>().text = mypos[1].ToString();
                }
                if (num4 == 2)
                {
                    rectTransform8.GetComponent<Text>().text = Menu.Name;
                }
                if (num4 == 3)
                {
                    rectTransform8.GetComponent<Text>().text = myscore.ToString();
                }
                num4++;
            }
        }
        for (int i = 0; i < countfriends; i++)
        {
            RectTransform rectTransform9 = UnityEngine.Object.Instantiate<RectTransform>(elementfriends);
            rectTransform9.SetParent(panelfriends);
            rectTransform9.localScale = new Vector3(1f, 1f, 1f);
            rectTransform9.gameObject.SetActive(true);
            int num5 = 0;
            foreach (RectTransform rectTransform10 in rectTransform9.GetComponentsInChildren<RectTransform>())
            {
                if (friends_id[i] == scriptFB.MyUser)
                {
                    isfindfriends = true;
                    if (num5 == 0)
                    {
                        rectTransform10.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                    }
                }
                if (num5 == 1)
                {
                    rectTransform10.GetComponent<Text>().text = friends_num[i].ToString();
                }
                if (num5 == 2)
                {
                    rectTransform10.GetComponent<Text>().text = friends_name[i].ToString();
                }
                if (num5 == 3)
                {
                    rectTransform10.GetComponent<Text>().text = friends_score[i].ToString();
                }
                num5++;
            }
        }
        if (!isfindfriends && scriptFB.MyUser != string.Empty && countfriends != 0 && myscore != 0)
        {
            RectTransform rectTransform11 = UnityEngine.Object.Instantiate<RectTransform>(elementfriends);
            rectTransform11.SetParent(panelfriends);
            rectTransform11.localScale = new Vector3(1f, 1f, 1f);
            rectTransform11.gameObject.SetActive(true);
            int num6 = 0;
            foreach (RectTransform rectTransform12 in rectTransform11.GetComponentsInChildren<RectTransform>())
            {
                if (num6 == 0)
                {
                    rectTransform12.GetComponent<Image>().color = new Color(0.67058825f, 0.8666667f, 0.050980393f, 1f);
                }
                if (num6 == 1)
                {
                    rectTransform12.GetComponent<Text>().text = mypos[2].ToString();
                }
                if (num6 == 2)
                {
                    rectTransform12.GetComponent<Text>().text = Menu.Name;
                }
                if (num6 == 3)
                {
                    rectTransform12.GetComponent<Text>().text = myscore.ToString();
                }
                num6++;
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
        string url = "https://api3.example/api/v1/leader-board-data/?game_name=football&fb_friends=" + friendIdstr + string.Empty;
        WWW idurlAll = new WWW(url, null, headers);
        if (!idurlAll.isDone)
        {
            yield return idurlAll;
        }
        if (idurlAll.isDone && string.IsNullOrEmpty(idurlAll.error))
        {
            UnityEngine.Debug.Log(idurlAll.text);
            SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(idurlAll.text);
            mypos[0] = n["my_pos_world"].AsInt;
            mypos[1] = n["my_pos_local"].AsInt;
            mypos[2] = n["my_pos_friends"].AsInt;
            myscore = n["score"].AsInt;
            countworld = Mathf.Min(n["world"].Count, world_num.Length, world_name.Length, world_score.Length, world_id.Length);
            {
                int i = 0;
                while (i < countworld)
                {
                    world_num[i] = i + 1;
                    world_name[i] = n["world"][i]["name"];
                    world_score[i] = n["world"][i]["score"].AsInt;
                    world_id[i] = n["world"][i]["fb_id"];
                    i++;
                }
            }
            countlocal = Mathf.Min(n["local"].Count, local_num.Length, local_name.Length, local_score.Length, local_id.Length);
            {
                int i = 0;
                while (i < countlocal)
                {
                    local_num[i] = i + 1;
                    local_name[i] = n["local"][i]["name"];
                    local_score[i] = n["local"][i]["score"].AsInt;
                    local_id[i] = n["local"][i]["fb_id"];
                    i++;
                }
            }
            countfriends = Mathf.Min(n["friends"].Count, friends_num.Length, friends_name.Length, friends_score.Length, friends_id.Length);
            {
                int i = 0;
                while (i < countfriends)
                {
                    friends_num[i] = i + 1;
                    friends_name[i] = n["friends"][i]["name"];
                    friends_score[i] = n["friends"][i]["score"].AsInt;
                    friends_id[i] = n["friends"][i]["fb_id"];
                    i++;
                }
            }
            Generate();
        }
    }
}
