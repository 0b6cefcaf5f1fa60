/*
 * Drives the main menu screen. On Start it reads the saved player name, star count and country
 * from PlayerPrefs, or shows the registration canvas when no name is saved, and it runs a
 * three-step ad rotation that is stored between visits. Update then polls static state held by
 * forAbout, server, scriptFB, Music and addcoins each frame. It fills in banners, the top-three
 * country rows, the sound icons and the coin count as soon as their data appears. PressStart
 * launches two coroutines, and the Main scene loads only when the delayed pressstart flag and
 * server.isfindpos are both true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ChartboostSDK;

public class Menu : MonoBehaviour {

    /// <summary>
    /// Start enables the first starcount entries of this array, one per earned star.
    /// </summary>
    public GameObject[] star = new GameObject[3];

    public GameObject canvasRegistration;
    public GameObject canvasStart;
    public static bool isregist;
    public Text txtName;
    public Text txtCoin;
    /// <summary>
    /// Read from PlayerPrefs in Start only when a name is saved; otherwise it keeps its previous
    /// static value.
    /// </summary>
    public static int starcount;

    public GameObject panelShop;

    public static int numcountry;
    public Text[] txtCountrytext = new Text[3];
    public Image[] imgCountryflag = new Image[3];

    public Image imgMusic;
    public Image imgVoice;
    public Sprite spMusic;
    public Sprite spVoice;
    public Sprite spMusicoff;
    public Sprite spVoiceoff;

    public GameObject btnFB;

    public GameObject Loading;
    public Text txtLoading;

    //for leaderboards
    public static string Name = "";
    public GameObject panelLeaderboard;
    public GameObject panelLeaderboardCountry;

    //for fullscreen
    public RawImage baner;
    public Image custombaner;
    public GameObject btnClose;
    /// <summary>
    /// Position in the ad rotation, mirrored in the plain PlayerPrefs key countenter so the cycle
    /// continues across menu visits.
    /// </summary>
    int countenter;
    /// <summary>
    /// Set at the first rotation step and cleared by Update once forAbout.full_tex is ready and
    /// shown.
    /// </summary>
    bool isbaner;
    /// <summary>
    /// Each of these three flags marks one country row as filled, so Update writes that row only
    /// once.
    /// </summary>
    bool isloadleader;
    bool isloadleader1;
    bool isloadleader2;
    /// <summary>
    /// Set by TimerWaitFayk after its random delay; Update consumes it together with
    /// server.isfindpos.
    /// </summary>
    bool pressstart;
    /// <summary>
    /// Stays false until a custom banner sprite is actually built, so Update keeps retrying each
    /// frame.
    /// </summary>
    bool iscustombaner;
    /// <summary>
    /// Index of the shown custom banner, reused by PressBanerCustom so the opened link matches the
    /// image.
    /// </summary>
    int randcustom;

	// Use this for initialization
	void Start () {
        addcoins.GetBalance();
        // PlayerPrefs keys are built by passing a plain label through Shifr.Encrypt, and stored
        // values are read back with Shifr.Decrypt, both with the same fixed arguments used across
        // these files.
        string namename = Shifr.Encrypt("name", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(namename))
        {
            Name = Shifr.Decrypt(PlayerPrefs.GetString(namename), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            txtName.text = Name;

            string st = Shifr.Encrypt("star", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            if (PlayerPrefs.HasKey(st))
            {
                starcount = System.Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(st), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
            }
            else {
                starcount = 0;
            }

            string countryn = Shifr.Encrypt("country", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            if (PlayerPrefs.HasKey(countryn))
            {
                numcountry = System.Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(countryn), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
            }
            // Both flags are set only for a returning player with a saved name.
            CountryController.isdata = true;
            server.find = true;
        }
        else {
            // With no saved name, the start canvas is swapped for the registration canvas.
            canvasStart.SetActive(false);
            canvasRegistration.SetActive(true);
        }

        for (int i = 0; i < starcount; i++)
        {
            star[i].SetActive(true);
        }

        // The rotation runs only when no ads key is stored and Main.islose is true. Example: a
        // stored countenter of 2 becomes 3, shows forAbout.interstitial and saves 0; the next
        // visit turns 0 into 1 and flags the full-screen banner; the visit after that reaches 2
        // and tries a Chartboost interstitial.
        string pl = Shifr.Encrypt("ads", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(pl) == false && Main.islose == true)
        {
            countenter = 0;
            if (PlayerPrefs.HasKey("countenter"))
            {
                countenter = PlayerPrefs.GetInt("countenter");
            }
            countenter++;
            if (countenter == 1)
            {
                isbaner = true;
                forAbout.isbaner = true;
            }
            if (countenter == 2)
            {
                // If no interstitial is cached this step shows nothing, but the counter still
                // advances and is saved.
                if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    Chartboost.showInterstitial(CBLocation.Default);
                }
            }
            if (countenter == 3)
            {
                countenter = 0;
                forAbout.interstitial.Show();
            }
            PlayerPrefs.SetInt("countenter", countenter);
        }

        string plads = Shifr.Encrypt("ads", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        // When the ads key is absent, forAbout.bannerView is hidden.
        if (PlayerPrefs.HasKey(plads) == false)
        {
            forAbout.bannerView.Hide();
        }
    }
	
	// Update is called once per frame
	void Update () {
        //baner
        if (isbaner)
        {
            // The texture may arrive after Start, so it is polled here and shown once; clearing
            // isbaner stops further checks.
            if (forAbout.full_tex != null)
            {
                baner.texture = forAbout.full_tex;
                baner.gameObject.SetActive(true);
                btnClose.gameObject.SetActive(true);
                isbaner = false;
            }
        }
        //custombaner
        string ds = Shifr.Encrypt("ads", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(ds) == false && iscustombaner == false)
        {
            if (forAbout.countcustom != 0)
            {
                Debug.Log(forAbout.countcustom);
                // Random.Range with int arguments excludes the upper bound, so with countcustom 4
                // the index is 0 to 3. A null texture at the pick leaves iscustombaner false, and
                // a new index is drawn next frame.
                randcustom = Random.Range(0, forAbout.countcustom);
                Debug.Log(randcustom);
                if (forAbout.custom_tex[randcustom] != null)
                {
                    // Pivot (0,0) is the bottom-left corner of the sprite, with 0.10 pixels per
                    // unit.
                    custombaner.sprite = Sprite.Create(forAbout.custom_tex[randcustom], new Rect(0, 0, forAbout.custom_tex[randcustom].width, forAbout.custom_tex[randcustom].height), new Vector2(0, 0), 0.10f);
                    custombaner.gameObject.SetActive(true);
                    iscustombaner = true;
                }
            }
        }

        // Both conditions are needed: pressstart comes from TimerWaitFayk and isfindpos from
        // server. The flag is cleared first so the scene load is requested once.
        if (pressstart && server.isfindpos)
        {
            pressstart = false;
            Loading.SetActive(false);
            SceneManager.LoadScene("Main");
        }

        // Rows fill independently as each server.CountryName entry becomes non-null and non-empty;
        // the row's flag then stops it being rewritten.
        if (isloadleader == false)
        {
            if (server.CountryName[0] != string.Empty && server.CountryName[0] != null)
            {
                txtCountrytext[0].text = "1.  " + server.CountryName[0] + ":  " + server.CountryScore[0];
                imgCountryflag[0].gameObject.SetActive(true);
                imgCountryflag[0].sprite = server.CoutryFlag[0];
                isloadleader = true;
            }
        }
        if (isloadleader1 == false)
        {
            if (server.CountryName[1] != string.Empty && server.CountryName[1] != null)
            {
                txtCountrytext[1].text = "2.  " + server.CountryName[1] + ":  " + server.CountryScore[1];
                imgCountryflag[1].gameObject.SetActive(true);
                imgCountryflag[1].sprite = server.CoutryFlag[1];
                isloadleader1 = true;
            }
        }
        if (isloadleader2 == false)
        {
            if (server.CountryName[2] != string.Empty && server.CountryName[2] != null)
            {
                txtCountrytext[2].text = "3.  " + server.CountryName[2] + ":  " + server.CountryScore[2];
                imgCountryflag[2].gameObject.SetActive(true);
                imgCountryflag[2].sprite = server.CoutryFlag[2];
                isloadleader2 = true;
            }
        }

        // The Facebook button is hidden once scriptFB.MyUser is non-empty and is never re-shown
        // here.
        if (scriptFB.MyUser != string.Empty)
        {
            btnFB.SetActive(false);
        }

        // The icons are recomputed every frame, so they follow Music flags changed from anywhere.
        if (Music.ismusic)
        {
            imgMusic.sprite = spMusic;
        }
        else {
            imgMusic.sprite = spMusicoff;
        }
        if (Music.isvoice)
        {
            imgVoice.sprite = spVoice;
        }
        else {
            imgVoice.sprite = spVoiceoff;
        }
        // isregist is a one-shot static flag. Clearing it first makes the name reload run on a
        // single frame, and if no name is saved yet the registration canvas stays up.
        if (isregist)
        {
            isregist = false;
            string namename = Shifr.Encrypt("name", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            if (PlayerPrefs.HasKey(namename))
            {
                Name = Shifr.Decrypt(PlayerPrefs.GetString(namename), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
                txtName.text = Name;
            }
            else
            {
                canvasStart.SetActive(false);
                canvasRegistration.SetActive(true);
            }
        }
        // Refreshed each frame from the static addcoins.coins balance that Start requests.
        txtCoin.text = addcoins.coins.ToString();
    }
    /// <summary>
    /// Shows the loading panel and starts both timers; the scene change itself happens in Update.
    /// </summary>
    public void PressStart()
    {
        Loading.SetActive(true);
        StartCoroutine(TimerWait());
        StartCoroutine(TimerWaitFayk());
    }
    public void PressShop()
    {
        Shop.isLocker = true;
        panelShop.SetActive(true);
    }
    public void PressShopCoins()
    {
        Shop.isJar = true;
        panelShop.SetActive(true);
    }
    public void PressMusic()
    {
        // Turning music on sets Music.isovergame so that Music.Update restarts playback; both
        // flags are then saved.
        Music.ismusic = !Music.ismusic;
        if (Music.ismusic)
        {
            Music.isovergame = true;
        }
        Music.SaveMusic();
    }
    public void PressSound()
    {
        Music.isvoice = !Music.isvoice;
        Music.SaveMusic();
    }
    public void PressSAB()
    {
        SceneManager.LoadScene("About");
    }
    /// <summary>
    /// After ten seconds it sets server.find and replaces the loading text with a connection
    /// warning. It neither loads the scene nor hides the loading panel.
    /// </summary>
    IEnumerator TimerWait()
    {
        yield return new WaitForSeconds(10f);
        server.find = true;
        txtLoading.text = "Check your Internet connection";
    }
    IEnumerator TimerWaitFayk()
    {
        // The int range gives 0 to 9, so the delay is 0 s for 0–1 (20%), 1.5 s for 2–4 (30%), 2 s
        // for 5–6 (20%) and 2.5 s for 7–9 (30%).
        int rand = Random.Range(0, 10);
        float timer = 0;
        if (rand < 2)
        {
            timer = 0f;
        }
        if (rand >= 2 && rand < 5)
        {
            timer = 1.5f;
        }
        if (rand >= 5 && rand < 7)
        {
            timer = 2f;
        }
        if (rand >= 7)
        {
            timer = 2.5f;
        }
        yield return new WaitForSeconds(timer);
        pressstart = true;
    }
    public void PressLeaderBoardPersonal()
    {
        panelLeaderboard.SetActive(true);
    }
    public void PressLeaderBoardCountry()
    {
        panelLeaderboardCountry.SetActive(true);
    }
    /// <summary>
    /// Hides the full-screen banner and its close button without opening anything.
    /// </summary>
    public void CloseBaner()
    {
        baner.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(false);
    }
    public void PressBaner()
    {
        // Logs through MyAnalytics, opens the full-screen link, then hides the banner.
        MyAnalytics.MainAnalytics("Press_baner " + forAbout.linkfullscreen, "");
        Application.OpenURL(forAbout.linkfullscreen);
        baner.gameObject.SetActive(false);
        btnClose.gameObject.SetActive(false);
    }
    public void PressBanerCustom()
    {
        MyAnalytics.MainAnalytics("Press_baner_custom " + forAbout.linkcustom[randcustom], "");
        Application.OpenURL(forAbout.linkcustom[randcustom]);
    }
}
