using UnityEngine;

/// <summary>
/// Colour tables of the figures' boots, hair, skin, shorts, shirt and number, indexed by the
/// choices that Shop saves. The art is a placeholder: plain colours, distinct within each table.
/// </summary>
public class Skins {

    public static Color[] clBootsStatic = Palette(11, 0);
    public static Color[] clHairStatic = Palette(11, 1);
    public static Color[] clSkinsStatic = Palette(20, 2);
    public static Color[] clPantsStatic = Palette(27, 0);
    public static Color[] clBodyStatic = Palette(27, 9);
    public static Color[] clNumberStatic = Palette(27, 18);

    // Colour i has red, green and blue each at 0, 0.5 or 1, so 27 colours differ from each other.
    static Color[] Palette(int count, int shift)
    {
        Color[] colors = new Color[count];
        for (int i = 0; i < count; i++)
        {
            int k = (i + shift) % 27;
            colors[i] = new Color(k % 3 / 2f, k / 3 % 3 / 2f, k / 9 / 2f, 1f);
        }
        return colors;
    }
}
