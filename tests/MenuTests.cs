/*
 * Drives the menu scene through Play's Start and Do helpers, tapping its buttons and keys, and
 * checks the saved prefs, what each screen shows, the ad and event lines printed to the output,
 * and the showroom camera and loading spinner over waited frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// Scene 0: MainMenuManager, CamRotate and CircularProgressBar, through the menu's buttons.
public class MenuTests
{
    [Fact]
    public void SoundTogglesThePrefSpriteVolumeAndPause()
    {
        Start("tap Sound");
        // A Sound pref of 0 is the muted state, with the muted sprite, volume 0 and the listener
        // paused; a second tap restores all three.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("Sound Muted", Get<Image>("Sound").sprite.name);
        Assert.True(AudioListener.volume == 0f && AudioListener.pause);
        Do("tap Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("Sound On", Get<Image>("Sound").sprite.name);
        Assert.True(AudioListener.volume == 1f && !AudioListener.pause);
    }

    [Fact]
    public void SettingsOpensWithAnInterstitialAndOkClosesIt()
    {
        string output = Start("tap Settings");
        Assert.Contains("AdMob interstitial", output);
        Assert.True(Get<Transform>("Menu Canvas").Find("Settings").gameObject.activeSelf);
        Do("tap OK");
        Assert.False(Get<Transform>("Menu Canvas").Find("Settings").gameObject.activeSelf);
    }

    [Fact]
    public void EscapeTogglesTheQuitPromptOnlyOnTheMainScreen()
    {
        // Escape opens and closes the quit prompt on the main screen but opens nothing on the
        // vehicle or level screens; Yes prints the quit line.
        Start("key Escape");
        Assert.True(Shown("Quit"));
        Do("key Escape");
        Assert.False(Shown("Quit"));
        Do("key Escape\ntap No");
        Assert.False(Shown("Quit"));
        Do("tap Start\nkey Escape");
        Assert.False(Shown("Quit"));
        Do("tap Play\nkey Escape");
        Assert.False(Shown("Quit"));
        Assert.Contains("The game quits.", Start("key Escape\ntap Yes"));
    }

    [Fact]
    public void VehicleScreenBrowsesTheTwoVehicles()
    {
        // With 500 cash against tractor B's $1000, B shows as locked with no Purchase button and
        // Play disabled; a second Next stays on B, the last of the two.
        string output = Start("tap Start", ("Cash", 500), ("0", 1));
        Assert.True(Shown("Vehicles") && Shown("Tractor A") && Shown("Next"));
        Assert.False(Shown("Previous") || Shown("Locked") || Shown("Purchase"));
        Assert.True(Get<Button>("Play").interactable);
        output = Do("tap Next\ntap Next");
        Assert.True(Shown("Tractor B") && Shown("Previous") && Shown("Locked"));
        Assert.False(Shown("Tractor A") || Shown("Next") || Shown("Purchase"));
        Assert.Equal("$1000", Get<Text>("Price").text);
        Assert.False(Get<Button>("Play").interactable);
        Assert.Contains("Play is not interactable", Do("tap Play"));
        output += Do("tap Previous\ntap Next");
        // Across the four browsing taps, Next, Next, Previous and Next, exactly one interstitial
        // is printed; the first Start's output was overwritten.
        Assert.Equal(1, Count(output, "HeyZap interstitial"));
        Start("tap Start", ("Active Helicopter", 1));
        Assert.True(Shown("Tractor B") && !Shown("Tractor A"));
    }

    [Fact]
    public void PurchaseBuysTheVehicleAndPlayWorks()
    {
        Start("tap Start\ntap Next", ("Cash", 1500));
        Assert.True(Shown("Purchase"));
        Do("tap Purchase");
        // 1500 less the $1000 price leaves 500, and pref "1", read with a default of 1, turns 0 to
        // mark B as bought.
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("$500", Get<Text>("Cash").text);
        Assert.Equal(0, PlayerPrefs.GetInt("1", 1));
        Assert.False(Shown("Locked") || Shown("Purchase"));
        Do("tap Play");
        Assert.True(Shown("Levels"));
        // Play saves the shown vehicle's index as Active Helicopter.
        Assert.Equal(1, PlayerPrefs.GetInt("Active Helicopter"));
    }

    [Fact]
    public void LevelPagesShowOnlyTheirLevels()
    {
        Start("tap Start\ntap Play");
        // Pages hold three levels each, 1 to 3, 4 to 6 and 7 to 9, and the last holds only level
        // 10; the background's number follows the page, and Previous and Next hide at the ends.
        Assert.True(Shown("Level 1") && Shown("Level 3") && !Shown("Level 4") && !Shown("Levels Previous"));
        Do("tap \"Levels Next\"");
        Assert.True(Shown("Level 4") && Shown("Level 6") && !Shown("Level 1"));
        Assert.Equal("Levels Background 2", Get<Image>("Levels").sprite.name);
        Do("tap \"Levels Next\"\ntap \"Levels Next\"");
        Assert.True(Shown("Level 10") && !Shown("Level 7") && !Shown("Level 9") && !Shown("Levels Next"));
        Assert.Equal("Levels Background 4", Get<Image>("Levels").sprite.name);
        Do("tap \"Levels Previous\"");
        Assert.True(Shown("Level 7") && Shown("Level 9") && !Shown("Level 10") && Shown("Levels Next"));
    }

    [Fact]
    public void LevelOneAndTwoLoadTheFieldAndLevelThreeDoesNothing()
    {
        Start("tap Start\ntap Play\ntap \"Level 3\"");
        Assert.True(Shown("Levels"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        GameObject loading = Get<Transform>("Menu Canvas").Find("Loading").gameObject;
        Do("tap \"Level 2\"");
        Assert.True(loading.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        // Level 3 left the Level pref at 0, while Level 2 saves 2 yet loads build index 1, where a
        // RiceManager is found.
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<RiceManager>());
    }

    [Fact]
    public void BackButtonsReturnToTheMainScreen()
    {
        Start("tap Start\ntap \"Vehicles Back\"");
        Assert.True(Shown("Main") && !Shown("Vehicles") && !Shown("Showroom Camera"));
        string output = Do("tap Start\ntap Play\ntap \"Levels Back\"");
        Assert.True(Shown("Main") && !Shown("Levels"));
        Assert.Contains("AdMob interstitial", output);
    }

    [Fact]
    public void LinksPrintTheirAddresses()
    {
        string output = Start("tap Rate\ntap \"More Games\"\ntap Facebook\ntap Google+\ntap Twitter");
        // Each link tap prints the address it would open, and Rate also sends a rate event.
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.farm.simulator", output);
        Assert.Contains("FB event fb_mobile_rate fb_description=Rate Game' Rate Button Click", output);
        Assert.Contains("Open URL: https://play.google.com/store/apps/developer?id=Example+Studios", output);
        Assert.Contains("Open URL: https://www.facebook.com/examplegamesstudio/", output);
        Assert.Contains("Open URL: https://plus.google.com/u/1/000000000000000000000", output);
        Assert.Contains("Open URL: https://twitter.com/ExampleGames1", output);
    }

    [Fact]
    public void ShowroomCameraOrbitsTheSavedVehicle()
    {
        Start("tap Start", ("Active Helicopter", 1), ("1", 0));
        Transform camera = Get<Transform>("Showroom Camera"), target = Get<Transform>("Tractor B");
        // The starting distance is kept so the orbit can be checked after three seconds: the
        // camera must have moved over 2 units, stayed within 0.5 of that distance and still face
        // the tractor, its unit direction within 0.05 of its forward.
        float distance = Vector3.Distance(camera.position, target.position);
        Vector3 start = camera.position;
        Do("wait 3");
        Vector3 toTarget = target.position - camera.position;
        Assert.True(Vector3.Distance(start, camera.position) > 2f);
        Assert.True(Math.Abs(toTarget.magnitude - distance) < 0.5f);
        Assert.True(Vector3.Distance(toTarget * (1f / toTarget.magnitude), camera.forward) < 0.05f);
    }

    [Fact]
    public void SpinnerFillsOverItsTimeEachTimeItIsShown()
    {
        Start();
        GameObject loading = Get<Transform>("Menu Canvas").Find("Loading").gameObject;
        loading.SetActive(true);
        Image spinner = loading.transform.Find("Spinner").GetComponent<Image>();
        Do("wait 1");
        // The fill reaches 0.5 after 1 s, fitting a fill over 2 s; by 2.5 s the Image clamps it at
        // 1, and hiding then showing the panel resets it to 0 before any frame runs.
        Assert.Equal(0.5f, spinner.fillAmount, 2);
        Do("wait 1.5");
        Assert.Equal(1f, spinner.fillAmount);
        loading.SetActive(false);
        loading.SetActive(true);
        Assert.Equal(0f, spinner.fillAmount);
    }
}
