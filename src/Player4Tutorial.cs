/*
 * Lets the player drag this object sideways in tutorial drag lessons 1 to 3, chosen by the shared
 * static Tutorial.lessonnum, while Tutorial.dontmove is false. A press on this object starts the
 * drag, each frame the object follows the cursor's world x, and the release settles its
 * anchoredPosition.x. Lesson 3 snaps x to the nearest of several 20-unit slots and plays pick-up
 * and drop sounds. Lessons 1 and 2 accept one target slot. A hit there sets Tutorial.ishandoff and
 * Tutorial.dontmove, which stops all further dragging; a miss sends the object back to -70.5.
 */
using UnityEngine;

public class Player4Tutorial : MonoBehaviour
{
	private Animator anim;
	/// <summary>
	/// Set by a press on this object and cleared on any release; while set, Update moves the object
	/// to the cursor's x each frame.
	/// </summary>
	public bool ismove;
	public AudioClip soundup;
	public AudioClip sounddown;
	/// <summary>
	/// The up and down flags swap on each sound, so each sound plays at most once before the other
	/// plays. Both start false, so the first release plays the drop sound.
	/// </summary>
	bool isplayerup;
	bool isplayerdown;
	// Use this for initialization
	void Start ()
	{
		// Update uses this cached Animator on every press and release, so the object needs an
		// Animator component.
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Tutorial.dontmove is set here once lesson 1 or 2 is solved, and from then on this whole
		// method does nothing.
		if (!Tutorial.dontmove) {
			//Игра на перетаскивание №3
			if (Tutorial.lessonnum == 3) {
				if (Input.GetMouseButtonDown (0)) {
				
					// A raycast with a zero direction works as a point test: it returns the 2D
					// collider under the cursor's world position, if there is one.
					RaycastHit2D downHit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
					if (downHit.transform != null)
						Debug.Log (downHit.transform.name);
				
					// The hit is matched by name, not by reference, so any collider on an object
					// with this name also starts the drag.
					if (downHit.transform != null && downHit.transform.name == this.transform.name) {
						if(!isplayerup)
						{
							if (Music.isvoice == true) {
								GetComponent<AudioSource>().PlayOneShot (soundup);
							}
						isplayerup = true;
						isplayerdown = false;
						}
					
						anim.SetBool ("ishold", true);
						ismove = true;

					}
				}
			
				// Movement needs some collider under the cursor, so dragging off every collider
				// freezes the object in place. Only x changes; y and z are kept.
				RaycastHit2D rayHit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
				if (ismove && rayHit.transform != null)
					this.transform.position = new Vector3 (rayHit.point.x, this.transform.position.y, this.transform.position.z);
				
				
				
				// Runs on every release, whether or not this object was being dragged, so the
				// snapping below also applies after a press elsewhere.
				if (Input.GetMouseButtonUp (0)) {
				
					if(!isplayerdown)
					{
					if (Music.isvoice == true) {
						GetComponent<AudioSource>().PlayOneShot (sounddown);
					}
					isplayerdown = true;
					isplayerup = false;
					}
					anim.SetBool ("ishold", false);
				
					ismove = false;

					// Each band of 20 units snaps to its middle: for example, x = -45 falls in
					// [-50,-30) and becomes -40. The checks run one after another but never chain,
					// because each snapped value lies inside its own band, and -70.5 already fails
					// the later checks.
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -70)
						gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector3 (-70.5f, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -70)
						if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -50)
							gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-60, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -50)
						if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -30)
							gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-40, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -30)
						if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -10)
							gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-20, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= -10)
						if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 10)
							gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 10)
						if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 30)
							gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (20, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 30)
						if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 50)
							gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (40, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 50)
						if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 70)
							gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (60, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
					
					// Anything at 70 or beyond wraps back to the leftmost position, -70.5, instead
					// of snapping to a right-hand slot.
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 70)
						gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-70.5f, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
					// Sets the local z to 0 so the snapped object stays on its canvas plane.
					gameObject.GetComponent<RectTransform> ().localPosition = new Vector3 (gameObject.GetComponent<RectTransform> ().localPosition.x, gameObject.GetComponent<RectTransform> ().localPosition.y, 0);
					
					
				}
			}

			//Игра на перетаскивание №2
			if (Tutorial.lessonnum == 2) {
				if (Input.GetMouseButtonDown (0)) {
				
					RaycastHit2D downHit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
					if (downHit.transform != null)
						Debug.Log (downHit.transform.name);
				
					if (downHit.transform != null && downHit.transform.name == this.transform.name) {
					
					
						anim.SetBool ("ishold", true);
						ismove = true;

					}
				}
			
				RaycastHit2D rayHit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
				// Assigning a Vector2 to the position sets the world z to 0, unlike lesson 3,
				// which keeps z.
				if (ismove && rayHit.transform != null)
					this.transform.position = new Vector2 (rayHit.point.x, this.transform.position.y);
				
				
				
				if (Input.GetMouseButtonUp (0)) {
				
					anim.SetBool ("ishold", false);
				
					ismove = false;


					// Lesson 2 accepts only the band [10,30): for example, x = 25 snaps to 20,
					// while x = 35 falls to the else branch and goes back to -70.5.
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 10
						&& gameObject.GetComponent<RectTransform> ().anchoredPosition.x < 30) {
							gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (20, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
							// Tells the shared Tutorial state that this lesson is solved, and
							// freezes the object.
							Tutorial.ishandoff = true;
							Tutorial.dontmove=true;
						} else {
							gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-70.5f, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
					}
					
					
				}

				// In lessons 1 and 2 the local z is reset every frame, not only on release.
				gameObject.GetComponent<RectTransform> ().localPosition = new Vector3 (gameObject.GetComponent<RectTransform> ().localPosition.x, gameObject.GetComponent<RectTransform> ().localPosition.y, 0);
			}


			//Игра на перетаскивание №1
			if (Tutorial.lessonnum == 1) {
				if (Input.GetMouseButtonDown (0)) {
				
					RaycastHit2D downHit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
					if (downHit.transform != null)
						Debug.Log (downHit.transform.name);
				
					if (downHit.transform != null && downHit.transform.name == this.transform.name) {
					
					
						anim.SetBool ("ishold", true);
						ismove = true;

					}
				}
			
				RaycastHit2D rayHit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
				if (ismove && rayHit.transform != null)
					this.transform.position = new Vector2 (rayHit.point.x, this.transform.position.y);
				
				
				
				if (Input.GetMouseButtonUp (0)) {
				
					anim.SetBool ("ishold", false);
				
					ismove = false;


			// Lesson 1's target is [-10,10). A drop at x = 4 snaps to 0 and finishes the lesson;
			// any other x goes back to -70.5.
			if (gameObject.GetComponent<RectTransform>().anchoredPosition.x >= -10
				&& gameObject.GetComponent<RectTransform>().anchoredPosition.x < 10) {
					gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
			Tutorial.ishandoff = true;
			Tutorial.dontmove=true;
				} else {
					gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-70.5f, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
			}
					
					
				}
				gameObject.GetComponent<RectTransform> ().localPosition = new Vector3 (gameObject.GetComponent<RectTransform> ().localPosition.x, gameObject.GetComponent<RectTransform> ().localPosition.y, 0);
			}
		}
	}
}
