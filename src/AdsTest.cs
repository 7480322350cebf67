/*
 * Static helpers that set up and show interstitial, audio and video ads through several ad SDK
 * classes, with their ids held in public static strings. Toggle_ads alternates between two ad
 * sources by scene index parity and uses two PlayerPrefs flags so the same source is not shown
 * twice in a row; ResetToggles clears both flags. The two display coroutines poll once per frame
 * until an ad is ready, so they do nothing unless a MonoBehaviour runs them with StartCoroutine.
 */
using System.Collections;

using UnityEngine;

using UnityEngine.Advertisements;


public class AdsTest
{

    public static string UnityAdsId = "UNITY_ADS_GAME_ID";
    public static string LeadboltIntertestialID = "LEADBOLT_INTERSTITIAL_SECTION_ID";
    public static string LeatboltAudioAd = "LEADBOLT_AUDIO_SECTION_ID";
    public static string LeatboltAlertID = "LEADBOLT_ALERT_SECTION_ID";
    public static string AppID = "ADCOLONY_APP_ID";
    public static string Appversion = "1.01";
    public static string ZoneID = "ADCOLONY_ZONE_ID";

    void Start()
    {

    }

    public static void ShowAlertAd()
    {
        // Loads a display ad for the alert section; ShowLeadboltIntertestial follows the same two
        // steps with the interstitial section id.
        AdController.initAdWithSectionId(LeatboltAlertID, AdController.TYPE_DISPLAY);
        AdController.loadAd();
    }
    // chartboost ads code
    public static void InitializeChartboost()
    {

        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);

    }
    public static void ShowChatboost()
    {

        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);


    }
    // ad colony code

    public static void InitializeAdsColony()
    {

        // DisplayColonyAds later polls and shows the same ZoneID that is configured here.
        AdColony.Configure(AdsTest.Appversion, AdsTest.AppID, new string[] { AdsTest.ZoneID });


    }
    //  Unity ads code

    public static void InitializeUnityAds(bool testmode)
    {
        Advertisement.Initialize(AdsTest.UnityAdsId, testmode);
    }

    public static void ResetToggles()
    {
        PlayerPrefs.SetInt("togle_Leatbolt", 0);
        PlayerPrefs.SetInt("togle_Admob", 0);
    }

    public static void Toggle_ads()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Even scene indexes take the AdmobAd branch and odd ones the Leadbolt branch; for
            // example, level 3 gives 3 % 2 = 1, so Leadbolt is shown if its flag is 0.
            if (Application.loadedLevel % 2 == 0)
            {
                if (PlayerPrefs.GetInt("togle_Admob") == 0)
                {
                    AdmobAd.Instance().LoadInterstitialAd(false);
                    // Setting this flag and clearing the other one skips later even-level calls
                    // until an odd-level call has shown the other source.
                    PlayerPrefs.SetInt("togle_Admob", 1);
                    PlayerPrefs.SetInt("togle_Leatbolt", 0);
                }
            }
            else
            {
                if (PlayerPrefs.GetInt("togle_Leatbolt") == 0)
                {
                    AdsTest.ShowLeadboltIntertestial();
                    PlayerPrefs.SetInt("togle_Leatbolt", 1);
                    PlayerPrefs.SetInt("togle_Admob", 0);
                }
            }
        }
    }
    public static void ShowLeadboltIntertestial()
    {
        AdController.initAdWithSectionId(LeadboltIntertestialID, AdController.TYPE_DISPLAY);
        AdController.loadAd();
    }
    public static void ShowLeadboltAudioAD()
    {
        AdController.initAdWithSectionId(LeatboltAudioAd, AdController.TYPE_AUDIO);
        AdController.loadAudioAd();

    }

    public static IEnumerator displayunityads()
    {
        // Wait until the ad is ready
        while (!Advertisement.IsReady())
        {
            // Yielding null resumes the loop on the next frame; if no ad ever becomes ready, the
            // coroutine never finishes.
            yield return null;
        }

        // Show the ad:
        Advertisement.Show();
    }
    public static IEnumerator DisplayColonyAds()
    {
        // Polls the configured zone every frame in the same way; it shows nothing until a video is
        // available.
        while (!AdColony.IsVideoAvailable(AdsTest.ZoneID))
        {
            yield return null;
        }

        AdColony.ShowVideoAd(AdsTest.ZoneID);

    }

}
