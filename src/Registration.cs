/*
 * Drives the registration screen: the player enters a name, or it is filled from scriptFB, and
 * picks a country by sliding a panel in steps of 90 units. PressRegistr stores the name and the
 * country index, both encrypted, in PlayerPrefs and loads the Tutorial scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Security.Cryptography;
public class Registration : MonoBehaviour
{
    public RectTransform panel;
    public Vector3 finishpos = new Vector3(-45, 0, 2);
    public Text txtname;
    public InputField ip;
    bool isenterfb = false;
    /// <summary>
    /// Read once when the component is created.
    /// </summary>
    int count = CountryController.countryArraystatic.Length;
    /// <summary>
    /// Static; -1 means no country has been chosen yet.
    /// </summary>
    public static int poscount = -1;
    string Name = string.Empty;
    CountryController countryobj = new CountryController();
    server sr = new server();
    void Start()
    {
    }
    void Update()
    {
        // Eases toward the target each frame; at 60 fps the factor is about 0.25, so the panel
        // covers a quarter of the remaining distance per frame.
        panel.anchoredPosition = Vector3.Lerp(panel.anchoredPosition, finishpos, Time.deltaTime * 15);
        if (scriptFB.fbname != string.Empty || scriptFB.fbfirstname != string.Empty)
        {
            // isenterfb fills the name only once, so later edits by the player are not
            // overwritten.
            if (!isenterfb)
            {
                isenterfb = true;
                Name = scriptFB.fbfirstname + " " + scriptFB.fbname;
                ip.textComponent.text = Name;
                ip.text = Name;
                Debug.Log(Name);
            }
        }
    }
    public void PressRight()
    {
        // With count 5, the first press moves poscount from -1 to 0 and finishpos.x from -45 to
        // -135; presses stop having any effect at index 4.
        if (poscount != (count - 1))
        {
            finishpos = new Vector3(finishpos.x - 90, panel.anchoredPosition.y, 2);
            poscount++;
        }
    }
    public void PressLeft()
    {
        if (poscount > 0)
        {
            finishpos = new Vector3(finishpos.x + 90, panel.anchoredPosition.y, 2);
            poscount--;
        }
    }
    public void EndEnter()
    {
        Name = txtname.text;
    }
    
    public void PressRegistr()
    {
        // Both a name and a country are required; otherwise the press does nothing.
        if (Name != string.Empty && poscount != -1)
        {
            MyAnalytics.MainAnalytics("country_" + countryobj.countryArray[poscount] + "_selected", string.Empty);   
				             
            // Key and value are encrypted with the same arguments, and the country is stored as
            // its index text, such as "2".
            string namepayload = Shifr.Encrypt ("name", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            string Payload = Shifr.Encrypt (Name, "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            PlayerPrefs.SetString(namepayload, Payload);

            string namepayload1 = Shifr.Encrypt ("country", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            string Payload1 = Shifr.Encrypt (poscount.ToString (), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            PlayerPrefs.SetString(namepayload1, Payload1);
			
            PlayerPrefs.Save();
            // Static flags that are set before the scene changes.
            CountryController.isdatareg = true;
            server.adduser = true;
            SceneManager.LoadScene("Tutorial");
        }
    }
}
