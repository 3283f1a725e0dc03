// Stand-ins for the outside packages that the scripts call, none of which a registry serves:
// the Facebook SDK's app events, the AdMob and HeyZap ad wrappers (they print the interstitial that
// they would show), the Standard Assets input helper, the car controller's script and skidmarks,
// and the minimap item.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class AppEventParameterName
    {
        public const string Description = "fb_description";
    }

    public static class FB
    {
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Console.WriteLine("FB event " + logEvent + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value))));
        }
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) { return Input.GetAxis(name); }
    }
}

public class AdmobManager
{
    public static readonly AdmobManager Instance = new AdmobManager();
    public void ShowAdMobInterstitial() { Console.WriteLine("AdMob interstitial " + GameIds.admobInterstitialId); }
}

public class HeyZapAdscCall
{
    public static readonly HeyZapAdscCall Instance = new HeyZapAdscCall();
    public void ShowHeyzapInterstitialAd() { Console.WriteLine("HeyZap interstitial"); }
}

public class RCC_CarControllerV3 : MonoBehaviour { }

public class RCC_Skidmarks : MonoBehaviour
{
    public struct Mark
    {
        public Vector3 position, normal;
        public float intensity;
        public int previous;
    }

    public readonly List<Mark> marks = new List<Mark>();

    // Keeps the mark, linked to the one before it in its trail (-1 starts a trail); returns its index.
    public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
    {
        marks.Add(new Mark { position = pos, normal = normal, intensity = intensity, previous = lastIndex });
        return marks.Count - 1;
    }
}

public class bl_MiniMapItem : MonoBehaviour
{
    public float Size = 10f;
    public bool hidden;
    public void HideItem() { hidden = true; }
}
