/*
 * Holds static ad network and Unity IDs plus a rating URL, which are read as GameIds fields
 * without an instance.
 */
using UnityEngine;


public class GameIds : MonoBehaviour
{
    public static string admobBannerId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
    public static string admobInterstitialId = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
    public static string unityId = "YOUR_UNITY_GAME_ID";
    public static string rateusUrl = "";         //your game url

    void Start()
    {

    }
}
