/*
 * Colors the opponent's figure once in Start from the appearance indices held in server's static
 * fields, looking each up in the Skins color tables. Forms 3 and 4 use dedicated body sprites, and
 * every other form is drawn by tinting the body.
 */
using UnityEngine;
using UnityEngine.UI;

public class Opponent : MonoBehaviour {

    Animator anim;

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

    // Use this for initialization
    void Start () {
        // Both branches pick the same entry, because the else branch runs only when server.boots
        // is 0. The hair and skin checks below behave the same way.
        if (server.boots != 0)
        {
            imgBoots.color = Skins.clBootsStatic[server.boots];
            imgBoots1.color = Skins.clBootsStatic[server.boots];
        }
        else
        {
            imgBoots.color = Skins.clBootsStatic[0];
            imgBoots1.color = Skins.clBootsStatic[0];
        }

        if (server.hair != 0)
        {
            imgHair.color = Skins.clHairStatic[server.hair];
        }
        else
        {
            imgHair.color = Skins.clHairStatic[0];
        }

        if (server.skin != 0)
        {
            imgFoot.color = Skins.clSkinsStatic[server.skin];
            imgFoot1.color = Skins.clSkinsStatic[server.skin];
            imgHead.color = Skins.clSkinsStatic[server.skin];
            imgHand.color = Skins.clSkinsStatic[server.skin];
            imgHand1.color = Skins.clSkinsStatic[server.skin];
        }
        else
        {
            imgFoot.color = Skins.clSkinsStatic[0];
            imgFoot1.color = Skins.clSkinsStatic[0];
            imgHead.color = Skins.clSkinsStatic[0];
            imgHand.color = Skins.clSkinsStatic[0];
            imgHand1.color = Skins.clSkinsStatic[0];
        }

        // Forms 3 and 4 put the belg or horvat sprites on both body images and take only the pants
        // tint from the table.
        if (server.formob == 3)
        {
            imgPants.color = Skins.clPantsStatic[server.formob];
            imgBody.color = new Color(255f, 255f, 255f, 1f);
            imgBody.sprite = belg;
            imgBody1.color = new Color(255f, 255f, 255f, 1f);
            imgBody1.sprite = belg1;
        }
        else if (server.formob == 4)
        {
            imgPants.color = Skins.clPantsStatic[server.formob];
            imgBody.color = new Color(255f, 255f, 255f, 1f);
            imgBody.sprite = horvat;
            imgBody1.color = new Color(255f, 255f, 255f, 1f);
            imgBody1.sprite = horvat1;
        }
        else
        {
            // Any other form index tints the body and pants from the tables. The number image is
            // not recolored here, unlike in Player.
            imgBody.color = Skins.clBodyStatic[server.formob];
            imgPants.color = Skins.clPantsStatic[server.formob];
            imgBody1.color = Skins.clBodyStatic[server.formob];
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
