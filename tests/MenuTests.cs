/*
 * Drives the menus and the loading screen with player commands and waits. It then checks the
 * loaded scene, what Player.Look reports, and the positions, sprites and stored prefs that result.
 * Each test opens with Menu or a direct EngineHost.Start. A Restart partway through begins a new
 * run that keeps only PlayerPrefs, which is how the tests check that settings persist. Waits
 * advance engine time, so the intervals between them pin the slide and load timings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashLoadsGameStart()
    {
        // Start loads the splash itself, and a single wait of 0.02 s is already enough for it to
        // hand over to GameStart.
        EngineHost.Start("Splash");
        Assert.Equal("Splash", Application.loadedLevelName);
        Wait(0.02f);
        Assert.Equal("GameStart", Application.loadedLevelName);
        Assert.Contains("buttons: Start, Help, Settings, Exit", Player.Look());
    }

    [Fact]
    public void StartMenuLeadsToLevelSelectHelpAndExit()
    {
        Menu();
        Do("press Start");
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Do("press Back");
        // Help is pressed inside Output because the page's analytics line is read from the
        // console, not from Look.
        string output = Output(() => Do("press Help"));
        Assert.Equal("help", Application.loadedLevelName);
        Assert.Contains("Analytics: On Page / How To Play", output);
        Do("press Back");
        Assert.Equal("GameStart", Application.loadedLevelName);
        // Music is already on from Restart, and this press leaves it on; the second run below
        // shows that the same press before the panel opens changes nothing.
        Do("press MusicButton");
        Assert.True(GameData.isMusicOn);
        Do("press Exit");
        Assert.True(EngineHost.quitRequested);
    }

    [Fact]
    public void SettingsPanelSwitchesMusicAndSoundAndKeepsThem()
    {
        Menu();
        Transform panel = GameObject.Find("SettingPanel").transform;
        // The panel rests 600 units down and reaches zero within 0.5 s of pressing Settings.
        Assert.Equal(-600, panel.localPosition.y);
        Do("press Settings");
        Wait(0.5f);
        Assert.Equal(Vector3.zero, panel.localPosition);
        Do("press MusicButton", "press SoundButton");
        Assert.DoesNotContain("Music", Sounds());
        Assert.False(Find<SoundButton>("MusicButton").openSprite.enabled);
        Do("press Settings");
        Wait(0.5f);
        // The slide back ends only close to -600, hence the comparison to three digits.
        Assert.Equal(-600, panel.localPosition.y, 3);

        // Restart keeps PlayerPrefs, so both switches come back off in the new run.
        Restart();
        Menu();
        Assert.False(GameData.isMusicOn);
        Assert.False(GameData.isSoundOn);
        Assert.DoesNotContain("Music", Sounds());
        Assert.False(Find<SoundButton>("SoundButton").openSprite.enabled);
        Do("press MusicButton");
        // Sounds trimmed and given one space equals "sounds: " only when nothing is listed after
        // the label, so the press on the still hidden panel turned no music on.
        Assert.Equal("sounds: ", Sounds().Trim() + " ");
        Do("press Settings");
        Wait(0.5f);
        Do("press MusicButton");
        Assert.Contains("Music", Sounds());
    }

    [Fact]
    public void Tk2dPagesSlideAndSwitchMusic()
    {
        Menu();
        Assert.Contains("Music", Sounds());
        // After 0.2 s the Setting page is between its ends. After 0.6 s it sits at the origin,
        // while GameStart is parked at y 10000.
        Do("press SettingButton");
        Wait(0.2f);
        Assert.InRange(GameObject.Find("Setting").transform.position.x, 1, 799);
        Wait(0.4f);
        Assert.Equal(Vector3.zero, GameObject.Find("Setting").transform.position);
        Assert.Equal(10000, GameObject.Find("GameStart").transform.position.y);
        Assert.Equal("t_on", Find<tk2dSprite>("MusicSwitch").spriteName);
        Do("press MusicSwitch");
        Assert.Equal("t_off", Find<tk2dSprite>("MusicSwitch").spriteName);
        Assert.DoesNotContain("Music", Sounds());
        // The switch is stored as the string "False" under GameMusic, not as an int.
        Assert.Equal("False", PlayerPrefs.GetString("GameMusic"));
        Do("press Back");
        Wait(0.1f);
        Assert.Equal(Vector3.zero, GameObject.Find("GameStart").transform.position);
        Assert.Equal(10000, GameObject.Find("Setting").transform.position.y);

        Restart();
        Menu();
        Assert.DoesNotContain("Music", Sounds());
        // LoadPage opens the Setting page directly, and its switch shows the stored off state.
        SceneCtrl.LoadPage("Setting");
        Wait(0.1f);
        Assert.Equal(Vector3.zero, GameObject.Find("Setting").transform.position);
        Assert.Equal("t_off", Find<tk2dSprite>("MusicSwitch").spriteName);
        Do("press MusicSwitch");
        Assert.Contains("Music", Sounds());
    }

    [Fact]
    public void LevelSelectShowsNumbersLocksAndStars()
    {
        // Set before the menu opens: level 2 is unlocked with two stars, which the second tile
        // shows as two lit stars and one dark.
        PlayerPrefs.SetInt("level2", 1);
        PlayerPrefs.SetInt("levelstars2", 2);
        Menu();
        Do("press Start");
        Wait(0.1f);
        LevelButton first = Find<LevelButton>("Level_0"), second = Find<LevelButton>("Level_1"), twelfth = Find<LevelButton>("Level_11");
        Assert.Equal(1, first.level);
        // For level 1 the parent of the first digit image is hidden. Level 12 shows it, with the
        // sprites "1" and "2".
        Assert.False(first.levelNumImage[0].rectTransform.parent.gameObject.activeSelf);
        Assert.Equal(new[] { "1", "2" }, twelfth.levelNumImage.Select(i => i.sprite.name));
        Assert.True(twelfth.levelNumImage[0].rectTransform.parent.gameObject.activeSelf);
        Assert.Equal(new[] { "t_star", "t_star", "t_star_dark" }, new[] { second.star1, second.star2, second.star3 }.Select(s => s.sprite.name));
        Assert.False(twelfth.isunlock);
        Assert.Equal(Vector3.one, twelfth.lockLevel.rectTransform.localScale);
        Assert.Equal("25", GameObject.Find("LevelK2").GetComponentInChildren<tk2dTextMesh>().shownText);
        // Level_2 is the third tile, level 3, which is still locked, so the menu stays. Level_1 is
        // level 2, and it loads Scene with that level's prefab.
        Do("press Level_2");
        Wait(2);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
        Do("press Level_1");
        Wait(2);
        Assert.Equal("Scene", Application.loadedLevelName);
        Assert.Equal(2, GameData.nowLevel);
        Assert.NotNull(GameObject.Find("Level2(Clone)"));
    }

    [Fact]
    public void LoadingScreenFillsCallsBackAndGoes()
    {
        Menu();
        bool called = false;
        // The overlay outlives the scene change: help is loaded by 1.3 s, but Loading(Clone) is
        // still present.
        Loading.LoadScene("help", LoadingType.Normal, () => called = true, 0.5f, true);
        Wait(0.1f);
        Text percent = Find<Text>("Percent");
        Wait(1.2f);
        Assert.Equal("help", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Loading(Clone)"));
        Wait(0.5f);
        // At 1.8 s the text reads between 20% and 40%.
        Assert.InRange(int.Parse(percent.text.TrimEnd('%')), 20, 40);
        Transform spinner = GameObject.Find("Spinner").transform;
        float turned = spinner.localEulerAngles.z;
        Wait(0.2f);
        Assert.NotEqual(turned, spinner.localEulerAngles.z);
        // A sample taken from the spinner is a multiple of 45 degrees, and the angle has changed
        // 0.2 s later.
        Assert.Equal(0, turned % 45, 2);
        // The callback has not run at 2.0 s. By 2.6 s it has run and the text reads 100%, and 0.2
        // s after that the overlay is gone.
        Assert.False(called);
        Wait(0.6f);
        Assert.True(called);
        Assert.Equal("100%", percent.text);
        Wait(0.2f);
        Assert.Null(GameObject.Find("Loading(Clone)"));

        // ChangeScene goes through the Loading scene. Arriving in Level1 changes nowLevel from 5
        // to 1, and the plane exists there.
        GameData.nowLevel = 5;
        LoadingCtrl.ChangeScene("Level1");
        Wait(0.02f);
        Assert.Equal("Loading", Application.loadedLevelName);
        Wait(1);
        Assert.Equal("Level1", Application.loadedLevelName);
        Wait(0.1f);
        Assert.Equal(1, GameData.nowLevel);
        Assert.NotNull(Plane);
    }
}
