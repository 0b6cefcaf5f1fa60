/*
 * Holds a pending bonus amount (coin) and the saved balance (coins), both static. While coin is
 * nonzero, Update shows the bonus panel with the amount. PressCoin banks the bonus into coins and
 * saves the balance to PlayerPrefs, passing both key and value through Shifr.Encrypt.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
public class addcoins : MonoBehaviour {
	public static int coins;
	public static int coin=0;
	public Text txtCoin;
	public GameObject bonus;
	public AudioClip soundcoins;
	bool issound =false;
	void Update () {
		if (coin != 0) {
			// issound makes the coin sound play once for each stretch in which coin is nonzero. It
			// rearms when coin returns to 0.
			if (!issound) {
				issound = true;
				if (Music.isvoice) {
					GetComponent<AudioSource> ().PlayOneShot (soundcoins);
				}
			}
			bonus.SetActive (true);
			txtCoin.text = coin.ToString ();
		} else {
			issound = false;
		}
	}
	public void PressCoin()
	{
		bonus.SetActive (false);
		// Adds the pending amount to the balance before saving; coin is cleared only after the
		// save, so the bonus panel stays hidden from then on.
		coins += coin;
	
		string name = Shifr.Encrypt("coins", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		string nameval = Shifr.Encrypt(coins.ToString(), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		PlayerPrefs.SetString(name,nameval);
		PlayerPrefs.Save ();
		coin=0;
	}
	public static void GetBalance()
	{
		// If the key is absent, coins keeps its current value. Convert.ToInt32 throws if the
		// decrypted text is not an integer.
		string name = Shifr.Encrypt("coins", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		if (PlayerPrefs.HasKey (name)) {
			coins = Convert.ToInt32 (Shifr.Decrypt (PlayerPrefs.GetString (name), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
		}
	}
	public static void SetBalance()
	{
		string name = Shifr.Encrypt("coins", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		string nameval = Shifr.Encrypt(coins.ToString(), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
		PlayerPrefs.SetString(name,nameval);
		PlayerPrefs.Save ();
	}
}
