/*
 * Runs a three-lesson tutorial of a passing game on a UI canvas. Each lesson waits until no player
 * figure sits at x -70.5, where StartLesson parks them. PressStart then launches Pass, which
 * re-runs itself each second to kick the ball from figure to figure and ends in a goal or a miss.
 * ResultPanel chains into an automatic opponent attempt through PassOpponent, and
 * ResultPanelOpponent chains back into the next lesson. The coroutines only set targets
 * (finishpos, finishposplayer, finishposopponent) and flags, while Update moves the ball and
 * figures toward them each frame.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Tutorial : MonoBehaviour {
	public AudioClip soundgame,soundgoal,soundmiss,soundput,soundstart,soundover;
	public GameObject[] opponents = new GameObject[5];
	public GameObject[] players = new GameObject[5];
	public GameObject ball;
	public Vector3 finishpos, finishposplayer, finishposopponent;
	public bool isgoal, isfail;
	public  int posnumber=1;
	public GameObject panelGoal, panelFail, panelLesson;
	public Text txtLesson;
	public GameObject btnStart,hand1,hand2,hand3;
	/// <summary>
	/// These are static, so code outside this instance can read or set them. Update consumes
	/// ishandoff once and clears it. dontmove gates all per-frame movement in Update: PressStart
	/// sets it to true and StartLesson sets it back to false.
	/// </summary>
	public static bool dontmove, ishandoff;
	/// <summary>
	/// Holds 1 to 3 during the lessons. Once ResultPanelDisActive pushes it to 4, StartLesson loads
	/// the Menu scene instead.
	/// </summary>
	public static int lessonnum = 0;
	public Text txtUser1, txtUser2, txtResult;
	public Image flag1, flag2;
	public GameObject panelTablo, panelTutorial;
	public int playergoal1, playergoal2;
	bool isstartsound;
	AudioSource au;
	public GameObject square1, square2;
	public GameObject Lights, Lights1;
	/// <summary>
	/// There is one light per lesson for each side. lightcount and lightcount1 start at -1, so the
	/// increment at the top of StartLesson makes lesson 1 use index 0 and lesson 3 use index 2. The
	/// value 3, reached at lesson 4, is never indexed because the scene is left first.
	/// </summary>
	public Image[] Light = new Image[3];
	int lightcount = -1;
	public Image[] Light1 = new Image[3];
	int lightcount1 = -1;
	public Color clGoal,clMiss;
	void Start () {
		au = GetComponent<AudioSource> ();
		Music.isstartgame=true;
		MyAnalytics.MainAnalytics ("tutorial_started",string.Empty); 
		panelLesson.SetActive (true);
		lessonnum = 1;
		// The PlayerPrefs key is itself the Encrypt result for "name", and the stored value is
		// decrypted with the same arguments. When the key is absent, txtUser1 keeps its existing
		// text.
		string name = Shifr.Encrypt ("name", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		if (PlayerPrefs.HasKey (name)) {
		
			txtUser1.text = 	Shifr.Decrypt ( PlayerPrefs.GetString (name), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		}
		txtResult.text = playergoal1.ToString () + ":" + playergoal2.ToString ();
		flag1.sprite = CountryController.spflag;
		txtUser2.text = "Player2";
		flag2.sprite = CountryController.spflag;
		StartCoroutine (StartLesson ());
	}
	IEnumerator StartLesson()
	{
		lightcount++;
		lightcount1++;
		// Reaching lesson 4 ends the tutorial instead of setting up another round.
		if (lessonnum > 3) {
			MyAnalytics.MainAnalytics ("tutorial_ended",string.Empty); 
			Music.isovergame = true;
			SceneManager.LoadScene( "Menu");
		} else {
			panelTutorial.SetActive (true);
			panelTablo.SetActive (false);
			panelLesson.SetActive (true);
			txtLesson.text = "LESSON " + lessonnum;
			// The lesson banner stays up for one second before the board is reset. Setting
			// dontmove to false stops Update from animating the ball and figures while the user
			// arranges them.
			yield return new WaitForSeconds (1);
			dontmove = false;
			for (int i=0; i<5; i++) {
				opponents [i].SetActive (false);
			}
			// Parking players[4] at x -70.5 makes PressStart refuse to start until that figure is
			// moved off this x. Lesson 3 parks all five.
			players [4].GetComponent<RectTransform> ().anchoredPosition= new Vector2 (-70.5f, players [4].GetComponent<RectTransform> ().anchoredPosition.y);
			ball.SetActive (false);
			btnStart.SetActive (true);
			panelLesson.SetActive (false);
			if (lessonnum == 1) {
				hand2.SetActive (true);
				square2.SetActive (true);
			}
			if (lessonnum == 2) {
				hand1.SetActive (true);
				square1.SetActive (true);
			}
			if (lessonnum == 3) {
				for (int i = 0; i < 5; i++) {
					players [i].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-70.5f, players [i].GetComponent<RectTransform> ().anchoredPosition.y);
				}
				// Lesson 3 also moves opponents[4] to x -40. This is the opponent Pass checks
				// against when the first slide lands, since at posnumber 2 the index is 6 - 2 = 4.
				opponents [4].GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-40, opponents [4].GetComponent<RectTransform> ().anchoredPosition.y);
			}
		}
	}
	bool isplayeronplace, isopponentplace;
	int thisplayer, thisopponent;
	Vector3 startposplayer, startposopponent;
	void Update () {
		// ishandoff is a one-shot signal that is cleared at once, so the lesson 1 and 2 hints are
		// swapped for hand3 only once per setting.
		if (ishandoff) {
			ishandoff = false;
			hand1.SetActive (false);
			hand2.SetActive (false);
			square1.SetActive (false);
			square2.SetActive(false);
			hand3.SetActive (true);
		}
		if (dontmove) {
			
			// Free flight: while no figure is sliding into place, the ball covers a deltaTime*5
			// share of the remaining gap to finishpos each frame. At 60 fps that is about 8% per
			// frame, so the ball approaches its target without exactly landing.
			if (!isplayeronplace && !isopponentplace) {
				ball.GetComponent<RectTransform> ().anchoredPosition = Vector2.Lerp (ball.GetComponent<RectTransform> ().anchoredPosition, finishpos, Time.deltaTime * 5);

				// Index 0 is excluded, so the first figure is never snapped back. Within 2 units of
				// startposplayer the figure snaps onto it.
				if (thisplayer>0 && isplayerplay) {
					players [thisplayer].GetComponent<RectTransform> ().anchoredPosition = Vector2.Lerp (players [thisplayer].GetComponent<RectTransform> ().anchoredPosition, startposplayer, Time.deltaTime * 15);
				if(Math.Abs(players [thisplayer].GetComponent<RectTransform> ().anchoredPosition.x-startposplayer.x)<2)

				{
				players [thisplayer].GetComponent<RectTransform> ().anchoredPosition = startposplayer;
				}
				}
				
				// isopponentplay is true only during PassOpponent rounds, so an opponent at a
				// leftover thisopponent index does not move during the player's round.
				if (thisopponent>0 && isopponentplay) {
					opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition = Vector2.Lerp (opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition, startposopponent, Time.deltaTime * 15);
				if(Math.Abs(opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition.x-startposopponent.x)<2)

				{
				
				opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition = startposopponent;
				}
				}
				


			} else {
				// Slide phase: the figure eases toward its finish with factor 5, and the ball's x
				// is pinned to it so the ball is carried along. Within 2 units the figure snaps
				// and the flag clears, and on the next frame the ball returns to free flight
				// toward finishpos.
				if (isplayeronplace) {
					players [thisplayer].GetComponent<RectTransform> ().anchoredPosition = Vector2.Lerp (players [thisplayer].GetComponent<RectTransform> ().anchoredPosition, finishposplayer, Time.deltaTime * 5);
					ball.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (players [thisplayer].GetComponent<RectTransform> ().anchoredPosition.x, ball.GetComponent<RectTransform> ().anchoredPosition.y);
					if (Math.Abs (players [thisplayer].GetComponent<RectTransform> ().anchoredPosition.x - finishposplayer.x) < 2) {
						players [thisplayer].GetComponent<RectTransform> ().anchoredPosition = finishposplayer;
						isplayeronplace = false;
					}
				}
				if (isopponentplace) {
					opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition = Vector2.Lerp (opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition, finishposopponent, Time.deltaTime * 5);
					ball.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition.x, ball.GetComponent<RectTransform> ().anchoredPosition.y);
					if (Math.Abs (opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition.x - finishposopponent.x) < 2) {
						opponents [thisopponent].GetComponent<RectTransform> ().anchoredPosition = finishposopponent;
						isopponentplace = false;
					}
				}
			}
		}
	}
	bool isstartbefore;
	bool isplayerplay, isopponentplay;
	/// <summary>
	/// Advances the player chain one step per second by restarting itself. posnumber is the index
	/// of the figure about to receive the ball.
	/// </summary>
	IEnumerator Pass()
	{
		isplayerplay = true;
		isopponentplay = false;
		yield return new WaitForSeconds (1);

		// At posnumber 1 this is a plain pass to players[1]. At 2 to 4 the previous receiver first
		// slides sideways. At 5, players[4] has the ball and takes the shot.
		if (posnumber != 5) {
			if (posnumber < 2) {
				// isstartsound is never reset, so the start sound plays at most once per scene
				// load, across both sides.
				if (Music.isvoice && !isstartsound) {
					isstartsound = true;
					GetComponent<AudioSource> ().PlayOneShot (soundstart);
				}
				players [posnumber].GetComponent<Animator> ().SetBool("iskick",true);
				StartCoroutine (OffKick (posnumber));
				finishpos = players [posnumber].GetComponent<RectTransform> ().anchoredPosition;
				posnumber += 1;

				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundput);
				}
				StartCoroutine (Pass ());
			} else {
				// The previous receiver slides horizontally to the next figure's x while keeping
				// its own y. For example, at posnumber 3, players[2] moves to players[3].x, and
				// Update carries the ball with it.
				startposplayer = new Vector2 (players [posnumber-1].GetComponent<RectTransform> ().anchoredPosition.x, players [posnumber-1].GetComponent<RectTransform> ().anchoredPosition.y);
				finishposplayer = new Vector2 (players [posnumber].GetComponent<RectTransform> ().anchoredPosition.x,  players [posnumber-1].GetComponent<RectTransform> ().anchoredPosition.y);
				isplayeronplace=true;
				thisplayer = posnumber-1;
				// The pass is blocked when the receiver's x is within ±2 of
				// opponents[6-posnumber], which is opponents[4], [3] and [2] for posnumber 2, 3
				// and 4. The ball is then sent 10 units below that opponent and the round ends as
				// a miss.
				if (players [posnumber].GetComponent<RectTransform> ().anchoredPosition.x >= opponents [6-posnumber].GetComponent<RectTransform> ().anchoredPosition.x-2) {
					if (players [posnumber].GetComponent<RectTransform> ().anchoredPosition.x <= opponents [6-posnumber].GetComponent<RectTransform> ().anchoredPosition.x+2) {
						finishpos = new Vector2 (opponents [6-posnumber].GetComponent<RectTransform> ().anchoredPosition.x, opponents [6-posnumber].GetComponent<RectTransform> ().anchoredPosition.y-10);
						isfail = true;
						isgoal = false;
						if (Music.isvoice) {
							GetComponent<AudioSource> ().PlayOneShot (soundmiss);
						}
						for (int i = 0; i < 5; i++) {
							players [i].GetComponent<Animator> ().SetBool ("issad",true);
						}
						StartCoroutine (ResultPanel());
						yield break;
					}
				}
				players [posnumber].GetComponent<Animator> ().SetBool("iskick",true);
				StartCoroutine (OffKick (posnumber));
				finishpos = players [posnumber].GetComponent<RectTransform> ().anchoredPosition;
				posnumber += 1;

				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundput);
				}
				StartCoroutine (Pass ());
			
			}
		} else {
			// For the shot, the last receiver's x, still held in finishpos, is checked against
			// opponents[1] and then opponents[0], using the same ±2 window.
			if (finishpos.x >= opponents [1].GetComponent<RectTransform> ().anchoredPosition.x - 2) {
				if (finishpos.x <= opponents [1].GetComponent<RectTransform> ().anchoredPosition.x + 2) {
					finishpos = new Vector2 (opponents [1].GetComponent<RectTransform> ().anchoredPosition.x, opponents [1].GetComponent<RectTransform> ().anchoredPosition.y-10);
					isfail = true;
					isgoal = false;
					if (Music.isvoice) {
						GetComponent<AudioSource> ().PlayOneShot (soundmiss);
					}
					for (int i = 0; i < 5; i++) {
						players [i].GetComponent<Animator> ().SetBool ("issad",true);
					}
					StartCoroutine (ResultPanel());
					yield break;
				}
			}
			if (finishpos.x >= opponents [0].GetComponent<RectTransform> ().anchoredPosition.x - 2) {
				if (finishpos.x <= opponents [0].GetComponent<RectTransform> ().anchoredPosition.x + 2) {
					finishpos = new Vector2 (opponents [0].GetComponent<RectTransform> ().anchoredPosition.x, opponents [0].GetComponent<RectTransform> ().anchoredPosition.y-10);
					isfail = true;
					isgoal = false;
					if (Music.isvoice) {
						GetComponent<AudioSource> ().PlayOneShot (soundmiss);
					}
					for (int i = 0; i < 5; i++) {
						players [i].GetComponent<Animator> ().SetBool ("issad",true);
					}
					StartCoroutine (ResultPanel());
					yield break;
				}
			}
			// An unblocked shot flies to y 113 at an unchanged x. An x of exactly -60 or 60 counts
			// as a miss, and any other x counts as a goal.
			finishpos = new Vector3 (finishpos.x,113, finishpos.z);
			if (finishpos.x != -60 && finishpos.x != 60) {
				isgoal = true;
				isfail = false;
				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundgoal);
				}
				for (int i = 0; i < 5; i++) {
					players [i].GetComponent<Animator> ().SetBool ("isgoal",true);
				}
			} else {
				isgoal = false;
				isfail = true;
				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundmiss);
				}
				for (int i = 0; i < 5; i++) {
					players [i].GetComponent<Animator> ().SetBool ("issad",true);
				}
			}
			StartCoroutine (ResultPanel());
		}
	}
	/// <summary>
	/// Mirrors Pass for the opponent side. Targets sit 10 units below each opponent, blocking
	/// checks use players[6-posnumber], and results go to ResultPanelOpponent.
	/// </summary>
	IEnumerator PassOpponent()
	{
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
				opponents [posnumber].GetComponent<Animator> ().SetBool("iskick",true);
				StartCoroutine (OffKick (posnumber));

				posnumber += 1;

				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundput);
				}
				StartCoroutine (PassOpponent ());
			} else {
				startposopponent = new Vector2 (opponents [posnumber-1].GetComponent<RectTransform> ().anchoredPosition.x, opponents [posnumber-1].GetComponent<RectTransform> ().anchoredPosition.y);
				finishposopponent = new Vector2 (opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.x,  opponents [posnumber-1].GetComponent<RectTransform> ().anchoredPosition.y);
				isopponentplace=true;
				thisopponent = posnumber-1;
				if (opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.x >= players [6-posnumber].GetComponent<RectTransform> ().anchoredPosition.x-2) {
					if (opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.x <= players [6-posnumber].GetComponent<RectTransform> ().anchoredPosition.x+2) {
						finishpos = new Vector2 (players [6-posnumber].GetComponent<RectTransform> ().anchoredPosition.x, players [6-posnumber].GetComponent<RectTransform> ().anchoredPosition.y-10);
						isfail = true;
						isgoal = false;
						if (Music.isvoice) {
							GetComponent<AudioSource> ().PlayOneShot (soundmiss);
						}
						for (int i = 0; i < 5; i++) {
							opponents [i].GetComponent<Animator> ().SetBool ("issad",true);
						}
						StartCoroutine (ResultPanelOpponent());
						yield break;
					}
				}

				opponents [posnumber].GetComponent<Animator> ().SetBool("iskick",true);
				StartCoroutine (OffKick (posnumber));
				finishpos = new Vector2 (opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.x, opponents [posnumber].GetComponent<RectTransform> ().anchoredPosition.y - 10);
				posnumber += 1;

				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundput);
				}
				StartCoroutine (PassOpponent ());

			}
		} else {
			// Unlike Pass, the shot is blocked only when finishpos.x exactly equals the x of
			// players[1] or players[0]. The ball then goes to that figure's position without the
			// -10 offset.
			if (finishpos.x == players[1].GetComponent<RectTransform> ().anchoredPosition.x)
			{
						finishpos = new Vector2 (players [1].GetComponent<RectTransform> ().anchoredPosition.x, players [1].GetComponent<RectTransform> ().anchoredPosition.y);
						isfail = true;
						isgoal = false;
						if (Music.isvoice) {
							GetComponent<AudioSource> ().PlayOneShot (soundmiss);
						}
						for (int i = 0; i < 5; i++) {
							opponents [i].GetComponent<Animator> ().SetBool ("issad",true);
						}
						StartCoroutine (ResultPanelOpponent());
			} else
			if (finishpos.x == players[0].GetComponent<RectTransform> ().anchoredPosition.x)
			{
						finishpos = new Vector2 (players [0].GetComponent<RectTransform> ().anchoredPosition.x, players [0].GetComponent<RectTransform> ().anchoredPosition.y);
						isfail = true;
						isgoal = false;
						if (Music.isvoice) {
							GetComponent<AudioSource> ().PlayOneShot (soundmiss);
						}
						for (int i = 0; i < 5; i++) {
							opponents [i].GetComponent<Animator> ().SetBool ("issad",true);
						}
						StartCoroutine (ResultPanelOpponent());
			} else {

				// An unblocked opponent shot goes down to y -93. As in Pass, an x of exactly ±60
				// is a miss.
				finishpos = new Vector3 (finishpos.x,-93, finishpos.z);
			if (finishpos.x != -60 && finishpos.x != 60) {
				isgoal = true;
				isfail = false;
				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundgoal);
				}
				for (int i = 0; i < 5; i++) {
					opponents [i].GetComponent<Animator> ().SetBool ("isgoal",true);
				}
			} else {
				isgoal = false;
				isfail = true;
				for (int i = 0; i < 5; i++) {
					opponents [i].GetComponent<Animator> ().SetBool ("issad",true);
				}
			}
			StartCoroutine (ResultPanelOpponent());
			}
		}
	}
	/// <summary>
	/// Runs after the opponent's result. After one second it clears the result panels, lights and
	/// animator flags, rewinds posnumber and finishpos, and moves on to the next lesson.
	/// </summary>
	IEnumerator ResultPanelDisActive()
	{
		yield return new WaitForSeconds (1);
		finishpos = new Vector2 (0, 0);
		posnumber=1;
		Lights.SetActive (false);
		Lights1.SetActive (false);
		panelGoal.SetActive (false);
		panelFail.SetActive (false);
		isgoal = false;
		isfail = false;
		for (int i = 0; i < 5; i++) {
			opponents [i].GetComponent<Animator> ().SetBool ("issad",false);
			players [i].GetComponent<Animator> ().SetBool ("issad",false);
			players [i].GetComponent<Animator> ().SetBool ("isgoal",false);
			opponents [i].GetComponent<Animator> ().SetBool ("isgoal",false);
		}
		lessonnum++;
		StartCoroutine (StartLesson());
	}
	/// <summary>
	/// Runs after the player's result and starts the opponent's attempt with no user input. It does
	/// the same reset but keeps lessonnum, and dontmove is still true from PressStart, so Update
	/// keeps animating.
	/// </summary>
	IEnumerator ResultPanelOpponentDisActive()
	{
		yield return new WaitForSeconds (1);
		finishpos = new Vector2 (0, 0);
		posnumber=1;
		isgoal = false;
		isfail = false;
		Lights.SetActive (false);
		Lights1.SetActive (false);
		panelGoal.SetActive (false);
		panelFail.SetActive (false);
		for (int i = 0; i < 5; i++) {
			opponents [i].GetComponent<Animator> ().SetBool ("issad",false);

			players [i].GetComponent<Animator> ().SetBool ("issad",false);
			players [i].GetComponent<Animator> ().SetBool ("isgoal",false);
			opponents [i].GetComponent<Animator> ().SetBool ("isgoal",false);
		}
		// Overwrites the zero set above, so the ball starts on opponents[0] and its first free
		// flight targets that same spot.
		finishpos = opponents [0].GetComponent<RectTransform> ().anchoredPosition;
		ball.GetComponent<RectTransform> ().anchoredPosition = opponents [0].GetComponent<RectTransform> ().anchoredPosition;
		if (Music.isvoice) {
			au.Play ();
		}
		StartCoroutine (PassOpponent());
	}
	/// <summary>
	/// Shows the player's result one second after it was decided, which gives Update time to fly
	/// the ball to its final finishpos. A goal adds to playergoal1 and colours this lesson's light
	/// with clGoal; otherwise the light gets clMiss.
	/// </summary>
	IEnumerator ResultPanel()
	{
		yield return new WaitForSeconds (1f);
		Lights.SetActive (true);
		Lights1.SetActive (true);
		if (isgoal) {
			playergoal1++;
			Light[lightcount].color = clGoal;
		} else {
			Light[lightcount].color = clMiss;
		}
		txtResult.text = playergoal1.ToString () + ":" + playergoal2.ToString ();
		panelGoal.SetActive (isgoal);
		panelFail.SetActive (isfail);
		StartCoroutine (ResultPanelOpponentDisActive());
	}
	/// <summary>
	/// Works like ResultPanel for the opponent side, using playergoal2 and Light1, and then leads
	/// on to the next lesson.
	/// </summary>
	IEnumerator ResultPanelOpponent()
	{
		yield return new WaitForSeconds (1);
		Lights.SetActive (true);
		Lights1.SetActive (true);
		if (isgoal) {
			playergoal2++;
			Light1[lightcount1].color = clGoal;
		} else {
			Light1[lightcount1].color = clMiss;
		}
		txtResult.text = playergoal1.ToString () + ":" + playergoal2.ToString ();
		panelGoal.SetActive (isgoal);
		panelFail.SetActive (isfail);
		StartCoroutine (ResultPanelDisActive());
	}

	/// <summary>
	/// Starts a lesson's attempt only when no player figure is at exactly x -70.5; otherwise the
	/// press does nothing. On start it reveals the opponents, puts the ball on players[0], hides
	/// the hints and the start button, and launches Pass with Update movement enabled.
	/// </summary>
	public void PressStart()
	{
		bool found = false;
		for(int i=0;i<5;i++)
		{
			if(players[i].GetComponent<RectTransform>().anchoredPosition.x==-70.5f)
			{
				found = true;
				break;
			}
		}
		if (!found) {
			for (int i = 0; i < 5; i++) {
				opponents [i].SetActive (true);
			}
			finishpos = players [0].GetComponent<RectTransform> ().anchoredPosition;
			ball.GetComponent<RectTransform> ().anchoredPosition = players [0].GetComponent<RectTransform> ().anchoredPosition;
			hand3.SetActive (false);
			hand1.SetActive (false);
			hand2.SetActive (false);
			ball.SetActive (true);
			btnStart.SetActive (false);
			StartCoroutine (Pass ());
			dontmove = true;
			panelTutorial.SetActive (false);
			panelTablo.SetActive (true);
		}
	}
	/// <summary>
	/// One second later, clears iskick on the figure at this index on both sides, whichever side
	/// kicked. Both arrays therefore need an Animator at every index used.
	/// </summary>
	IEnumerator OffKick(int num)
	{
		yield return new WaitForSeconds (1);
		players [num].GetComponent<Animator> ().SetBool("iskick",false);
		opponents [num].GetComponent<Animator> ().SetBool("iskick",false);
	}
}
