/*
 * Builds and scrolls a vertical strip of banner images from forAbout.baner_texline, and opens the
 * matching forAbout.linkline entry when pressed. Update adds one clone of element per frame until
 * count reaches forAbout.countbanerline, and eases the strip toward finishpos. Timer1 moves that
 * target up by one banner every five seconds and wraps back to the start.
 */
using UnityEngine;
using System.Collections;
public class banerline : MonoBehaviour {
	public RectTransform element;
	public RectTransform Panelbaner = null;
	int count;
	int number;
	public static bool remove=false;

	void Start () {
		string shifrtextads = Shifr.Encrypt("ads", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		// A stored ads key hides the strip.
		if (PlayerPrefs.HasKey (shifrtextads)) {
			gameObject.SetActive (false);
		}
		StartCoroutine (Timer1());
	}
	void Update () {
		if (count != forAbout.countbanerline) {
			// A null texture is skipped without advancing, so the same slot is retried every frame
			// until it has loaded.
			if (forAbout.baner_texline [number]!=null) {
			var 	Instance = Instantiate (element);
				Instance.SetParent (Panelbaner);
				Instance.position = new Vector3 (Instance.position.x, Instance.position.y, element.position.z);
				Instance.localScale = new Vector3 (1,1, 1);
				Instance.gameObject.SetActive (true);
				Instance.GetComponent<UnityEngine.UI.RawImage> ().texture = forAbout.baner_texline [number];
				count++;
				number++;
			}
		}
		if (remove) {
			gameObject.SetActive (false);
		}
		Panelbaner.anchoredPosition = Vector3.Lerp(Panelbaner.anchoredPosition,finishpos,Time.deltaTime*5);

	}
	Vector3 finishpos=new Vector3(0,16,2);
	int poscount;
	IEnumerator Timer1()
	{
		yield return new WaitForSeconds (5);
		// poscount tracks which banner is in view, so PressBaner can pick its link. After the last
		// banner, the strip jumps back to y 16 and eases to 15.5.
		if (poscount < count - 1) {
			poscount++;
			finishpos = new Vector3 (Panelbaner.anchoredPosition.x, finishpos.y + 32, 2);
		} else {
			poscount = 0;
			finishpos = new Vector3 (0, 15.5f, 2);
			Panelbaner.anchoredPosition = new Vector3 (0, 16, 2);
		}
		StartCoroutine (Timer1());
	}
	public void PressBaner()
	{
		UnityEngine.Application.OpenURL (forAbout.linkline [poscount]);
		MyAnalytics.MainAnalytics ("Press_baner " + forAbout.linkline [poscount],string.Empty); 
	}
}
