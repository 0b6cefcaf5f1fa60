/*
 * Builds the local player's figure from saved cosmetic choices and lets the user drag it sideways,
 * snapping it to fixed slots on release. Start reads the boots, hair, skin and form indices from
 * PlayerPrefs through Shifr and colors the images from the Skins tables. While Main.dontmove is
 * false, Update starts a drag when a click hits an object with this name and follows the pointer's
 * x. On release it plays a sound and snaps anchoredPosition.x.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour {

    Animator anim;

    /// <summary>
    /// True between a press on this object and the next release; while it is true, x follows the
    /// pointer.
    /// </summary>
    public bool ismove;

    public AudioClip soundup;
    public AudioClip sounddown;

    public Image imgHair;
    public Image imgHead;
    public Image imgHand;
    public Image imgHand1;
    public Image imgPants;
    public Image imgFoot;
    public Image imgFoot1;
    public Image imgBoots;
    public Image imgBoots1;
    public Image imgBody;
    public Image imgBody1;
    public Image imgNumber;

    public Sprite horvat;
    public Sprite belg;

    public Sprite horvat1;
    public Sprite belg1;

    /// <summary>
    /// The two flags alternate, so the up and down sounds each play once per press and release
    /// cycle.
    /// </summary>
    bool isplayerup = false;
    bool isplayerdown = false;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();

        // Missing keys fall back to index 0 for boots, hair and skin.
        string boot = Shifr.Encrypt("boots", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(boot))
        {
            int boots1 = System.Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(boot), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
            imgBoots.color = Skins.clBootsStatic[boots1];
            imgBoots1.color = Skins.clBootsStatic[boots1];
        }
        else {
            imgBoots.color = Skins.clBootsStatic[0];
            imgBoots1.color = Skins.clBootsStatic[0];
        }

        string h = Shifr.Encrypt("hair", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(h))
        {
            int hairs = System.Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(h), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
            imgHair.color = Skins.clHairStatic[hairs];
        }
        else
        {
            imgHair.color = Skins.clHairStatic[0];
        }

        string s = Shifr.Encrypt("skin", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(s))
        {
            int skins = System.Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(s), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
            imgFoot.color = Skins.clSkinsStatic[skins];
            imgFoot1.color = Skins.clSkinsStatic[skins];
            imgHead.color = Skins.clSkinsStatic[skins];
            imgHand.color = Skins.clSkinsStatic[skins];
            imgHand1.color = Skins.clSkinsStatic[skins];
        }
        else {
            imgFoot.color = Skins.clSkinsStatic[0];
            imgFoot1.color = Skins.clSkinsStatic[0];
            imgHead.color = Skins.clSkinsStatic[0];
            imgHand.color = Skins.clSkinsStatic[0];
            imgHand1.color = Skins.clSkinsStatic[0];
        }

        // With no saved form, the body, pants and number images keep the colors and sprites they
        // already have.
        string f = Shifr.Encrypt("form", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
        if (PlayerPrefs.HasKey(f))
        {
            int forma = System.Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(f), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
            // Forms 3 and 4 show the belg or horvat sprites with a white tint, and other forms
            // tint the body from clBodyStatic. Every branch colors the pants and the number image.
            if (forma == 3)
            {
                imgPants.color = Skins.clPantsStatic[forma];
                imgBody.color = new Color(255f, 255f, 255f, 1f);
                imgBody.sprite = belg;
                imgBody1.color = new Color(255f, 255f, 255f, 1f);
                imgBody1.sprite = belg1;
                imgNumber.color = Skins.clNumberStatic[forma];
            }
            else if (forma == 4)
            {
                imgPants.color = Skins.clPantsStatic[forma];
                imgBody.color = new Color(255f, 255f, 255f, 1f);
                imgBody.sprite = horvat;
                imgBody1.color = new Color(255f, 255f, 255f, 1f);
                imgBody1.sprite = horvat1;
                imgNumber.color = Skins.clNumberStatic[forma];
            }
            else
            {
                imgBody.color = Skins.clBodyStatic[forma];
                imgBody1.color = Skins.clBodyStatic[forma];
                imgPants.color = Skins.clPantsStatic[forma];
                imgNumber.color = Skins.clNumberStatic[forma];
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Main.dontmove blocks pressing, dragging and release handling alike.
        if (Main.dontmove == false)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Dragging starts only if the ray under the pointer hits an object with this
                // object's name. The hit transform is null when nothing is hit, and then no drag starts.
                var downHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (downHit.transform != null && downHit.transform.name == gameObject.transform.name)
                {
                    if (isplayerup == false)
                    {
                        if (Music.isvoice)
                        {
                            GetComponent<AudioSource>().PlayOneShot(soundup);
                        }
                        isplayerup = true;
                        isplayerdown = false;
                    }
                    // The animator's ishold parameter stays true until the release branch sets it
                    // false.
                    anim.SetBool("ishold", true);
                    ismove = true;
                }
            }
            // Raycast with zero direction only samples the point. The hit point supplies the new x
            // while dragging, and y and z stay fixed; a miss leaves x where it is.
            var rayHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (ismove && rayHit.transform != null)
            {
                transform.position = new Vector3(rayHit.point.x, transform.position.y, transform.position.z);
            }

            // This branch runs for every Player instance on any release, dragged or not, so each
            // one is snapped.
            if (Input.GetMouseButtonUp(0))
            {

                if (isplayerdown == false)
                {
                    if (Music.isvoice)
                    {
                        GetComponent<AudioSource>().PlayOneShot(sounddown);
                    }
                    isplayerdown = true;
                    isplayerup = false;
                }
                anim.SetBool("ishold", false);
                ismove = false;

                // The snapping checks are separate ifs, but each target falls outside every later
                // band, so at most one applies. Below -70 goes to -70.5, and each 20-wide band
                // from -70 up to 70 goes to its centre. For example, x = -37 lies in [-50, -30)
                // and becomes -40, and x = 12 lies in [10, 30) and becomes 20.
                if (gameObject.GetComponent<RectTransform>().anchoredPosition.x < -70)
                {
                    gameObject.GetComponent<RectTransform>().anchoredPosition
                       = new Vector2(-70.5f, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                }
                if (gameObject.GetComponent<RectTransform>().anchoredPosition.x >= -70)
                {
                    if (gameObject.GetComponent<RectTransform>().anchoredPosition.x < -50)
                    {
                        gameObject.GetComponent<RectTransform>().anchoredPosition
                        = new Vector2(-60, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                    }
                }
                if (gameObject.GetComponent<RectTransform>().anchoredPosition.x >= -50)
                {
                    if (gameObject.GetComponent<RectTransform>().anchoredPosition.x < -30)
                    {
                        gameObject.GetComponent<RectTransform>().anchoredPosition
                        = new Vector2(-40, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                    }
                }
                if (gameObject.GetComponent<RectTransform>().anchoredPosition.x >= -30)
                {
                    if (gameObject.GetComponent<RectTransform>().anchoredPosition.x < -10)
                    {
                        gameObject.GetComponent<RectTransform>().anchoredPosition
                        = new Vector2(-20, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                    }
                }
                if (gameObject.GetComponent<RectTransform>().anchoredPosition.x >= -10)
                {
                    if (gameObject.GetComponent<RectTransform>().anchoredPosition.x < 10)
                    {
                        gameObject.GetComponent<RectTransform>().anchoredPosition
                        = new Vector2(0, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                    }
                }
                if (gameObject.GetComponent<RectTransform>().anchoredPosition.x >= 10)
                {
                    if (gameObject.GetComponent<RectTransform>().anchoredPosition.x < 30)
                    {
                        gameObject.GetComponent<RectTransform>().anchoredPosition
                        = new Vector2(20, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                    }
                }
                if (gameObject.GetComponent<RectTransform>().anchoredPosition.x >= 30)
                {
                    if (gameObject.GetComponent<RectTransform>().anchoredPosition.x < 50)
                    {
                        gameObject.GetComponent<RectTransform>().anchoredPosition
                        = new Vector2(40, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                    }
                }
                if (gameObject.GetComponent<RectTransform>().anchoredPosition.x >= 50)
                {
                    if (gameObject.GetComponent<RectTransform>().anchoredPosition.x < 70)
                    {
                        gameObject.GetComponent<RectTransform>().anchoredPosition
                        = new Vector2(60, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                    }
                }
                if (gameObject.GetComponent<RectTransform>().anchoredPosition.x >= 70)
                {
                    gameObject.GetComponent<RectTransform>().anchoredPosition
                       = new Vector2(-70.5f, gameObject.GetComponent<RectTransform>().anchoredPosition.y);
                }
                // After snapping, localPosition z is reset to 0 while x and y are kept.
                gameObject.GetComponent<RectTransform>().localPosition
                   = new Vector3(gameObject.GetComponent<RectTransform>().localPosition.x, gameObject.GetComponent<RectTransform>().localPosition.y, 0);
            }
        }
    }
}
