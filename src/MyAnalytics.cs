/*
 * Static analytics hooks whose bodies are empty, so every call returns without effect.
 */
using UnityEngine;

public class MyAnalytics : MonoBehaviour {

    public static void MainAnalytics(string Eventname, string scene)
    {
    }
    public static void BuyProduct(float amount, string itemtype, string itemid, string cartType)
    {
    }
}
