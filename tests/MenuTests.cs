/*
 * Covers the menu and helper components: the color picker, the drifting background, the arrow, the
 * animation loop, the quit button and the ad helpers. Capture swaps Console.Out for a StringWriter
 * around an action, so logged text can be compared as a string. Most facts begin with
 * Application.LoadLevel(0).
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MenuTests
{
    /// <summary>What the action writes with Debug.Log.</summary>
    internal static string Capture(Action action)
    {
        // The previous writer is restored in finally, so an action that throws does not leave
        // later output going to this StringWriter.
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void SlidersSetOneChannelOfTheRendererOrElseTheLight()
    {
        Application.LoadLevel(0);
        var body = new GameObject("body");
        var renderer = body.AddComponent<Renderer>();
        var picker = body.AddComponent<ChangeColor>();
        // Each setter replaces one channel and keeps alpha at 1. On an object with a Light and no
        // Renderer, the light is changed instead, so setting green to 0 turns white into
        // (1,0,1,1).
        picker.SetRed(0.2f);
        picker.SetGreen(0.4f);
        picker.SetBlue(0.6f);
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1), renderer.material.color);
        // Value-changed and pointer-click events must leave alpha at 1.
        picker.OnValueChanged(0, 3);
        picker.OnPointerClick(new PointerEventData());
        Assert.Equal(1, renderer.material.color.a);

        var lamp = new GameObject("lamp");
        var light = lamp.AddComponent<Light>();
        lamp.AddComponent<ChangeColor>().SetGreen(0);
        Assert.Equal(new Color(1, 0, 1, 1), light.color);
    }

    [Fact]
    public void MenuBackgroundDriftsAndTurnsEveryFourSeconds()
    {
        Application.LoadLevel(0);
        var background = new GameObject("background");
        var effect = background.AddComponent<CameraEffect>();
        effect.sr = background.AddComponent<SpriteRenderer>();
        effect.sprites = Enumerable.Range(0, 4).Select(i => new Sprite()).ToArray();
        // During the first second the background moves +0.2 in x. From the fifth to the sixth
        // second it moves -0.2, so its direction has turned by then, and the shown sprite is
        // always one of the four.
        Level.Run(1);
        Assert.Equal(0.2f, background.transform.position.x, 3);
        Level.Run(4);
        var x = background.transform.position.x;
        Level.Run(1);
        Assert.Equal(x - 0.2f, background.transform.position.x, 3);
        Assert.Contains(effect.sr.sprite, effect.sprites);
    }

    [Fact]
    public void ArrowFacesItsTargetWithoutPitching()
    {
        Application.LoadLevel(0);
        var arrow = new GameObject("arrow").AddComponent<ArrowLook>();
        arrow.target = new GameObject("parking").transform;
        // The target is at (5,3,5) and the arrow at the origin. Ignoring the height of 3 gives a
        // facing of (0.707, 0, 0.707): 45 degrees with no pitch.
        arrow.target.position = new Vector3(5, 3, 5);
        Engine.Frame(0.05f);
        var forward = arrow.transform.forward;
        Assert.Equal(0, forward.y, 3);
        Assert.Equal(0.707f, forward.x, 3);
        Assert.Equal(0.707f, forward.z, 3);
    }

    [Fact]
    public void AnimationLoopKeepsItsClipPlaying()
    {
        Application.LoadLevel(0);
        var looped = new GameObject("flag");
        var animation = looped.AddComponent<Animation>();
        looped.AddComponent<AnimationLoop>();
        Engine.Frame(0.05f);
        Assert.True(animation.isPlaying);
    }

    [Fact]
    public void QuitButtonAsksTheApplicationToQuit()
    {
        new GameObject("menu").AddComponent<ApplicationManager>().Quit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void AdsAlternateNetworksByLevelParityOnAndroidOnly()
    {
        // Off Android nothing is logged. On Android, the even level 2 shows AdMob and sets
        // togle_Admob to 1, and level 4 then logs nothing. The odd level 3 shows Leadbolt once, a
        // repeat logs nothing, and ResetToggles enables Leadbolt again.
        AdsTest.ResetToggles();
        Application.platform = RuntimePlatform.WindowsEditor;
        Assert.Equal("", Capture(AdsTest.Toggle_ads));

        Application.platform = RuntimePlatform.Android;
        Application.LoadLevel(2);
        Assert.Contains("AdMob interstitial", Capture(AdsTest.Toggle_ads));
        Assert.Equal(1, PlayerPrefs.GetInt("togle_Admob"));
        Application.LoadLevel(4);
        Assert.Equal("", Capture(AdsTest.Toggle_ads));
        Application.LoadLevel(3);
        Assert.Contains("Leadbolt ad " + AdsTest.LeadboltIntertestialID, Capture(AdsTest.Toggle_ads));
        Assert.Equal("", Capture(AdsTest.Toggle_ads));
        AdsTest.ResetToggles();
        Assert.Contains("Leadbolt ad", Capture(AdsTest.Toggle_ads));
        // The platform is static, so it is restored to the editor to keep it from leaking into
        // other facts.
        Application.platform = RuntimePlatform.WindowsEditor;
    }

    [Fact]
    public void VideoAdsShowOnlyOnceTheirNetworkIsReady()
    {
        Application.LoadLevel(0);
        var host = new GameObject("ads").AddComponent<ApplicationManager>();
        var waiting = Capture(() =>
        {
            // Both coroutines wait for their network, so half a second without initialization
            // shows nothing.
            host.StartCoroutine(AdsTest.displayunityads());
            host.StartCoroutine(AdsTest.DisplayColonyAds());
            Level.Run(0.5f);
        });
        Assert.DoesNotContain("show", waiting);
        Assert.DoesNotContain("video", waiting);

        var unity = Capture(() =>
        {
            // Initializing Unity Ads releases only its own coroutine. The AdColony video follows
            // once InitializeAdsColony runs.
            AdsTest.InitializeUnityAds(true);
            Level.Run(0.1f);
        });
        Assert.Contains("Unity Ads show", unity);
        Assert.DoesNotContain("video", unity);
        Assert.Contains("AdColony video " + AdsTest.ZoneID, Capture(() =>
        {
            AdsTest.InitializeAdsColony();
            Level.Run(0.1f);
        }));
    }
}
