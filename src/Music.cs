/*
 * Holds the music and sound flags as statics shared with other classes, loads them from the
 * PlayerPrefs strings ismusic and isvoice, and plays or stops this object's AudioSource. Other
 * classes flip the flags and call SaveMusic. Update treats isstartgame and isovergame as one-shot
 * requests.
 */
using UnityEngine;

public class Music : MonoBehaviour {

    public static bool ismusic = true;
    public static bool isvoice = true;

    AudioSource au;

    public static bool isstartgame;
    public static bool isovergame;

	// Use this for initialization
	void Start () {
        au = GetComponent<AudioSource>();

        // A missing key is created as "on" and the static keeps its true default; any stored value
        // other than "on" reads as off.
        if (PlayerPrefs.HasKey("isvoice") == false)
        {
            PlayerPrefs.SetString("isvoice", "on");
            PlayerPrefs.Save();
        }
        else
        {
            if (PlayerPrefs.GetString("isvoice") == "on")
            {
                isvoice = true;
            }
            else
            {
                isvoice = false;
            }
        }
        if (PlayerPrefs.HasKey("ismusic") == false)
        {
            PlayerPrefs.SetString("ismusic", "on");
            PlayerPrefs.Save();
        }
        else
        {
            if (PlayerPrefs.GetString("ismusic") == "on")
            {
                ismusic = true;
            }
            else
            {
                ismusic = false;
            }
        }

        if (ismusic)
        {
            au.Play();
        }
    }
    /// <summary>
    /// Writes each flag as "on" or "off" and saves right away.
    /// </summary>
    public static void SaveMusic()
    {
        if (ismusic)
        {
            PlayerPrefs.SetString("ismusic", "on");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("ismusic", "off");
            PlayerPrefs.Save();
        }
        if (isvoice)
        {
            PlayerPrefs.SetString("isvoice", "on");
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetString("isvoice", "off");
            PlayerPrefs.Save();
        }
    }
	// Update is called once per frame
	void Update () {
        // Stop is called every frame while music is off, so turning it off takes effect on the
        // next frame.
        if (ismusic == false)
        {
            au.Stop();
        }

        if (isstartgame)
        {
            isstartgame = false;
            au.Stop();
            
        }
        // The flag is cleared before use, so a request plays at most once, and only if music is
        // on.
        if (isovergame)
        {
            isovergame = false;
            if (ismusic)
            {
                au.Play();
            }
        }
        
    }
}
