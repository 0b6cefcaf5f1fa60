using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The About screen: asks forAbout for the studio's projects and shows each one, its icon and its
/// banner, once both have arrived. A pressed project opens its link; back returns to the Menu.
/// </summary>
public class About : MonoBehaviour
{
    public RectTransform element;
    public RectTransform panel;
    int count;

    void Start()
    {
        forAbout.isabout = true;
    }

    void Update()
    {
        // One project a frame, in the list's order; a project whose pictures are still loading waits.
        if (count < forAbout.count && forAbout.icon_tex[count] != null && forAbout.baner_tex[count] != null)
        {
            RectTransform row = Instantiate<RectTransform>(element);
            row.SetParent(panel);
            row.localScale = new Vector3(1f, 1f, 1f);
            row.gameObject.SetActive(true);
            RawImage[] images = row.GetComponentsInChildren<RawImage>();
            images[0].texture = forAbout.icon_tex[count];
            images[1].texture = forAbout.baner_tex[count];
            count++;
        }
    }

    public void PressProject(int number)
    {
        Application.OpenURL(forAbout.link[number]);
    }

    public void PressBack()
    {
        SceneManager.LoadScene("Menu");
    }
}
