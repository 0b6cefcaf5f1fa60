/*
 * Drives the customization shop. On Start it restores owned and equipped boots, hair, skin,
 * uniform and fan items from PlayerPrefs. Button handlers then buy or equip items against
 * addcoins.coins and switch between four shop tabs and four locker sub-panels. Every item key and
 * stored value goes through Shifr.Encrypt with one fixed argument set, so an item's key is found
 * again only by encrypting the same name with the same arguments. Tab handlers only set static
 * flags, and Update reads them each frame to show the matching panel and button pair; the earn
 * handlers give one-time coin rewards.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Shop : MonoBehaviour {

	/// <summary>
	/// Each tab has a large button and a small button. Update shows the large one for the selected
	/// tab and the small ones for the others.
	/// </summary>
	public Button btnLocker;
	public Button btnLockersmall;
	public Button btnFan;
	public Button btnFansmall;
	public Button btnJar;
	public Button btnJarsmall;
	public Button btnEarn;
	public Button btnEarnsmall;
	/// <summary>
	/// Static tab-selection flags, so they keep their values while the app runs and other scripts
	/// can set them. The Press*small handlers and every failed purchase set exactly one of them to
	/// true.
	/// </summary>
	public static bool isLocker=false;
	public static bool isFan=false;
	public static bool isJar=false;
	public static bool isEarn=false;

	public GameObject LockerPanel;
	public GameObject FanPanel;
	public GameObject JarPanel;
	public GameObject EarnPanel;
	public GameObject panelHair;
	public GameObject panelSkin;
	public GameObject panelBoots;
	public GameObject panelForm;
	public GameObject btnFb;
	public GameObject btnRate;
	/// <summary>
	/// Tint given to an item's box once the item is owned.
	/// </summary>
	public Color active;
	public Color disactive;

	/// <summary>
	/// Each item group uses one shared index across its arrays. coinsX is the price badge hidden
	/// once the item is owned, boxX is the frame tinted with active, and isX is the in-memory
	/// ownership flag rebuilt in Start. Array lengths must cover the loop counts in Start and every
	/// index the buttons pass in.
	/// </summary>
	public GameObject[] coinsboots=new GameObject[11];
	public GameObject[] boxboots=new GameObject[11];
	bool[] isboots = new bool[11];

	public GameObject[] coinshair=new GameObject[11];
	public GameObject[] boxhair=new GameObject[11];
	bool[] ishair = new bool[11];

	public GameObject[] coinsskin=new GameObject[20];
	public GameObject[] boxskin=new GameObject[20];
	bool[] isskin = new bool[20];

	public GameObject[] coinsform=new GameObject[27];
	public GameObject[] boxform=new GameObject[27];
	bool[] isform = new bool[27];

	/// <summary>
	/// A fan also has a scene object whose Animator is turned on once it is owned, plus its own
	/// sound and its own inspector-set price.
	/// </summary>
	public GameObject[] coinsfan=new GameObject[12];
	public GameObject[] boxfan=new GameObject[12];
	public GameObject[] objfan=new GameObject[12];
	bool[] isfan = new bool[12];

	public AudioClip[] soundfan=new AudioClip[12];
	public int[] pricefan=new int[12];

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
	public Image imgNumber;
	/// <summary>
	/// horvat and belg replace the body sprite for uniforms 4 and 3. Every other uniform uses
	/// defaultform tinted from Skins.clBodyStatic.
	/// </summary>
	public Sprite horvat; 
	public Sprite belg; 
	public Sprite defaultform;
	public Sprite horvat1; 
	public Sprite belg1; 

	/// <summary>
	/// Earn entries are indexed by their handler: 1 is PressFB, 2 is PressRate, 3 is PressShare, 4
	/// is PressYouTube and 6 is PressTwitter. Entry 7 is hidden once the firstrequestfb key exists.
	/// </summary>
	public GameObject[] earnelement=new GameObject[10];

	// Use this for initialization
	void Start () 
	{
		// Opens on the hair sub-panel, the same state PressHair() sets.
		panelHair.SetActive (true);
		panelSkin.SetActive (false);
		panelBoots.SetActive (false);
		panelForm.SetActive (false);

		// Hides each earn entry whose reward was already claimed. Only "Rate" and "firstrequestfb"
		// are plain key names; the others are encrypted keys written by the Press handlers.
		if(PlayerPrefs.HasKey("Rate"))
		{
			earnelement[2].SetActive(false);
		}

		string onefb = Shifr.Encrypt ("onefb", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(PlayerPrefs.HasKey(onefb))
		{
			earnelement[1].SetActive(false);
		}

		string oneshare = Shifr.Encrypt ("oneshare", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(PlayerPrefs.HasKey(oneshare))
		{
			earnelement[3].SetActive(false);
		}

		string oneyoutube = Shifr.Encrypt ("oneyoutube", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(PlayerPrefs.HasKey(oneyoutube))
		{
			earnelement[4].SetActive(false);
		}

		string oneTwitter = Shifr.Encrypt ("oneTwitter", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(PlayerPrefs.HasKey(oneTwitter))
		{
			earnelement[6].SetActive(false);
		}

		if(PlayerPrefs.HasKey("firstrequestfb"))
		{
			earnelement[7].SetActive(false);
		}

		// Boots 0, hair 0, uniform 0 and skins 0 through 9 start owned without any stored key, and
		// their price badges are hidden here.
		isboots [0] = true;
		ishair [0] = true;

		for(int i=0;i<10;i++)
		{
			isskin [i] = true;
			coinsskin [i].SetActive (false);
			boxskin [i].GetComponent<Image> ().color = active;
		}

		isform [0] = true;
		coinsform [0].SetActive (false);
		boxform [0].GetComponent<Image> ().color =active;

		coinsboots [0].SetActive (false);
		boxboots [0].GetComponent<Image> ().color =active;

		coinshair [0].SetActive (false);
		boxhair [0].GetComponent<Image> ().color =active;

		// Restores the equipped boots. The value under the encrypted "boots" key is the encrypted
		// index; it is decrypted and parsed with Convert.ToInt32, which throws if the text is not
		// an integer. For example, after boots 5 are chosen the value decrypts to "5", and both
		// boot images take Skins.clBootsStatic[5].
		string boots = Shifr.Encrypt ("boots", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(PlayerPrefs.HasKey(boots))
		{
			int k=Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(boots), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256));
			imgBoots.color = Skins.clBootsStatic[k];
			imgBoots1.color = Skins.clBootsStatic[k];
		}
		// An item counts as owned when the key Encrypt("boots"+i) exists. The purchase handler
		// writes that key, so Encrypt must return the same output for the same input or this
		// lookup misses it.
		for(int i=0;i<11;i++)
		{
			string owned = Shifr.Encrypt ("boots"+i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			if(PlayerPrefs.HasKey(owned))
			{
				isboots[i]=true;
				coinsboots[i].SetActive(false);
				boxboots[i].GetComponent<Image> ().color = active;
			}
		}

		string hair = Shifr.Encrypt ("hair", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(PlayerPrefs.HasKey(hair))
		{
			int k=Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(hair), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256));
			imgHair.color = Skins.clHairStatic [k];
		}
		for(int i=0;i<11;i++)
		{
			string owned = Shifr.Encrypt ("hair"+i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			if(PlayerPrefs.HasKey(owned))
			{
				ishair[i]=true;
				coinshair[i].SetActive(false);
				boxhair[i].GetComponent<Image> ().color = active;
			}
		}

		// Uniforms 3 and 4 swap in their own body sprite with a fixed body color instead of the
		// clBodyStatic tint. This branch mirrors PressForm(int), and the two must change together.
		string form = Shifr.Encrypt ("form", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(PlayerPrefs.HasKey(form))
		{
			int k=Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(form), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256));
			if(k==3)
			{
				imgPants.color = Skins.clPantsStatic [k];
				imgBody.color = new Color (255,255,255);
				imgBody.sprite=belg;
				imgNumber.color=Skins.clNumberStatic[k];
			}
			else if(k==4)
			{
				imgPants.color = Skins.clPantsStatic [k];
				imgBody.color = new Color (255,255,255);
				imgBody.sprite=horvat;
				imgNumber.color=Skins.clNumberStatic[k];

			}
			else
			{
				imgBody.color = Skins.clBodyStatic [k];
				imgPants.color = Skins.clPantsStatic [k];
				imgBody.sprite=defaultform;
				imgNumber.color=Skins.clNumberStatic[k];

			}
		}
		for(int i=0;i<27;i++)
		{
			string owned = Shifr.Encrypt ("form"+i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			if(PlayerPrefs.HasKey(owned))
			{
				isform[i]=true;
				coinsform[i].SetActive(false);
				boxform[i].GetComponent<Image> ().color = active;
			}
		}

		string skin = Shifr.Encrypt ("skin", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(PlayerPrefs.HasKey(skin))
		{
			int k=Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(skin), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256));
			imgFoot.color = Skins.clSkinsStatic [k];
			imgFoot1.color = Skins.clSkinsStatic [k];
			imgHead.color = Skins.clSkinsStatic [k];
			imgHand.color = Skins.clSkinsStatic [k];
			imgHand1.color = Skins.clSkinsStatic [k];
		}
		// Skins 0 to 9 are already marked owned above, so this pass only adds skins bought later.
		for(int i=0;i<20;i++)
		{
			string owned = Shifr.Encrypt ("skin"+i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			if(PlayerPrefs.HasKey(owned))
			{
				isskin[i]=true;
				coinsskin[i].SetActive(false);
				boxskin[i].GetComponent<Image> ().color = active;
			}
		}

		// Fans have no free default and no equipped choice. Owning one also starts its Animator.
		for(int i=0;i<12;i++)
		{
			string owned = Shifr.Encrypt ("fan"+i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			if(PlayerPrefs.HasKey(owned))
			{
				isfan[i]=true;
				coinsfan[i].SetActive(false);
				boxfan[i].GetComponent<Image> ().color = active;
				objfan[i].GetComponent<Animator>().enabled=true;
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// btnFb is hidden once scriptFB.MyUser holds a non-empty value.
		if(scriptFB.MyUser != string.Empty)
		{
			btnFb.SetActive(false);
		}
		// Runs every frame. If no flag is set, nothing changes. If more than one is set, the later
		// block wins, so isEarn overrides the others.
		if(isLocker)
		{
			LockerPanel.SetActive(true);
			FanPanel.SetActive(false);
			JarPanel.SetActive(false);
			EarnPanel.SetActive(false);
			btnLocker.gameObject.SetActive(true);
			btnLockersmall.gameObject.SetActive(false);
			btnFan.gameObject.SetActive(false);
			btnFansmall.gameObject.SetActive(true);
			btnJar.gameObject.SetActive(false);
			btnJarsmall.gameObject.SetActive(true);
			btnEarn.gameObject.SetActive(false);
			btnEarnsmall.gameObject.SetActive(true);
		}
		if(isFan)
		{
			LockerPanel.SetActive(false);
			FanPanel.SetActive(true);
			JarPanel.SetActive(false);
			EarnPanel.SetActive(false);
			btnLocker.gameObject.SetActive(false);
			btnLockersmall.gameObject.SetActive(true);
			btnFan.gameObject.SetActive(true);
			btnFansmall.gameObject.SetActive(false);
			btnJar.gameObject.SetActive(false);
			btnJarsmall.gameObject.SetActive(true);
			btnEarn.gameObject.SetActive(false);
			btnEarnsmall.gameObject.SetActive(true);
		}
		if(isJar)
		{
			LockerPanel.SetActive(false);
			FanPanel.SetActive(false);
			JarPanel.SetActive(true);
			EarnPanel.SetActive(false);
			btnLocker.gameObject.SetActive(false);
			btnLockersmall.gameObject.SetActive(true);
			btnFan.gameObject.SetActive(false);
			btnFansmall.gameObject.SetActive(true);
			btnJar.gameObject.SetActive(true);
			btnJarsmall.gameObject.SetActive(false);
			btnEarn.gameObject.SetActive(false);
			btnEarnsmall.gameObject.SetActive(true);
		}
		if(isEarn)
		{
			LockerPanel.SetActive(false);
			FanPanel.SetActive(false);
			JarPanel.SetActive(false);
			EarnPanel.SetActive(true);
			btnLocker.gameObject.SetActive(false);
			btnLockersmall.gameObject.SetActive(true);
			btnFan.gameObject.SetActive(false);
			btnFansmall.gameObject.SetActive(true);
			btnJar.gameObject.SetActive(false);
			btnJarsmall.gameObject.SetActive(true);
			btnEarn.gameObject.SetActive(true);
			btnEarnsmall.gameObject.SetActive(false);
		}

	}


	/// <summary>
	/// Switches sub-panels inside the locker, leaving exactly one of the four active.
	/// </summary>
	public void PressHair()
	{
		panelHair.SetActive (true);
		panelSkin.SetActive (false);
		panelBoots.SetActive (false);
		panelForm.SetActive (false);
	}
	public void PressSkin()
	{
		panelHair.SetActive (false);
		panelSkin.SetActive (true);
		panelBoots.SetActive (false);
		panelForm.SetActive (false);
	}
	public void PressBoots()
	{
		panelHair.SetActive (false);
		panelSkin.SetActive (false);
		panelBoots.SetActive (true);
		panelForm.SetActive (false);
	}
	public void PressForm()
	{
		panelHair.SetActive (false);
		panelSkin.SetActive (false);
		panelBoots.SetActive (false);
		panelForm.SetActive (true);
	}

	/// <summary>
	/// Tab handlers only set the flags; the panels themselves change on the next Update.
	/// </summary>
	public void PressLockersmall()
	{
		isLocker = true;
		isFan = false;
		isJar = false;
		isEarn = false;
	}

	public void PressFansmall()
	{
		isLocker = false;
		isFan = true;
		isJar = false;
		isEarn = false;
	}

	public void PressJarsmall()
	{
		isLocker = false;
		isFan = false;
		isJar = true;
		isEarn = false;
	}

	public void PressEarnsmall()
	{
		isLocker = false;
		isFan = false;
		isJar = false;
		isEarn = true;
	}

	/// <summary>
	/// Only deactivates this object. Start does not run again when it is reactivated, so the tab
	/// flags and ownership arrays stay as they were.
	/// </summary>
	public void CloseShop()
	{
		this.gameObject.SetActive (false);
	}

	/// <summary>
	/// Each earn handler logs the press to analytics and pays the reward only while its key is
	/// missing. It opens the target page in both branches.
	/// </summary>
	public void PressRate()
	{
		MyAnalytics.MainAnalytics ("press_rate", string.Empty);
		if(!PlayerPrefs.HasKey("Rate"))
		{
			Application.OpenURL("http://game.example/get");
			PlayerPrefs.SetInt("Rate",1);
			earnelement[2].SetActive(false);
			addcoins.coin=100;
		}
		else 
		{
			Application.OpenURL("http://game.example/get");
		}
	}

	public void PressFB()
	{
		MyAnalytics.MainAnalytics ("press_fb", string.Empty);
		string a = Shifr.Encrypt ("onefb", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(!PlayerPrefs.HasKey(a))
		{
			Application.OpenURL("https://social.example/studio/");
			PlayerPrefs.SetString(a,"1");
			PlayerPrefs.Save();
			addcoins.coin=100;
			earnelement[1].SetActive(false);
		}
		else
		{
			Application.OpenURL("https://social.example/studio/");
		}
	}

	/// <summary>
	/// Here the reward and key are set before any sharing happens, and the share sheet opens on
	/// every press.
	/// </summary>
	public void PressShare()
	{
		MyAnalytics.MainAnalytics ("press_share", string.Empty);
		string a = Shifr.Encrypt ("oneshare", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(!PlayerPrefs.HasKey(a))
		{
			addcoins.coin=100;
			PlayerPrefs.SetString(a,"1");
			PlayerPrefs.Save();
			earnelement[3].SetActive(false);
		}

		// Copies the bundled image out of streamingAssets into persistentDataPath, because on
		// Android streamingAssets is read through WWW rather than File. The copy gives
		// java.io.File a real path. The empty loop blocks the frame until the load finishes.
		string p = System.IO.Path.Combine(Application.streamingAssetsPath, "share.jpg");
		WWW r = new WWW(p);
		while(!r.isDone){}
		string fileName = Application.persistentDataPath + "/share.jpg";
		System.IO.File.WriteAllBytes(fileName, r.bytes); 
		
		// Builds an Android ACTION_SEND intent through the AndroidJava bridge with a subject,
		// title and text. These calls need an Android player.
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "image/*");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "EURO-2016");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "EURO-2016");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Play EURO-2016!\nhttp://game.example/get\nhttp://studio.example");
		
		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
		AndroidJavaClass fileClass = new AndroidJavaClass("java.io.File");
		
		AndroidJavaObject fileObject = new AndroidJavaObject ("java.io.File",Application.persistentDataPath + "/share.jpg");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile",fileObject);
		// The image stream is attached only when the copied file exists; otherwise the share opens
		// with text alone.
		bool exists = fileObject.Call<bool>("exists");
		Debug.Log("File exist : " + exists);
		if(exists) 
		{
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
		}
		// The intent is started from Unity's current activity.
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("startActivity", intentObject);
	}

	public void PressYouTube()
	{
		MyAnalytics.MainAnalytics ("press_youtube", string.Empty);
		string a = Shifr.Encrypt ("oneyoutube", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(!PlayerPrefs.HasKey(a))
		{
			Application.OpenURL("https://video.example/channel/studio");
			PlayerPrefs.SetString(a,"1");
			PlayerPrefs.Save();
			earnelement[4].SetActive(false);
			addcoins.coin=100;
		}
		else
		{
			Application.OpenURL("https://video.example/channel/studio");
		}	
	}

	public void PressTwitter()
	{
		MyAnalytics.MainAnalytics ("press_Twitter", string.Empty);
		string a = Shifr.Encrypt ("oneTwitter", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
		if(!PlayerPrefs.HasKey(a))
		{
			Application.OpenURL("https://microblog.example/studio");
			PlayerPrefs.SetString(a,"1");
			PlayerPrefs.Save();
			earnelement[6].SetActive(false);
			addcoins.coin=100;
		}
		else
		{
			Application.OpenURL("https://microblog.example/studio");
		}	
	}

	/// <summary>
	/// Equips or buys boots, using the index passed by each button. An owned item is equipped and
	/// its index saved under the "boots" key. Otherwise a flat price of 100 is checked against
	/// addcoins.coins. For example, buying boots 3 with 250 coins leaves 150, sets
	/// server.isupdatedata, and writes both the ownership key and the equipped index before Save.
	/// </summary>
	public void PressBoots(int i)
	{
		if(isboots[i])
		{
			imgBoots.color = Skins.clBootsStatic[i];
			imgBoots1.color = Skins.clBootsStatic[i];
			
			string t = Shifr.Encrypt ("boots", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			string r = Shifr.Encrypt (i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			PlayerPrefs.SetString(t,r);
		}
		else
		{
			// When coins fall short, the shop switches to the Jar tab instead of buying.
			if(addcoins.coins>=100)
			{
				addcoins.coins-=100;
				addcoins.SetBalance();
				server.isupdatedata=true;
				
				imgBoots.color = Skins.clBootsStatic[i];
				imgBoots1.color = Skins.clBootsStatic[i];
				
				string a = Shifr.Encrypt ("boots"+i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				// The ownership marker stores its own key as its value; Start only checks that the
				// key is present.
				PlayerPrefs.SetString(a,a);
				string t = Shifr.Encrypt ("boots", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				string r = Shifr.Encrypt (i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				PlayerPrefs.SetString(t,r);
				isboots[i]=true;
				coinsboots[i].SetActive(false);
				boxboots[i].GetComponent<Image> ().color = active;
				PlayerPrefs.Save();
			}
			else
			{
                isLocker = false;
                isFan = false;
                isJar = true;
                isEarn = false;
			}
		}
	}

	/// <summary>
	/// Same flow as PressBoots(int), with a price of 150 for hair.
	/// </summary>
	public void PressHair(int i)
	{
		if(ishair[i])
		{
			imgHair.color = Skins.clHairStatic [i];
			string t = Shifr.Encrypt ("hair", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			string r = Shifr.Encrypt (i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			PlayerPrefs.SetString(t,r);
		}
		else
		{
			if(addcoins.coins>=150)
			{
				addcoins.coins-=150;
				addcoins.SetBalance();
				server.isupdatedata=true;
				
				imgHair.color = Skins.clHairStatic [i];
				
				string a = Shifr.Encrypt ("hair"+i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				PlayerPrefs.SetString(a,a);
				string t = Shifr.Encrypt ("hair", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				string r = Shifr.Encrypt (i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				PlayerPrefs.SetString(t,r);
				ishair[i]=true;
				coinshair[i].SetActive(false);
				boxhair[i].GetComponent<Image> ().color = active;
				PlayerPrefs.Save();
			}
			else
			{
                isLocker = false;
                isFan = false;
                isJar = true;
                isEarn = false;
			}
		}
	}

	/// <summary>
	/// A skin color is applied to both feet, the head and both hands together, in both the equip
	/// and buy branches.
	/// </summary>
	public void PressSkin(int i)
	{
		if(isskin[i])
		{
			imgFoot.color = Skins.clSkinsStatic [i];
			imgFoot1.color = Skins.clSkinsStatic [i];
			imgHead.color = Skins.clSkinsStatic [i];
			imgHand.color = Skins.clSkinsStatic [i];
			imgHand1.color = Skins.clSkinsStatic [i];
			string t = Shifr.Encrypt ("skin", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			string r = Shifr.Encrypt (i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			PlayerPrefs.SetString(t,r);
		}
		else
		{
			// Skin price by index: 19 costs 10000, 18 costs 5000, 17 costs 3000 and 11 to 16 cost
			// 1000. Index 10 or lower stays at 0, so the coin check always passes for those.
			int price=0;
			if(i>10)
			{
				if(i==19)
				    price=10000;
				else if(i==18)
					price=5000;
				else if(i==17)
					price=3000;
				else
					price=1000;
			}
			if(addcoins.coins>=price)
			{
				addcoins.coins-=price;
				addcoins.SetBalance();
				server.isupdatedata=true;
				
				imgFoot.color = Skins.clSkinsStatic [i];
				imgFoot1.color = Skins.clSkinsStatic [i];
				imgHead.color = Skins.clSkinsStatic [i];
				imgHand.color = Skins.clSkinsStatic [i];
				imgHand1.color = Skins.clSkinsStatic [i];
				
				string a = Shifr.Encrypt ("skin"+i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				PlayerPrefs.SetString(a,a);
				string t = Shifr.Encrypt ("skin", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				string r = Shifr.Encrypt (i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				PlayerPrefs.SetString(t,r);
				isskin[i]=true;
				coinsskin[i].SetActive(false);
				boxskin[i].GetComponent<Image> ().color = active;
				PlayerPrefs.Save();
			}
			else
			{
                isLocker = false;
                isFan = false;
                isJar = true;
                isEarn = false;
			}
		}
	}

	/// <summary>
	/// Same equip-or-buy flow for uniforms. The body-sprite choice from Start is repeated for both
	/// the owned and the bought case.
	/// </summary>
	public void PressForm(int i)
	{
		if(isform[i])
		{
			if(i==3)
			{
				imgPants.color = Skins.clPantsStatic [i];
				imgBody.color = new Color (255,255,255);
				imgBody.sprite=belg;
				imgNumber.color=Skins.clNumberStatic[i];
			}
			else if(i==4)
			{
				imgPants.color = Skins.clPantsStatic [i];
				imgBody.color = new Color (255,255,255);
				imgBody.sprite=horvat;
				imgNumber.color=Skins.clNumberStatic[i];
			}
			else
			{
				imgBody.color = Skins.clBodyStatic [i];
				imgPants.color = Skins.clPantsStatic [i];
				imgBody.sprite=defaultform;
				imgNumber.color=Skins.clNumberStatic[i];
			}
			string t = Shifr.Encrypt ("form", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			string r = Shifr.Encrypt (i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
			PlayerPrefs.SetString(t,r);
		}
		else
		{
			// Uniform price: 25 costs 5000, 26 costs 10000, and any other unowned uniform costs
			// 1000.
			int price=0;
			if(i==25)
			{
				price=5000;
			}
			else if(i==26)
			{
				price=10000;
			}
			else
			{
				price=1000;
			}

			if(addcoins.coins>=price)
			{
				addcoins.coins-=price;
				addcoins.SetBalance();
				server.isupdatedata=true;

				if(i==3)
				{
					imgPants.color = Skins.clPantsStatic [i];
					imgBody.color = new Color (255,255,255);
					imgBody.sprite=belg;
					imgNumber.color=Skins.clNumberStatic[i];
				}
				else if(i==4)
				{
					imgPants.color = Skins.clPantsStatic [i];
					imgBody.color = new Color (255,255,255);
					imgBody.sprite=horvat;
					imgNumber.color=Skins.clNumberStatic[i];
				}
				else
				{
					imgBody.color = Skins.clBodyStatic [i];
					imgPants.color = Skins.clPantsStatic [i];
					imgBody.sprite=defaultform;
					imgNumber.color=Skins.clNumberStatic[i];
				}
				string a = Shifr.Encrypt ("form"+i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				PlayerPrefs.SetString(a,a);
				string t = Shifr.Encrypt ("form", "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				string r = Shifr.Encrypt (i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				PlayerPrefs.SetString(t,r);
				isform[i]=true;
				coinsform[i].SetActive(false);
				boxform[i].GetComponent<Image> ().color = active;
				PlayerPrefs.Save();
			}
			else
			{
                isLocker = false;
                isFan = false;
                isJar = true;
                isEarn = false;
			}
		}
	}

	/// <summary>
	/// Fans are only bought, never equipped, so pressing an owned fan does nothing. The fan's sound
	/// plays whenever Music.isvoice is set, before the coin check, so it plays even if the purchase
	/// fails. The price comes from pricefan[i], and a successful purchase turns on the fan's
	/// Animator as Start does.
	/// </summary>
	public void PressFan(int i)
	{
		if(!isfan[i])
		{
			if(Music.isvoice)
			{
				GetComponent<AudioSource>().PlayOneShot(soundfan[i]);
			}
			if(addcoins.coins>=pricefan[i])
			{
				addcoins.coins-=pricefan[i];
				addcoins.SetBalance();
				server.isupdatedata=true;
				string a = Shifr.Encrypt ("fan"+i.ToString(), "sab", "lab",  "SHA1", 2, "16CHARSLONG12345" , 256);
				PlayerPrefs.SetString(a,a);
				isfan[i]=true;
				coinsfan[i].SetActive(false);
				boxfan[i].GetComponent<Image> ().color = active;
				objfan[i].GetComponent<Animator>().enabled=true;
				PlayerPrefs.Save();
			}
			else
			{
                isLocker = false;
                isFan = false;
                isJar = true;
                isEarn = false;
			}
		}
	}
}
