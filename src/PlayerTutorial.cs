/*
 * Lets the player drag this object sideways in every tutorial lesson above 2, while
 * Tutorial.dontmove is false. A press on this object picks it up and plays a sound, and the object
 * then follows the cursor's x. On release a drop sound plays and anchoredPosition.x snaps to the
 * middle of its 20-unit slot. Unlike the lesson 3 path of Player4Tutorial, nothing here resets the
 * local z.
 */
using UnityEngine;

public class PlayerTutorial : MonoBehaviour {
	private Animator anim;
	public bool ismove;
	public AudioClip soundup;
	public AudioClip sounddown;
	bool isplayerup;
	bool isplayerdown;
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Tutorial.dontmove is a shared static flag, so whenever other code sets it, this object
		// stops taking input.
		if (Tutorial.dontmove == false) {
			
			// Lessons 1 and 2 are skipped here, so this object stays put in those lessons.
			if (Tutorial.lessonnum > 2) {
				if (Input.GetMouseButtonDown (0)) {
				
					RaycastHit2D downHit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
					if (downHit.transform != null)
						Debug.Log (downHit.transform.name);
				
					if (downHit.transform != null && downHit.transform.name == this.transform.name) {
					
						// The sound flags swap, so the pick-up sound plays once per press even if
						// more presses land before a release.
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
			
				// The object moves only while some collider is under the cursor; using a Vector2
				// also sets the world z to 0.
				RaycastHit2D rayHit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
				if (ismove && rayHit.transform != null)
					this.transform.position = new Vector2 (rayHit.point.x, this.transform.position.y);
				
				
				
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

					// The slot bands are the same as in the lesson 3 snapping: for example, x = 33
					// falls in [30,50) and becomes 40. The sequential ifs don't chain, because
					// every snapped value stays in its own band.
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x < -70)
						gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-70.5f, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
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
					
					// A drop at or past 70 wraps to -70.5, the leftmost position, rather than
					// staying on the right.
					if (gameObject.GetComponent<RectTransform> ().anchoredPosition.x >= 70)
						gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-70.5f, gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
					
				}
			}
		}
	}
}
