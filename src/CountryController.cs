using UnityEngine;

/// <summary>
/// The 24 countries a player can play for, in the order that Registration scrolls through and that
/// server.countrycodestatic follows, with their flags, and the flags of the player and the opponent.
/// </summary>
public class CountryController : MonoBehaviour {

    public static string[] countryArraystatic = { "France", "Romania", "Albania", "Switzerland", "England", "Russia", "Wales", "Slovakia", "Germany", "Ukraine", "Poland", "Northern Ireland", "Spain", "Czech Republic", "Turkey", "Croatia", "Belgium", "Italy", "Republic of Ireland", "Sweden", "Portugal", "Iceland", "Austria", "Hungary" };
    public string[] countryArray = countryArraystatic;
    // The art is a placeholder: a blank sprite named after each country.
    public static Sprite[] spFlegstatic = Flags();

    public static Sprite spflag;
    public static Sprite spflagopponent;
    // Menu.Start sets isdata for a registered player; Registration sets isdatareg after saving.
    public static bool isdata;
    public static bool isdatareg;

    static Sprite[] Flags()
    {
        Sprite[] flags = new Sprite[countryArraystatic.Length];
        for (int i = 0; i < flags.Length; i++)
        {
            flags[i] = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0, 0), 1);
            flags[i].name = "flag " + countryArraystatic[i];
        }
        return flags;
    }

    void Update () {
        if (isdata)
        {
            isdata = false;
            spflag = spFlegstatic[Menu.numcountry];
        }
        if (isdatareg)
        {
            isdatareg = false;
            string countryn = Shifr.Encrypt("country", "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256);
            if (PlayerPrefs.HasKey(countryn))
            {
                Menu.numcountry = System.Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(countryn), "sab", "lab", "SHA1", 2, "16CHARSLONG12345", 256));
                spflag = spFlegstatic[Menu.numcountry];
            }
        }
    }
}
