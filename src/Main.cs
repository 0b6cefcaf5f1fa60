/*
 * Runs one match of a five-round football passing duel between the local player and an opponent
 * whose formation comes from server data, then settles stars, coins and score. Start picks the
 * home side at random and launches the Clock countdown and StartMatch. Each round the player
 * places five pieces, PressStart hands over to StartMatchwithloading, and each attack runs through
 * the self-restarting Pass or PassOpponent coroutines while Update animates the ball and runners
 * from the shared finishpos and place flags. Pass feeds ResultPanel, which chains to
 * ResultPanelOpponentDisActive, and PassOpponent feeds ResultPanelOpponent, which chains to
 * ResultPanelDisActive; depending on ishome these start the other side's attack or call StartMatch
 * for the next round. Once matchnum passes 5, StartMatch writes the star count and running score
 * to PlayerPrefs under encrypted keys and animates the coin award, while a setup timeout or
 * regaining focus mid-match costs a star and returns to the Menu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;



/// <summary>
/// Per-match state lives in instance fields, while the public static fields (dontmove, playergoal1,
/// playergoal2, ishome, matchnum, islose) are visible to other scripts and are reset in Start,
/// since statics keep their values across scene loads.
/// </summary>
public class Main : MonoBehaviour
{


	public AudioClip soundgame, soundgoal, soundmiss, soundput, soundstart, soundover, soundcoins;

	/// <summary>
	/// Indices follow posnumber: the ball starts at index 0 and passes go to 1 through 4 in order.
	/// During the other side's attack, indices 0 and 1 block the shot and index 6 - posnumber can
	/// intercept each pass.
	/// </summary>
	public GameObject[] opponents=new GameObject[5];
	public GameObject[] players=new GameObject[5];
	public GameObject ball;
	/// <summary>
	/// finishpos is where the ball lerps in Update once no runner is moving; Pass and PassOpponent
	/// set it to each receiver (10 below for opponents), then to the shot's end point at y 113 or
	/// -93.
	/// </summary>
	public Vector3 finishpos, finishposplayer, finishposopponent;
	/// <summary>
	/// Outcome of the current attack, read by ResultPanel and ResultPanelOpponent to pick the score
	/// change, light colour and panel; both are cleared in the DisActive coroutines.
	/// </summary>
	public bool isgoal, isfail;


	public GameObject panelGoal, panelFail, panelTimeout, btnStart;
	/// <summary>
	/// True from StartMatchwithloading until the next round setup in StartMatch; Update only
	/// animates while it is set, and Clock only times out while it is clear.
	/// </summary>
	public static bool dontmove;
	/// <summary>
	/// Tallies of the home side (User1 slots, Light array) and the away side (User2 slots, Light1
	/// array), not of the local player; which one is the player's depends on ishome.
	/// </summary>
	public static int playergoal1, playergoal2;
	public Text txtUser1, txtUser2, txtResult;
	public Image flag1, flag2;
	/// <summary>
	/// Chosen at random in Start; true puts the local player in the User1 slots and makes them
	/// attack first in every round.
	/// </summary>
	public static bool ishome;
	/// <summary>
	/// Index of the next receiving row during an attack: 1 to 4 are passes and 5 is the shot; reset
	/// to 1 after each attack.
	/// </summary>
	public int posnumber=1;
	public GameObject clock;
	public Text txtClock;
	private bool isstartsound;
	public GameObject panelTablo;
	public Sprite sp;
	public GameObject[] star1=new GameObject[3];
	public GameObject[] star2=new GameObject[3];


	public GameObject canvasResult;
	public Text txtUser1Result, txtUser2Result, txtResultResult;
	public Image flag1Result, flag2Result;
	public Text txtcoinstotal, txtcoinsadd;
	public int coinstotal;
	public int coinsadd;
	public GameObject coinanim;

	private bool isplayeronplace, isopponentplace;
	private AudioSource au;

	/// <summary>
	/// Seconds left to place the pieces; Clock lowers it once per second and it is set back to 20
	/// at each round setup.
	/// </summary>
	public int timer=20;
	public GameObject[] star1Result=new GameObject[3];
	public GameObject[] star2Result=new GameObject[3];

	// share
	public Texture2D MyImage;
	//

	private int thisplayer, thisopponent;
	private Vector3 startposplayer, startposopponent;
	private server sr=new server();
	private bool isplayerplay, isopponentplay;
	private bool isend;

	// lights
	public Image[] Light=new Image[5];
	public Image[] Light1=new Image[5];
	public GameObject Lights, Lights1;
	/// <summary>
	/// Both start at -1 and are raised together by every StartMatch call, so during round n they
	/// equal n - 1 and index that round's Light and Light1 slot.
	/// </summary>
	private int lightcount=-1;
	private int lightcount1=-1;
	public Color clGoal;
	public Color clMiss;
	// end lights

	// fan
	public GameObject[] fan=new GameObject[12];
	public GameObject[] fanopponent=new GameObject[12];
	/// <summary>
	/// isfan comes from local PlayerPrefs keys and isfanopponent from server.isfan;
	/// StartMatchwithloading shows the matching fan objects.
	/// </summary>
	private bool[] isfan=new bool[12];
	private bool[] isfanopponent=new bool[12];
	/// <summary>
	/// Limits and cursors for StartFan and StartFanOpponent: the cursor (fancount1,
	/// fancountopponent1) is the next fan to animate, and the count is where the chain stops.
	/// </summary>
	private int fancount, fancountopponent;
	private int fancount1, fancountopponent1;
	// end fan


	public static int matchnum=0;

	private float t;

	public AnimationCurve curve=AnimationCurve.EaseInOut(0,0,7,5);

	public GameObject loading;

	/// <summary>
	/// Set when a finished match is not won (a draw counts as a loss); reset in Start.
	/// </summary>
	public static bool islose;

	public void PlayBot()
{
		// Places the opponents on random grid columns, x = -60 + 20 * i. Rows 0, 1 and 4 draw i
		// from 1 to 5 (x -40 to 40, never the ±60 post columns), rows 2 and 3 draw 0 to 6 (x -60
		// to 60); Random.Range with ints excludes its upper bound.
		int i;

		i=UnityEngine.Random.Range(1,6);
		opponents [0].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-60 + i * 20, opponents [0].GetComponent<RectTransform> ().anchoredPosition.y);
		i=UnityEngine.Random.Range(1,6);
		opponents [1].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-60 + i * 20, opponents [1].GetComponent<RectTransform> ().anchoredPosition.y);
		i=UnityEngine.Random.Range(0,7);
		opponents [2].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-60 + i * 20, opponents [2].GetComponent<RectTransform> ().anchoredPosition.y);
		i=UnityEngine.Random.Range(0,7);
		opponents [3].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-60 + i * 20, opponents [3].GetComponent<RectTransform> ().anchoredPosition.y);
		i=UnityEngine.Random.Range(1,6);
		opponents [4].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-60 + i * 20, opponents [4].GetComponent<RectTransform> ().anchoredPosition.y);
	}

	public void PlayOpponent()
	{
		// Reads this round's opponent formation as a digit string with one column digit per row:
		// digit j puts that row at x = -60 + 20 * j, and rows with no digit default to column 2 (x
		// -20). For "31", row 0 goes to x 0, row 1 to -40 and rows 2 to 4 to -20. Convert.ToInt32
		// throws on a non-digit character, and the string must hold at most five digits to fit the
		// opponents array.
		int digits=server.positionooponent [matchnum - 1].Length;
		for (int i = 0; i< digits; i++) {
			int j = System.Convert.ToInt32 (server.positionooponent [matchnum - 1].Substring (i, 1));
			opponents [i].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-60 + j * 20, opponents [i].GetComponent<RectTransform> ().anchoredPosition.y);
		}
		for (int i = digits; i < 5; i++) {
			int j=2;
			opponents [i].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-60 + j * 20, opponents [i].GetComponent<RectTransform> ().anchoredPosition.y);
		}
	}
		

	// Use this for initialization
	void Start () {

		// Static match state is reset here because statics keep their values from any earlier
		// match.
		islose=false;
		// === parameters fan ===

		for (int i = 0; i<12; i++) {
			// A fan slot counts as owned when PlayerPrefs holds the encrypted key for "fan" plus
			// its index; only the key's presence is checked, not its value.
			string shifrtextfanopen="fan"+i.ToString();

			string shifrtextfan=Shifr.Encrypt(shifrtextfanopen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);
			if (PlayerPrefs.HasKey (shifrtextfan)) {
				isfan [i] = true;
			}
			if (server.isfan [i]) {
				isfanopponent [i] = true;
			}
		}

		// === end ===



		au = GetComponent<AudioSource> ();
		Music.isstartgame = true;

		// Clears the five per-round formation strings that StartMatchwithloading later appends
		// column digits to.
		for (int i = 0; i < 5; i++) {
			server.position [i] = string.Empty;
		}

		coinstotal = addcoins.coins;
		matchnum = 1;
		txtcoinstotal.text = coinstotal.ToString ();

		for (int i = 0; i < 3; i++) {
			star1 [i].SetActive (false);
			star2 [i].SetActive (false);
		}




		playergoal1 = 0;
		playergoal2 = 0;

		sp = CountryController.spflag;

		MyAnalytics.MainAnalytics ("match_started", string.Empty);




		txtResult.text = "0:0";

		panelTablo.SetActive (false);
		clock.SetActive (true);
		timer=20;

		// Range(0, 2) yields 0 or 1, so home and away are equally likely.
		int i1 = UnityEngine.Random.Range (0, 2);
		if (i1 == 0) {
			ishome = true;
		}

		if (i1 == 1) {
			ishome = false;
		}

		// The User1 slots always show the home side, so the local name, flag and stars go to slot
		// 1 when home and to slot 2 otherwise; the star loops rely on counts of at most 3.
		if (ishome) {
			txtUser1.text = Menu.Name;
			flag1.sprite = CountryController.spflag;
			txtUser2.text = server.oponentname;
			flag2.sprite = CountryController.spflagopponent;

			for (int i = 0; i < server.star; i++) {
				star2 [i].SetActive (true);
			}

			for (int i = 0; i < Menu.starcount; i++) {
				star1 [i].SetActive (true);
			}
		} else {
			txtUser2.text = Menu.Name;
			flag2.sprite = CountryController.spflag;
			txtUser1.text = server.oponentname;
			flag1.sprite = CountryController.spflagopponent;
			for (int i = 0; i < server.star; i++) {
				star1 [i].SetActive (true);
			}

			for (int i = 0; i < Menu.starcount; i++) {
				star2 [i].SetActive (true);
			}
		}

		matchnum = 1;

		// Clock and StartMatch run side by side: StartMatch resets the board for round 1 while
		// Clock counts down the setup time.
		StartCoroutine (Clock ());

		StartCoroutine (StartMatch ());



		string shifrtextads=Shifr.Encrypt("ads","sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);

		// The banner is shown unless the encrypted ads key exists.
		if (!PlayerPrefs.HasKey (shifrtextads)) {
			forAbout.bannerView.Show ();
		}
	}
	IEnumerator Timer2()
	{
		// Counts the award into the total at one coin per 0.1 s, restarting itself while coinsadd
		// stays at or above 0 after the decrement. With coinsadd 2 and total 100 the ticks show
		// 2/100, 1/101 and 0/102; the third tick drops coinsadd to -1, which hides the counter and
		// the animation.
		yield return new WaitForSeconds (0.1f);
		coinanim.SetActive(true);
		txtcoinsadd.text=coinsadd.ToString();
		txtcoinstotal.text=coinstotal.ToString();

		coinstotal++;
		coinsadd--;
		if (Music.isvoice) {
			GetComponent<AudioSource> ().PlayOneShot (soundcoins);
		}
		if (coinsadd >= 0) {
			StartCoroutine (Timer2 ());
		}
		else{
			txtcoinsadd.gameObject.SetActive(false);
			coinanim.SetActive(false);
		}
	}


	IEnumerator Clock()
	{
		// Ticks once per second; the "0:00" custom format pads the integer, so 20 shows "0:20" and
		// 5 shows "0:05".
		yield return new WaitForSeconds (1);
		timer -= 1;
		txtClock.text = timer.ToString ("0:00");
		// Time only runs out during setup, while dontmove is clear; reaching 0 shows the timeout
		// panel and forfeits through ResultPanelTimeout.
		if (timer == 0 && !dontmove) {
				clock.SetActive (false);
				panelTimeout.SetActive (true);
				StartCoroutine (ResultPanelTimeout ());
		} else if (clock.activeInHierarchy) {
			StartCoroutine (Clock ());
		}
	}





	IEnumerator StartMatch()
	{

		// The light slots advance before anything else, so the first call from Start moves them
		// from -1 to 0.
		lightcount++;
		lightcount1++;

		// matchnum passes 5 only after ResultPanelDisActive has run five times, that is after both
		// attacks of all five rounds.
		if (matchnum > 5) {

			MyAnalytics.MainAnalytics ("match_ended", string.Empty);
			// Setting isend keeps OnApplicationFocus from treating a later focus change as a
			// forfeit.
			isend = true;
			if (Music.isvoice) {
				GetComponent<AudioSource> ().PlayOneShot (soundover);
			}
			canvasResult.SetActive (true);
			clock.SetActive (false);
			if (ishome) {
				// Only a strictly higher score wins; a draw falls to the else branch, sets islose
				// and costs a star.
				if (playergoal1 > playergoal2) {

				islose=false;
				// Stars stay within 0 to 3: a win adds one capped at 3, and a loss removes one
				// only if any are left.
				Menu.starcount++;
				if (Menu.starcount > 3) {
					Menu.starcount = 3;
				}

					//параметры star
					string shifrtextstarOpen="star";
					string shifrtextstar=Shifr.Encrypt(shifrtextstarOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);

					string shifrtextstarvalOpen=Menu.starcount.ToString();
					string shifrtextstarval=Shifr.Encrypt(shifrtextstarvalOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);

					// Both the star key and its value are stored encrypted, so any reader must
					// decrypt with the same parameters.
					PlayerPrefs.SetString (shifrtextstar, shifrtextstarval);
					//end
				
			} else {
				islose=true;
				if (Menu.starcount > 0) {
					Menu.starcount--;
				}

				if (Menu.starcount < 0) {
					Menu.starcount = 0;
				}
					//параметры star
					string shifrtextstarOpen="star";
					string shifrtextstar=Shifr.Encrypt(shifrtextstarOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);

						string shifrtextstarvalOpen=Menu.starcount.ToString();
					string shifrtextstarval=Shifr.Encrypt(shifrtextstarvalOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);



					PlayerPrefs.SetString (shifrtextstar, shifrtextstarval);
				//end
			}
				// The award is 10 coins per goal of the local player's side, won or lost: 3 goals
				// give 30.
				coinsadd = 10 * playergoal1;

				
			txtUser1Result.text = Menu.Name;
			flag1Result.sprite = CountryController.spflag;
			txtUser2Result.text = server.oponentname;
			flag2Result.sprite = CountryController.spflagopponent;
		} else {
			if (playergoal2 > playergoal1) {
				
				islose=false;
				Menu.starcount++;
				if (Menu.starcount > 3) {
					Menu.starcount = 3;
				}

				//параметры star
				string shifrtextstarOpen="star";
				string shifrtextstar=Shifr.Encrypt(shifrtextstarOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);

				string shifrtextstarvalOpen=Menu.starcount.ToString();
				string shifrtextstarval=Shifr.Encrypt(shifrtextstarvalOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);



				PlayerPrefs.SetString (shifrtextstar, shifrtextstarval);
				//end
			} else {
					islose=true;
					if (Menu.starcount > 0) {
						Menu.starcount--;
					}

					if (Menu.starcount < 0) {
						Menu.starcount = 0;
					}

					//параметры star
					string shifrtextstarOpen="star";
					string shifrtextstar=Shifr.Encrypt(shifrtextstarOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);

					string shifrtextstarvalOpen=Menu.starcount.ToString();
					string shifrtextstarval=Shifr.Encrypt(shifrtextstarvalOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);



					PlayerPrefs.SetString (shifrtextstar, shifrtextstarval);
					//end
				}
				coinsadd = 10 * playergoal2;





				txtUser2Result.text = Menu.Name;
				flag2Result.sprite = CountryController.spflag;
				txtUser1Result.text = server.oponentname;
				flag1Result.sprite = CountryController.spflagopponent;

				Music.isovergame = true;
			}
				// The running score is decrypted, parsed, raised by this match's coins and
				// encrypted again; a missing key starts from 0, while text that is not an integer
				// makes Convert.ToInt32 throw.
				int scoreScore=0;
				string shifrtextscoreOpen="score";
				string shifrtextscore=Shifr.Encrypt(shifrtextscoreOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);

				if (PlayerPrefs.HasKey (shifrtextscore)) {
					string shifrtextscorevalOpen = Shifr.Decrypt (PlayerPrefs.GetString (shifrtextscore), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
					scoreScore = System.Convert.ToInt32 (shifrtextscorevalOpen);
				}
				scoreScore += coinsadd;



				string shifrtextscoreval=Shifr.Encrypt(scoreScore.ToString(),"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);

				PlayerPrefs.SetString (shifrtextscore, shifrtextscoreval);
				//end
			server.score=coinsadd;
			server.addpos=true;

			txtcoinsadd.text = coinsadd.ToString ();
			// The addcoins balance is raised at once and passed to SetBalance; Timer2 only
			// animates the displayed numbers.
			addcoins.coins += coinsadd;
			addcoins.SetBalance ();

			txtResultResult.text = playergoal1 + ":" + playergoal2;

			// The result screen repeats the in-match layout: the home side's stars go in slot 1
			// and the away side's in slot 2.
			if (ishome) {
				for (int i = 0; i < server.star; i++) {
					star2Result [i].SetActive (true);
				}
				for (int i = 0; i < Menu.starcount; i++) {
					star1Result [i].SetActive (true);
				}
			} else {
				for (int i = 0; i < server.star; i++) {
					star1Result [i].SetActive (true);
				}
				for (int i = 0; i < Menu.starcount; i++) {
					star2Result [i].SetActive (true);
				}
			}


			// Clearing thisplayer and thisopponent to 0 turns off the runner return in Update,
			// whose checks need an index above 0.
			startposopponent = opponents [1].GetComponent<RectTransform> ().anchoredPosition;
			thisopponent = 0;


			startposplayer = players [1].GetComponent<RectTransform> ().anchoredPosition;
			thisplayer = 0;

			StartCoroutine (Timer2 ());
		}
		else {
			// New round: after a 1 s pause the pieces unlock, opponents and fans are hidden until
			// the next start, and every player is parked at x -70.5, the off-grid column
			// PressStart refuses to start with.
			yield return new WaitForSeconds (1);

			dontmove = false;
			for (int i = 0; i < 5; i++) {
				opponents [i].SetActive (false);
			}

			for (int i = 0; i < 12; i++) {
				fan [i].SetActive (false);
				fanopponent [i].SetActive (false);
			}


			for (int i = 0; i < 5; i++) {
				players [i].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-70.5f, players [i].GetComponent<RectTransform> ().anchoredPosition.y);
			}
			ball.SetActive (false);
			btnStart.SetActive(true);
		}
	}



	// Update is called once per frame
	void Update () {

		t += Time.deltaTime;
		// The ball and pieces only move while an attack runs. A runner moving sideways
		// (isplayeronplace or isopponentplace) goes first: it lerps to its finish x while the
		// ball's x follows it, then snaps when within 2 units and clears its flag. Only after that
		// does the ball lerp to finishpos while the runner eases back to its start position.
		if (dontmove) {
			if (!isplayeronplace && !isopponentplace) {
			// Lerp with Time.deltaTime * 5 closes a share of the remaining gap each frame (about
			// 8% at 60 fps), so the ball eases in and is never snapped.
			ball.GetComponent<RectTransform> ().anchoredPosition = Vector3.Lerp (ball.GetComponent<RectTransform> ().anchoredPosition, finishpos, Time.deltaTime * 5);
			if (thisplayer > 0) {
				if (isplayerplay) {
					players [thisplayer].GetComponent<RectTransform> ().anchoredPosition = Vector3.Lerp (players [thisplayer].GetComponent<RectTransform> ().anchoredPosition, startposplayer, Time.deltaTime * 15);

					// Snapping within 2 units ends the return, since a lerp alone would only
					// approach the start position.
					if (Math.Abs (players [thisplayer].GetComponent<RectTransform> ().anchoredPosition.x - startposplayer.x) < 2) {
						players [thisplayer].GetComponent<RectTransform> ().anchoredPosition = startposplayer;
					}
				}
			}

			if (thisopponent > 0) {
				if (isopponentplay) {
					opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition = Vector3.Lerp (opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition, startposopponent, Time.deltaTime * 15);
					if (Math.Abs (opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition.x - startposopponent.x) < 2) {
						opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition = startposopponent;
					}
				}
			}
		} else {
				if (isplayeronplace) {
					players [thisplayer].GetComponent<RectTransform> ().anchoredPosition = Vector3.Lerp (players [thisplayer].GetComponent<RectTransform> ().anchoredPosition, finishposplayer, Time.deltaTime * 5);
					ball.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (players [thisplayer].GetComponent<RectTransform> ().anchoredPosition.x, ball.GetComponent<RectTransform> ().anchoredPosition.y);
					if (Math.Abs (players [thisplayer].GetComponent<RectTransform> ().anchoredPosition.x - finishposplayer.x) < 2) {
						players [thisplayer].GetComponent<RectTransform> ().anchoredPosition = finishposplayer;
						isplayeronplace = false;
					}
				}
				if (isopponentplace) {
					opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition = Vector3.Lerp (opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition, finishposopponent, Time.deltaTime * 5);
					ball.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition.x, ball.GetComponent<RectTransform> ().anchoredPosition.y);

					if (Math.Abs (opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition.x - finishposopponent.x) < 2) {
						opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition = finishposopponent;
						isopponentplace = false;
					}
				}
			}
		}
	}



	IEnumerator Pass()
	{

		// Marks the player's side as attacking, which decides which runner Update brings back.
		isplayerplay = true;
		isopponentplay = false;

		yield return new WaitForSeconds (1);
		// Each call handles one step after a 1 s pause and then restarts itself: posnumber 1 is a
		// free pass from row 0 to row 1, 2 to 4 are contested passes, and 5 is the shot.
		if (posnumber != 5) {

			if (posnumber < 2) {

				if (Music.isvoice && !isstartsound) {
					isstartsound = true;
					GetComponent<AudioSource> ().PlayOneShot (soundstart);
				}
	
				players [posnumber].GetComponent<Animator> ().SetBool ("iskick", true);
				StartCoroutine (OffKick (posnumber));
				// The ball's target becomes the receiving row; Update moves the ball there because
				// no runner is active.
				finishpos = players [posnumber].GetComponent<RectTransform> ().anchoredPosition;

				posnumber += 1;

				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundput);
				}
				StartCoroutine (Pass ());
			} else {

				

				// In a contested pass, the previous row's piece runs sideways at its own y to the
				// receiver's x, carrying the ball; thisplayer marks it so Update can bring it back
				// afterward.
				startposplayer=new Vector2(players[posnumber-1].GetComponent<RectTransform>().anchoredPosition.x, players[posnumber-1].GetComponent<RectTransform>().anchoredPosition.y);
				finishposplayer=new Vector2(players[posnumber].GetComponent<RectTransform>().anchoredPosition.x, players[posnumber-1].GetComponent<RectTransform>().anchoredPosition.y);


				isplayeronplace=true;

				thisplayer=posnumber-1;



				// The pass to row posnumber is cut out when the receiver's x lies within ±2 of
				// opposing row 6 - posnumber: posnumber 2 checks opponents[4], 3 checks
				// opponents[3] and 4 checks opponents[2]. With the receiver at x 20 and
				// opponents[4] at 20, the ball stops 10 below that defender and the attack fails.
				if (players [posnumber].GetComponent<RectTransform> ().anchoredPosition.x >= opponents [6 - posnumber].GetComponent<RectTransform> ().anchoredPosition.x - 2) {
					if (players [posnumber].GetComponent<RectTransform> ().anchoredPosition.x <= opponents [6 - posnumber].GetComponent<RectTransform> ().anchoredPosition.x + 2) {
						finishpos = new Vector2 (opponents [6 - posnumber].GetComponent<RectTransform> ().anchoredPosition.x, opponents [6 - posnumber].GetComponent<RectTransform> ().anchoredPosition.y - 10);
						


						isfail = true;
						isgoal = false;

						if (Music.isvoice) {
							GetComponent<AudioSource> ().PlayOneShot (soundmiss);
						}
						StartCoroutine (ResultPanel ());

						for (int i = 0; i < 5; i++) {
							players [i].GetComponent<Animator> ().SetBool ("issad", true);
						}
					} else {

						players [posnumber].GetComponent<Animator> ().SetBool ("iskick", true);
						StartCoroutine (OffKick (posnumber));
						finishpos = players [posnumber].GetComponent<RectTransform> ().anchoredPosition;

						posnumber += 1;

						if (Music.isvoice) {
							GetComponent<AudioSource> ().PlayOneShot (soundput);
						}
						StartCoroutine (Pass ());
					}
				} else {
					players [posnumber].GetComponent<Animator> ().SetBool ("iskick", true);
					StartCoroutine (OffKick (posnumber));
					finishpos = players [posnumber].GetComponent<RectTransform> ().anchoredPosition;

					posnumber += 1;

					if (Music.isvoice) {
						GetComponent<AudioSource> ().PlayOneShot (soundput);
					}
					StartCoroutine (Pass ());
				}
			}
		} else {
			// The shot leaves from the last receiver's x, still held in finishpos, and is blocked
			// if opponents[1] or then opponents[0] stands within ±2 of it; yield break skips the
			// goal test.
			if (finishpos.x >= opponents [1].GetComponent<RectTransform> ().anchoredPosition.x - 2) {
				if (finishpos.x <= opponents [1].GetComponent<RectTransform> ().anchoredPosition.x + 2) {
					finishpos = new Vector2 (opponents [1].GetComponent<RectTransform> ().anchoredPosition.x, opponents [1].GetComponent<RectTransform> ().anchoredPosition.y - 10);

					isfail = true;
					isgoal = false;
					if (Music.isvoice) {
						GetComponent<AudioSource> ().PlayOneShot (soundmiss);
					}


					StartCoroutine (ResultPanel ());

					for (int i = 0; i < 5; i++) {
						players [i].GetComponent<Animator> ().SetBool ("issad", true);
					}
					yield break;
				}
			}
			if (finishpos.x >= opponents [0].GetComponent<RectTransform> ().anchoredPosition.x - 2) {
				if (finishpos.x <= opponents [0].GetComponent<RectTransform> ().anchoredPosition.x + 2) {
					finishpos = new Vector2 (opponents [0].GetComponent<RectTransform> ().anchoredPosition.x, opponents [0].GetComponent<RectTransform> ().anchoredPosition.y - 10);

					isfail = true;
					isgoal = false;

					if (Music.isvoice) {
						GetComponent<AudioSource> ().PlayOneShot (soundmiss);
					}

					StartCoroutine (ResultPanel ());

					for (int i = 0; i < 5; i++) {
						players [i].GetComponent<Animator> ().SetBool ("issad", true);
					}
					yield break;
				}
			}


			// An unblocked shot travels straight up to y 113 at the same x.
			finishpos = new Vector3 (finishpos.x, 113, finishpos.z);

			// Columns x -60 and 60 count as misses and every other column as a goal; for example,
			// an unblocked shot from x -40 scores.
			if (finishpos.x != -60 && finishpos.x != 60) {
				isgoal = true;
				isfail = false;
				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundgoal);
				}

				for (int i = 0; i < 5; i++) {
					players [i].GetComponent<Animator> ().SetBool ("isgoal", true);
				}
			} else {
				isgoal = false;
				isfail = true;

				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundmiss);
				}

				for (int i = 0; i < 5; i++) {
					players [i].GetComponent<Animator> ().SetBool ("issad", true);
				}
			}
			StartCoroutine (ResultPanel ());


		}
	}

	IEnumerator PassOpponent()
	{
		// Mirror of Pass for the opponent's attack: same row order and the same ±2 interception
		// test against players[6 - posnumber], but receiver targets sit 10 below the opponent
		// pieces.
		isplayerplay = false;
		isopponentplay = true;

		yield return new WaitForSeconds (1);
		if (posnumber != 5) {

			if (posnumber < 2) {

				if (Music.isvoice && !isstartsound) {
					isstartsound = true;
					GetComponent<AudioSource> ().PlayOneShot (soundstart);
				}

				finishpos = new Vector2 (opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.x, opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.y - 10);
				opponents [posnumber].GetComponent<Animator> ().SetBool ("iskick", true);
				StartCoroutine (OffKick (posnumber));
				posnumber += 1;

				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundput);
				}
				StartCoroutine (PassOpponent ());
			} else {

				startposopponent=new Vector2(opponents[posnumber-1].GetComponent<RectTransform>().anchoredPosition.x, opponents[posnumber-1].GetComponent<RectTransform>().anchoredPosition.y);
				finishposopponent=new Vector2(opponents[posnumber].GetComponent<RectTransform>().anchoredPosition.x, opponents[posnumber-1].GetComponent<RectTransform>().anchoredPosition.y);

				isopponentplace=true;

				thisopponent=posnumber-1;

				// Interceptions during the opponent's passes use the ±2 tolerance. The shot checks
				// below need exact float equality with the defender's x, which only holds because
				// SetPosition snaps everyone to the grid first.
				if (opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.x >= players [6 - posnumber].GetComponent<RectTransform> ().anchoredPosition.x - 2) {
					if (opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.x <= players [6 - posnumber].GetComponent<RectTransform> ().anchoredPosition.x + 2) {
						finishpos = new Vector2 (players [6 - posnumber].GetComponent<RectTransform> ().anchoredPosition.x, players [6 - posnumber].GetComponent<RectTransform> ().anchoredPosition.y - 10);
						isfail = true;
						isgoal = false;
						if (Music.isvoice) {
							GetComponent<AudioSource> ().PlayOneShot (soundmiss);
						}

						StartCoroutine (ResultPanelOpponent ());

						for (int i = 0; i < 5; i++) {
							opponents [i].GetComponent<Animator> ().SetBool ("issad", true);
						}
					} else {

						opponents [posnumber].GetComponent<Animator> ().SetBool ("iskick", true);
						StartCoroutine (OffKick (posnumber));
						finishpos = new Vector2 (opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.x, opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.y - 10);

						posnumber += 1;

						if (Music.isvoice) {
							GetComponent<AudioSource> ().PlayOneShot (soundput);
						}
						StartCoroutine (PassOpponent ());
					}
				} else {
					opponents [posnumber].GetComponent<Animator> ().SetBool ("iskick", true);
					StartCoroutine (OffKick (posnumber));
					finishpos = new Vector2 (opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.x, opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.y - 10);

					posnumber += 1;

					if (Music.isvoice) {
						GetComponent<AudioSource> ().PlayOneShot (soundput);
					}
					StartCoroutine (PassOpponent ());
				}

			}
		} else {
			// A blocked shot leaves the ball at the blocking player's own position, not 10 below
			// it as in the pass checks.
			if (finishpos.x == players [1].GetComponent<RectTransform> ().anchoredPosition.x) {
				finishpos = new Vector2 (players [1].GetComponent<RectTransform> ().anchoredPosition.x, players [1].GetComponent<RectTransform> ().anchoredPosition.y);

				isfail = true;
				isgoal = false;
				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundmiss);
				}

				StartCoroutine (ResultPanelOpponent ());

				for (int i = 0; i < 5; i++) {
					opponents [i].GetComponent<Animator> ().SetBool ("issad", true);
				}
				yield break;
			}
			if (finishpos.x == players [0].GetComponent<RectTransform> ().anchoredPosition.x) {
				finishpos = new Vector2 (players [0].GetComponent<RectTransform> ().anchoredPosition.x, players [0].GetComponent<RectTransform> ().anchoredPosition.y);

				isfail = true;
				isgoal = false;
				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundmiss);
				}

				StartCoroutine (ResultPanelOpponent ());

				for (int i = 0; i < 5; i++) {
					opponents [i].GetComponent<Animator> ().SetBool ("issad", true);
				}
				yield break;
			}

			// Unblocked opponent shots travel down to y -93, and the ±60 post columns again count
			// as misses.
			finishpos = new Vector3 (finishpos.x, -93, finishpos.z);
			if (finishpos.x != -60 && finishpos.x != 60) {
				isgoal = true;
				isfail = false;
				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundgoal);
				}

				for (int i = 0; i < 5; i++) {
					opponents [i].GetComponent<Animator> ().SetBool ("isgoal", true);
				}
			} else {
				isgoal = false;
				isfail = true;
				for (int i = 0; i < 5; i++) {
					opponents [i].GetComponent<Animator> ().SetBool ("issad", true);
				}
			}

			StartCoroutine (ResultPanelOpponent ());
		}
	}

	IEnumerator ResultPanelDisActive()
	{
		// Runs 2 s after the opponent's attack result: clears flags, panels, lights and animation
		// bools, resets posnumber, and advances matchnum, the only place the round counter moves.
		yield return new WaitForSeconds (2);


		finishpos = new Vector2 (0, 0);
		posnumber = 1;

		Lights.SetActive (false);
		Lights1.SetActive (false);
		panelGoal.SetActive (false);
		panelFail.SetActive (false);
		isgoal = false;
		isfail = false;
		for (int i = 0; i < 5; i++) {
			opponents [i].GetComponent<Animator> ().SetBool ("issad", false);
			players [i].GetComponent<Animator> ().SetBool ("issad", false);
			players [i].GetComponent<Animator> ().SetBool ("isgoal", false);
			opponents [i].GetComponent<Animator> ().SetBool ("isgoal", false);
		}

		matchnum++;



    

        // When home, the opponent attacked second, so the round is over and StartMatch sets up the
        // next one with a fresh 20 s clock; when away, the player now attacks with the formation
        // snapped by SetPosition.
        if (ishome) {
			//player
			clock.SetActive (true);
			panelTablo.SetActive (false);
			timer = 20;
			StartCoroutine (Clock ());

	        txtClock.text = timer.ToString ("0:00");
			StartCoroutine (StartMatch ());
        } else {

	        // finishpos starts at row 0 so the ball stays there until the first pass sets a new
	        // target.
	        finishpos = players [0].GetComponent<RectTransform> ().anchoredPosition;
	        ball.GetComponent<RectTransform> ().anchoredPosition = players [0].GetComponent<RectTransform> ().anchoredPosition;
	        if (Music.isvoice) {
		        au.Play ();
	        }
	        SetPosition ();
	        StartCoroutine (Pass ());
        }
	}

	IEnumerator ResultPanelOpponentDisActive()
	{
		// Runs 2 s after the player's attack result with the same reset, but leaves matchnum
		// alone.
		yield return new WaitForSeconds (2);


		finishpos = new Vector2 (0, 0);
		posnumber = 1;

		Lights.SetActive (false);
		Lights1.SetActive (false);
		panelGoal.SetActive (false);
		panelFail.SetActive (false);
		isgoal = false;
		isfail = false;
		for (int i = 0; i < 5; i++) {
			opponents [i].GetComponent<Animator> ().SetBool ("issad", false);
			players [i].GetComponent<Animator> ().SetBool ("issad", false);
			players [i].GetComponent<Animator> ().SetBool ("isgoal", false);
			opponents [i].GetComponent<Animator> ().SetBool ("isgoal", false);
		}

        // Home: the opponent now answers in the same round. Away: both attacks are done, so the
        // next round is set up.
        if (ishome) {

			finishpos =opponents [0].GetComponent<RectTransform> ().anchoredPosition;
			ball.GetComponent<RectTransform> ().anchoredPosition = opponents [0].GetComponent<RectTransform> ().anchoredPosition;
			if (Music.isvoice) {
				au.Play ();
			}
			SetPosition ();
			StartCoroutine (PassOpponent ());

        } else {
			//player
			clock.SetActive (true);
			panelTablo.SetActive (false);
			timer = 20;
			txtClock.text = timer.ToString ("0:00");
			StartCoroutine (Clock ());
			StartCoroutine (StartMatch ());			
        }
	}

	IEnumerator ResultPanel()
	{
		// One second after the player's attack ends, credits a goal to the home or away tally by
		// ishome and colours this round's light: Light for the home side, Light1 for the away
		// side.
		yield return new WaitForSeconds (1);

		//lights
		Lights.SetActive(true);
		Lights1.SetActive (true);

		if (isgoal) {
			if (ishome) {
				playergoal1++;
				Light[lightcount].color=clGoal;
			}
			else {
				playergoal2++;
				Light1[lightcount1].color=clGoal;
			}
		}
		if (isfail) {
			if (ishome) {
				Light [lightcount].color = clMiss;
			}
			else {
				Light1 [lightcount1].color = clMiss;
			}
		}

		//lights end

		txtResult.text = playergoal1 + ":" + playergoal2;
		panelGoal.SetActive (isgoal);
		panelFail.SetActive (isfail);

		// Hands over to the reset that either starts the opponent's attack or sets up the next
		// round.
		StartCoroutine (ResultPanelOpponentDisActive ());
	}

	IEnumerator ResultPanelOpponent()
	{
		// Mirror of ResultPanel for the opponent's attack: their goal goes to playergoal2 when the
		// player is home, otherwise to playergoal1.
		yield return new WaitForSeconds (1);

		//lights
		Lights.SetActive(true);
		Lights1.SetActive (true);
		if (isgoal) {
			if (ishome) {
				playergoal2++;
				Light1[lightcount1].color=clGoal;
			}
			else {
				playergoal1++;
				Light[lightcount].color=clGoal;
			}
		}
		if (isfail) {
			if (ishome) {
				Light1 [lightcount1].color = clMiss;
			}
			else {
				Light [lightcount].color = clMiss;
			}
		}

		//lights end

		txtResult.text = playergoal1 + ":" + playergoal2;
		panelGoal.SetActive (isgoal);
		panelFail.SetActive (isfail);

		StartCoroutine (ResultPanelDisActive ());
	}

	IEnumerator ResultPanelTimeout()
	{
		// A timeout forfeits: after 2 s the star count drops by one (not below 0) and is saved
		// encrypted, then the Menu scene loads; no score or coins are awarded.
		yield return new WaitForSeconds(2);
		Music.isovergame = true;

		if (Menu.starcount > 0) {
			Menu.starcount--;
		}

				//параметры star
				string shifrtextstarOpen="star";
				string shifrtextstar=Shifr.Encrypt(shifrtextstarOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);

					string shifrtextstarvalOpen=Menu.starcount.ToString();
				string shifrtextstarval=Shifr.Encrypt(shifrtextstarvalOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);



				PlayerPrefs.SetString (shifrtextstar, shifrtextstarval);
				//end

		SceneManager.LoadScene("Menu");
	}


	IEnumerator StartFan()
	{
		// Turns on one fan animator every 0.2 s, starting at fancount1, until the cursor reaches
		// fancount; from 0 with fancount 3 it enables fans 0, 1 and 2. The first index is enabled
		// before the limit check, so fancount1 must already be a valid index.
		yield return new WaitForSeconds (0.2f);
		fan [fancount1].GetComponent<Animator> ().enabled = true;
		fancount1++;
		if (fancount1 < fancount) {
			StartCoroutine (StartFan ());
		}
	}


	IEnumerator StartFanOpponent()
	{
		// Same staggered start for the opponent's fans, driven by fancountopponent1 and
		// fancountopponent.
		yield return new WaitForSeconds (0.2f);
		fanopponent [fancountopponent1].GetComponent<Animator> ().enabled = true;
		fancountopponent1++;
		if (fancountopponent1 < fancountopponent) {
			StartCoroutine (StartFanOpponent ());
		}
	}

	IEnumerator StartMatchwithloading ()
	{

		float timerpause=0;

		// A random wait before the match shows, drawn only while more than 7 s of setup remain:
		// Range(0, 5) gives 0 to 4, mapping 0 to 0 s, 1 to 1 s, 2 to 2 s and 4 to 2.5 s, while 3
		// matches no branch and leaves 0 s.
		if (timer > 7) {
			int rand = UnityEngine.Random.Range (0, 5);
			if (rand == 0) {
				timerpause = 0;
			}
			if (rand == 1) {
				timerpause = 1;
			}
			if (rand == 2) {
				timerpause = 2;
			}
			if (rand > 3) {
				timerpause = 2.5f;
			}
		}

		yield return new WaitForSeconds (timerpause);
		loading.SetActive (false);
		panelTablo.SetActive (true);
		// Hiding the clock ends the Clock chain, so the setup timeout can no longer fire.
		clock.SetActive (false);
		PlayOpponent ();

		for (int i = 0; i < 5; i++) {
			opponents [i].SetActive (true);
		}

		for (int i = 0; i < 12; i++) {
			if (isfan [i]) {
				fan [i].SetActive (true);
			}
			if (isfanopponent [i]) {
				fanopponent [i].SetActive (true);
			}
		}
		ball.SetActive (true);
		btnStart.SetActive (false);
		// The home side always attacks first, and the ball starts on that side's row 0.
		if (ishome) {
			finishpos = players [0].GetComponent<RectTransform> ().anchoredPosition;
			ball.GetComponent<RectTransform> ().anchoredPosition = players [0].GetComponent<RectTransform> ().anchoredPosition;
			StartCoroutine (Pass ());
		} else {
			finishpos = opponents [0].GetComponent<RectTransform> ().anchoredPosition;
			ball.GetComponent<RectTransform> ().anchoredPosition = opponents [0].GetComponent<RectTransform> ().anchoredPosition;
			StartCoroutine (PassOpponent ());
		}

		// Records the player's formation for this round as one column digit per row, matching x
		// exactly against -60 + 20 * j. Columns -60, 0, 20, 20, 60 give "03446"; a piece off the
		// grid adds no digit, so the string can be shorter than five.
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 7; j++) {
				if (players [i].GetComponent<RectTransform> ().anchoredPosition.x == -60 + 20 * j) {
					server.position [matchnum - 1] = server.position [matchnum - 1] + j.ToString ();
					break;
				}
			}
		}

		if (Music.isvoice) {
			au.Play ();
		}
		// Locking the pieces also enables motion in Update and disables the timeout check in
		// Clock.
		dontmove = true;

		thisopponent = 0;
		thisplayer = 0;
	}

	public void PressStart()
	{

		// The match starts only when no player is still at x -70.5, the column StartMatch parks
		// every piece on; the exact float comparison matches because that value is assigned, not
		// computed.
		bool found=false;
		for (int i = 0; i < 5; i++) {
			if (players [i].GetComponent<RectTransform> ().anchoredPosition.x == -70.5f) {
				found = true;
				break;
			}
		}

		if (!found) {
			loading.SetActive (true);
			StartCoroutine (StartMatchwithloading());
		}
	}


	IEnumerator OffKick(int num)
	{
		// One second later, clears the kick flag on both sides' pieces with that index, whichever
		// side kicked.
		yield return new WaitForSeconds (1);
		players [num].GetComponent<Animator> ().SetBool ("iskick", false);
		opponents [num].GetComponent<Animator> ().SetBool ("iskick", false);
	}
	public void PressGameover()
	{
		Music.isovergame = true;
		SceneManager.LoadScene ("Menu");
	}


	void OnApplicationFocus(bool focusStatus) {

		

		// Regaining focus before the match has ended counts as a forfeit: one star is lost (not
		// below 0) and saved encrypted, then the Menu scene loads. Once StartMatch's end branch
		// sets isend, focus changes do nothing.
		if (focusStatus && !isend) {
			Music.isovergame = true;

			if (Menu.starcount > 0) {
				Menu.starcount--;
			}

					//параметры star
					string shifrtextstarOpen="star";
					string shifrtextstar=Shifr.Encrypt(shifrtextstarOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);

						string shifrtextstarvalOpen=Menu.starcount.ToString();
					string shifrtextstarval=Shifr.Encrypt(shifrtextstarvalOpen,"sab","lab", "SHA1", 2,"16CHARSLONG12345", 256);



					PlayerPrefs.SetString (shifrtextstar, shifrtextstarval);
					//end
	
			Music.isovergame = true;

			SceneManager.LoadScene("Menu");
		}
	}
	

	void SetPosition()
	{
		// Snaps each piece's x to the nearest grid column (-60, -40, ..., 60) using 20-unit bands
		// centred on each column, and sends anything below -70 or at 70 and above to the off-grid
		// x -70.5. The checks run in sequence on the updated value, which is harmless because each
		// snapped x lies below the next band's lower bound; for example 13 becomes 20, -50 becomes
		// -40 and 72 becomes -70.5.
		for (int i = 0; i < 5; i++) {


			if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -70) {
				players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-70.5f, players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
			}

			if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -70) {
				if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -50) {
					players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-60, players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -50) {
				if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -30) {
					players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-40, players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -30) {
				if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -10) {
					players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-20, players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -10) {
				if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 10) {
					players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 10) {
				if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 30) {
					players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (20, players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 30) {
				if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 50) {
					players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (40, players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 50) {
				if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 70) {
					players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (60, players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 70) {
				players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-70.5f, players [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
			}



			if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -70) {
				opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-70.5f, opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
			}

			if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -70) {
				if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -50) {
					opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-60, opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -50) {
				if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -30) {
					opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-40, opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -30) {
				if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -10) {
					opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-20, opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -10) {
				if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 10) {
					opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 10) {
				if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 30) {
					opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (20, opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 30) {
				if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 50) {
					opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (40, opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 50) {
				if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 70) {
					opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (60, opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
				}
			}
			if (opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 70) {
				opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-70.5f, opponents [i].gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
			}
		}
	}


	void ScreenshotSaved ()
	{
	}

	IEnumerator TakeScreenshot ()
	{
		// Waiting for the end of the frame lets ReadPixels copy the fully rendered screen. The
		// capture is a square whose side is 40% of the screen height, centred horizontally, with
		// its lower edge 40% up the screen; on 1920x1080 that is 432 px starting at x 744, y 432.
		yield return new WaitForEndOfFrame ();

		int h = Convert.ToInt32 ((Screen.height) * 0.4f);
		int w = Convert.ToInt32 (Screen.width);
		Texture2D tex = new Texture2D (h, h, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (w / 2 - h / 2, Screen.height * 0.4f, h, h), 0, 0);
		tex.Apply ();

		MyImage = tex;

		StartCoroutine(SaveAndShare());

	}

	IEnumerator SaveAndShare()
	{
		yield return new WaitForEndOfFrame ();        
		// The PNG is written to persistentDataPath and attached to an Android ACTION_SEND intent
		// as an image; the AndroidJava classes only work in an Android player.
		byte[] bytes = MyImage.EncodeToPNG ();
		string path = Application.persistentDataPath + "/MyShareImage.png";
		File.WriteAllBytes (path, bytes); 

		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");        
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");        
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));        
		intentObject.Call<AndroidJavaObject> ("setType", "image/*");        
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), "");        
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TITLE"), "");        
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), "Play 70 seconds!\n http://m.onelink.me/APP_LINK_ID\n http://studio.example");        
		AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");        
		AndroidJavaClass fileClass = new AndroidJavaClass ("java.io.File");       
		AndroidJavaObject fileObject = new AndroidJavaObject ("java.io.File", path);        
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject> ("fromFile", fileObject);       
		// The stream extra is added only when the file exists, so the share sheet can still open
		// with the text alone.
		bool fileExist = fileObject.Call<bool> ("exists");       
		Debug.Log ("File exist : " + fileExist);        
		if (fileExist) { 
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_STREAM"), uriObject); 
		}        
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");        
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");        
		currentActivity.Call ("startActivity", intentObject);
	}

	public void PressShare()
	{
		// Sharing starts with the screenshot coroutine, which then chains into SaveAndShare.
		Debug.Log ("Share");

		StartCoroutine (TakeScreenshot ());

	}





}
