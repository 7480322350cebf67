// Stand-ins for the ad SDKs (Leadbolt's AdController, Chartboost, AdColony, AdMob, Unity Ads), not
// their code: each logs the request with Debug.Log and shows nothing.
using System.Collections.Generic;
using UnityEngine;

public static class AdController
{
    public const int TYPE_DISPLAY = 0;
    public const int TYPE_AUDIO = 1;
    static string section;

    public static void initAdWithSectionId(string sectionId, int type) => section = sectionId;
    public static void loadAd() => Debug.Log("Leadbolt ad " + section);
    public static void loadAudioAd() => Debug.Log("Leadbolt audio ad " + section);
}

public static class AdColony
{
    static readonly HashSet<string> zones = new HashSet<string>();

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        zones.UnionWith(zoneIds);
        Debug.Log("AdColony configure " + appId);
    }

    public static bool IsVideoAvailable(string zoneId) => zones.Contains(zoneId);
    public static void ShowVideoAd(string zoneId) => Debug.Log("AdColony video " + zoneId);
}

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() => instance;
    public void LoadInterstitialAd(bool display) => Debug.Log("AdMob interstitial");
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) => Debug.Log("Chartboost cache");
        public static void showInterstitial(CBLocation location) => Debug.Log("Chartboost show");
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static void Initialize(string appId, bool testMode)
        {
            initialized = true;
            Debug.Log("Unity Ads initialize " + appId);
        }

        /// <summary>
        /// Reports ready as soon as Initialize has run, unlike Unity Ads, which reports ready only
        /// once an ad has loaded.
        /// </summary>
        public static bool IsReady() => initialized;
        public static void Show() => Debug.Log("Unity Ads show");
    }
}
