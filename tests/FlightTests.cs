/*
 * Runs the flight game end to end through the GameTest helpers. Each test starts a level with
 * Level, often places the plane with Fly, sends command strings such as "touch", "lift", "down",
 * "up" and "press" through Do, and lets time pass with Wait. It then checks the plane, the HUD,
 * the missions, the menus and the saved PlayerPrefs through handles such as Plane, Ui, Mission and
 * GameData. Several tests call Level again partway through to begin a new case, so each case's
 * asserts depend only on the steps that follow that call.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : GameTest
{
    [Fact]
    public void LevelSpawnsWithItsTimesAndReloads()
    {
        Level(3);
        GameObject first = GameObject.Find("Level3(Clone)");
        Assert.NotNull(first);
        // Mission.time counts down from the level's time, so just after level 3 loads it sits
        // slightly under 170; the 0.2 margin allows for the time the load itself took.
        Assert.InRange(Mission.time, 169.8f, 170);
        Assert.Equal(new[] { 80, 50, 1 }, new[] { Mission.jin, Mission.yin, Mission.tong });
        Assert.Equal(160, LevelTimeManager.GetInstance().GetGameTime(1));
        Load.GetInstance().ReloadLevel();
        Wait(0.2f);
        // The reload destroyed the first clone, and the stub's equality treats a destroyed object
        // as null, so its bool conversion is false.
        Assert.False(first);
        Assert.NotNull(GameObject.Find("Level3(Clone)"));
        Assert.InRange(Mission.time, 169.8f, 170);

        ((GameObject)Resources.Load("Level3")).GetComponentInChildren<WaterAreaControl>().name = "Lake";
        Load.GetInstance().ReloadLevel();
        Wait(0.2f);
        Assert.Null(GameObject.Find("Water"));
        // Both reloads, including the one with the renamed water, must run without the host
        // counting a single exception.
        Assert.Equal(0, EngineHost.exceptionCount);
    }

    [Fact]
    public void DebugVersionDoublesEachLevelsTime()
    {
        Restart(true);
        Level(3);
        LevelTimeManager times = LevelTimeManager.GetInstance();
        // The array steps by 10 from 300, so index 29 holds 300 + 29 × 10 = 590.
        Assert.Equal(new float[] { 300, 310, 320 }, times.gameTimeArray.Take(3));
        Assert.Equal(590, times.gameTimeArray[29]);
        Assert.InRange(Mission.time, 329.8f, 330);
    }

    [Fact]
    public void StickRollsAndTurnsThrottleClimbsWheelsRetract()
    {
        Level();
        Fly(new Vector3(0, 60, 1200), 0);
        // The second touch sits at (-40, -45) from the first, which drags the stick; a yaw of 270
        // to 355 afterwards means the plane turned up to 90 degrees to the left of 0.
        Do("touch 0 200 240", "touch 0 160 195");
        Wait(3);
        Assert.InRange(Plane.transform.localEulerAngles.z, 20, 90);
        Assert.InRange(Plane.transform.eulerAngles.y, 270, 355);
        Assert.Equal(30, Find<Transform>("Horizon").localEulerAngles.z, 1);
        Do("lift 0");
        Wait(2);
        float y = Plane.transform.position.y;
        // This height, taken after the stick is released, is the base for the climb check: holding
        // UpButton for 1.5 s must add more than 5 units.
        Do("down UpButton");
        Wait(1.5f);
        Assert.True(Plane.transform.position.y > y + 5);
        Do("up UpButton");
        // Retracted wheels are hidden by scaling them to zero, so the first wheel's local scale
        // must be exactly zero once the climb ends; the engine pitch must read 1.2 to one decimal
        // place.
        Assert.Equal(Vector3.zero, Plane.wheelList[0].transform.localScale);
        Assert.Equal(1.2f, Plane.flySound.pitch, 1);
    }

    [Fact]
    public void DragStickYawsAndThrottles()
    {
        Level();
        Fly(new Vector3(0, 100, 1200), 0);
        // Pointer 1 presses CtrlBar and then moves 25 units right (680 to 705). That sets
        // barState.x to 1 and puts ctrlBar at local x 300; the later move to y 150 sets barState.y
        // to 1.
        Do("down CtrlBar 1", "touch 1 680 100", "touch 1 705 100");
        Wait(0.02f);
        Assert.Equal(1, Ui.barState.x);
        Assert.Equal(300, Ui.ctrlBar.transform.localPosition.x, 1);
        Wait(2);
        Assert.InRange(Plane.transform.eulerAngles.y, 5, 90);
        Do("touch 1 680 150");
        Wait(0.02f);
        Assert.Equal(1, Ui.barState.y);
        // Releasing both the button and the touch must return barState.x to 0 and put ctrlBar back
        // at its rest height of -140 within half a second.
        Do("up CtrlBar", "lift 1");
        Wait(0.5f);
        Assert.Equal(0, Ui.barState.x);
        Assert.Equal(-140, Ui.ctrlBar.transform.localPosition.y, 0);
    }

    [Fact]
    public void ResetButtonLevelsTheRollInHalfASecond()
    {
        Level();
        Fly(new Vector3(0, 100, 1200), 0);
        // The roll starts at 40. A steady fall over half a second would give 20 at 0.25 s, which
        // is inside the 10 to 30 window, and about level at 0.55 s.
        Plane.transform.rotation = Quaternion.Euler(0, 0, 40);
        Do("press ResetButton");
        Wait(0.25f);
        Assert.InRange(Plane.transform.localEulerAngles.z, 10, 30);
        Wait(0.3f);
        float roll = Plane.transform.localEulerAngles.z;
        // localEulerAngles wraps into 0 to 360, so a roll just below level reads near 360; both
        // ends count as level.
        Assert.True(roll < 1 || roll > 359, "roll " + roll);
    }

    [Fact]
    public void HudCameraWindWaterAndHighFlight()
    {
        Level();
        Fly(new Vector3(0, 160, 1200), 90);
        Wait(0.5f);
        string look = Player.Look();
        Assert.Contains("FLYING SPEED 60 KM/H", look);
        Assert.Contains("FLYING HEIGHT 15", look);
        Assert.Equal(90, Ui.ragder.transform.eulerAngles.z, 0);
        Assert.True(Find<ParticleSystem>("Clouds").isPlaying);
        Assert.Equal(25, Find<ParticleSystem>("Streaks").emissionRate);
        Assert.True(Find<TrailRenderer>("TrailLeft").enabled);
        Vector3 water = GameObject.Find("Water").transform.position;
        Assert.InRange(Plane.transform.position.x - water.x, -100, 100);
        Assert.InRange(Plane.transform.position.z - water.z, -100, 100);
        // ViewButton toggles. The first press parents ThirdCamera to the plane and shows Arrow,
        // and the second press undoes both.
        Do("press ViewButton");
        Assert.Equal(Plane.transform, GameObject.Find("ThirdCamera").transform.parent);
        Assert.True(Find<Renderer>("Arrow").enabled);
        Do("press ViewButton");
        Assert.NotEqual(Plane.transform, GameObject.Find("ThirdCamera").transform.parent);
        Assert.False(Find<Renderer>("Arrow").enabled);
        // At height 160 the cloud particles play; moving the plane down to 100 must stop them, so
        // the height that switches them lies between the two.
        Plane.transform.position = new Vector3(0, 100, 1200);
        Wait(0.1f);
        Assert.False(Find<ParticleSystem>("Clouds").isPlaying);
    }

    [Fact]
    public void TaxiesTakesOffAndLandsOnTheRunway()
    {
        Level();
        // On the ground the plane stays in Landing while it taxies. With the throttle held for 5 s
        // its speed reaches 20 to 40 and its height holds at 4.
        Assert.Equal(PlaneState.Landing, Plane.state);
        Do("down UpButton");
        Wait(5);
        Assert.Equal(PlaneState.Landing, Plane.state);
        Assert.InRange(Plane.GetSpeed(), 20, 40);
        Assert.Equal(4, Plane.transform.position.y, 1);
        Wait(5.5f);
        Assert.InRange(Plane.GetSpeed(), 60, 80);
        Do("touch 0 200 240", "touch 0 260 240");
        Wait(0.2f);
        // A touch drag to the right (200 to 260) while on the ground steers the front wheel; any
        // steer angle of 0 or more passes.
        Assert.True(Plane.fw1.steerAngle >= 0, "steer " + Plane.fw1.steerAngle);
        Do("lift 0");
        // About 15 s of throttle in all (5 + 5.5 + 0.2 + 4.3) must lift the plane into Flight, and
        // ControlTip must appear.
        Wait(4.3f);
        Assert.Equal(PlaneState.Flight, Plane.state);
        Assert.True(GameObject.Find("ControlTip"));
        Do("up UpButton");
        // Placed 8 units up at z 600, the plane lands with DownButton. It must be in Landing
        // within 2 s with ControlTip removed, and below speed 5 after 3 more seconds.
        Fly(new Vector3(0, 8, 600), 0, 40);
        Do("down DownButton");
        Wait(2);
        Assert.Equal(PlaneState.Landing, Plane.state);
        Assert.Null(GameObject.Find("ControlTip"));
        Wait(3);
        Assert.Equal(PlaneState.Landing, Plane.state);
        Assert.True(Plane.GetSpeed() < 5);
    }

    [Fact]
    public void MissionsRingPhotoAndLandingWin()
    {
        Level();
        Assert.Single(Ui.ragder.GetComponentsInChildren<RaderPoint>());
        Fly(new Vector3(0, 10, 1350), 0);
        Wait(1);
        // Passing the first ring marks mission 0 over and sets the bell pitch to 1.1; the current
        // mission index moves to 1 by the next check.
        Assert.True(Mission.missionList[0].isOver);
        Assert.Equal(1.1f, Find<AudioSource>("ps_Bell").pitch, 3);
        Wait(0.1f);
        Assert.Equal(1, Mission.nowMissionID);
        // A second ring is built by hand: a 24 × 24 × 4 trigger box on layer 11 holding a current
        // FlyPoint target, with a Frame child as its slip. Passing it must raise the bell pitch by
        // another 0.1, to 1.2.
        GameObject again = Game.Make("Ring2", null, 0, 10, 1700);
        again.layer = 11;
        Game.Add<BoxCollider>(again, b =>
        {
            b.isTrigger = true;
            b.size = new Vector3(24, 24, 4);
        });
        Game.Add<GameMissonTarget>(again, t =>
        {
            t.targetName = "FlyPoint";
            t.looklist = new LookObj[0];
            t.slip = Game.Make("Frame", again.transform).transform;
            t.isNow = true;
        });
        Fly(new Vector3(0, 10, 1650), 0);
        Wait(1.1f);
        Assert.Equal(1.2f, Find<AudioSource>("ps_Bell").pitch, 3);
        Assert.Single(Ui.ragder.GetComponentsInChildren<RaderPoint>());
        // The radar still shows a single point even though missionRadarPoint now holds two
        // entries.
        Assert.Equal(2, Mission.missionRadarPoint.Count);

        Fly(new Vector3(-250, 40, 1900), 0);
        Wait(2);
        // Near the photo spot the photo button shows at full scale. Pressing it flashes to
        // near-full alpha and drops mission 1's slip to y -2000, and StopPoint then becomes the
        // current target.
        Assert.Equal(Vector3.one, Ui.photebutton.transform.localScale);
        Do("press PhotoButton");
        Assert.InRange(Ui.flash.image.color.a, 0.9f, 1);
        Assert.Equal(-2000, Mission.missionList[1].slip.position.y);
        Wait(0.1f);
        Assert.Equal("StopPoint", Mission.nowTarget.targetName);

        Fly(new Vector3(0, 8, 1030), 180, 40);
        Do("down DownButton");
        Wait(3);
        Assert.Contains("menu: WinMenu", Player.Look());
    }

    [Fact]
    public void CountdownShowsMinutesAndSecondsThenEndsTheGame()
    {
        Level();
        // Level 1's timer starts at 160 and has already ticked below it, so 159.x shows as 02:39.
        // In the same way 65.5 shows as 01:05, because 65 = 1 × 60 + 5 and the half second is
        // dropped.
        Assert.Equal("02:39", Ui.timetext.shownText);
        Mission.time = 65.5f;
        Wait(0.02f);
        Assert.Equal("01:05", Ui.timetext.shownText);
        Mission.time = 0.5f;
        // The remaining half second runs out during the one-second wait. GameOverMenu then shows
        // tip t_go3, and the clock holds at 00:00 rather than going negative.
        Wait(1);
        Assert.Contains("menu: GameOverMenu", Player.Look());
        Assert.Equal("t_go3", Ui.gameoverMenu.tip.spriteName);
        Assert.Equal("00:00", Ui.timetext.shownText);
    }

    [Fact]
    public void WinGradesStarsKeepsTheBestUnlocksAndMovesOn()
    {
        Level();
        // With 60 s left the win grades 2, which is two stars. The later win with 10 s left grades
        // 1, yet levelstars1 stays 2, so only the best grade is kept.
        Mission.time = 60;
        string output = Output(() =>
        {
            foreach (GameMissonTarget target in Mission.missionList)
            {
                target.isOver = true;
            }
            Wait(0.1f);
            Do("press WinRetryButton");
            Assert.Equal(2, Ui.winMenu.winlevel);
            // The first star starts at scale 0 and grows in; after about 2 s the scales read 1, 1,
            // 0, which is two stars out of three.
            Assert.Equal(0, Ui.winMenu.stars[0].transform.localScale.x);
            Wait(0.6f);
            Assert.True(GameObject.Find("ps_Star"));
            Wait(1.5f);
            Assert.Equal(new[] { 1f, 1f, 0f }, Ui.winMenu.stars.Select(s => s.transform.localScale.x));
        });
        // Winning level 1 prints the rate prompt, sets level2 to 1 to unlock it and adds 2 to
        // allstars.
        Assert.Contains("Rate me: level 1 complete", output);
        Assert.Equal(2, PlayerPrefs.GetInt("levelstars1"));
        Assert.Equal(1, PlayerPrefs.GetInt("level2"));
        Assert.Equal(2, PlayerPrefs.GetInt("allstars"));
        // Retry stays in the same scene, then restarts unpaused with the plane back in Landing.
        Assert.Equal("Scene", Application.loadedLevelName);
        Do("press WinRetryButton");
        Wait(1.5f);
        Assert.False(GameData.isStop);
        Assert.Equal(PlaneState.Landing, Plane.state);

        Mission.time = 10;
        Ui.winMenu.Show();
        Assert.Equal(1, Ui.winMenu.winlevel);
        Assert.Equal(2, PlayerPrefs.GetInt("levelstars1"));
        Wait(2);
        Do("press NextButton");
        Wait(1.5f);
        Assert.Equal(2, GameData.nowLevel);
        Assert.NotNull(GameObject.Find("Level2(Clone)"));

        // After the level 30 win, allstars reads 5, and NextButton leads to the GameStart scene
        // instead of another level.
        Level(30);
        Ui.winMenu.Show();
        Assert.Equal(5, PlayerPrefs.GetInt("allstars"));
        Wait(2);
        Do("press NextButton");
        Wait(1.5f);
        Assert.Equal("GameStart", Application.loadedLevelName);
    }

    [Fact]
    public void GameOverTellsCrashMissedLandingAndTimeUpThenRetries()
    {
        Level();
        // Flying into the tower at (150, 40, 760) crashes the plane, and the game-over tip is
        // t_go1.
        Fly(new Vector3(150, 40, 760), 0);
        Wait(3);
        Assert.Equal("t_go1", Ui.gameoverMenu.tip.spriteName);

        Level();
        // This landing starts from z 1150 instead of the winning z 1030. It is still Landing with
        // no menu after 1 s, but by 3.5 s it has become LandMiss with tip t_go2.
        Fly(new Vector3(0, 8, 1150), 180, 40);
        Do("down DownButton");
        Wait(1);
        Assert.Equal(PlaneState.Landing, Plane.state);
        Assert.DoesNotContain("GameOverMenu", Player.Look());
        Wait(2.5f);
        Assert.Equal(PlaneState.LandMiss, Plane.state);
        Assert.Equal("t_go2", Ui.gameoverMenu.tip.spriteName);
        Assert.Contains("menu: GameOverMenu", Player.Look());

        Level();
        Mission.time = 0;
        Wait(0.1f);
        Assert.Equal("t_go3", Ui.gameoverMenu.tip.spriteName);
        // Time-up freezes the plane by making its body kinematic. OverRetry then restarts with the
        // timer back near level 1's 160.
        Assert.True(Plane.rigidbody.isKinematic);
        Do("press OverRetryButton");
        Wait(1.5f);
        Assert.False(GameData.isStop);
        Assert.InRange(Mission.time, 158, 160);
        Assert.DoesNotContain("GameOverMenu", Player.Look());
    }

    [Fact]
    public void WheelsRollFromTheGrassOntoTheRunway()
    {
        Level();
        Fly(new Vector3(0, 6, 1060), 180, 40);
        Do("down DownButton");
        Wait(1);
        WheelHit hit;
        // From z 1060 the front wheel first stands on Ground, and three seconds of rolling carry
        // it onto Runway; the ground hit reports which one by collider name.
        Assert.True(Plane.fw1.GetGroundHit(out hit));
        Assert.Equal("Ground", hit.collider.name);
        Wait(3);
        Assert.Equal(PlaneState.Landing, Plane.state);
        Plane.fw1.GetGroundHit(out hit);
        Assert.Equal("Runway", hit.collider.name);
    }

    [Fact]
    public void PauseMenuLeadsBackToLevelSelect()
    {
        Level();
        Do("press MenuButton");
        Wait(0.6f);
        Do("press LevelSelectButton");
        Wait(2);
        Assert.Equal("LevelSelect", Application.loadedLevelName);
    }

    [Fact]
    public void PauseFreezesThePlaneUntilContinueOrRetry()
    {
        Level();
        Fly(new Vector3(0, 100, 1200), 0);
        Wait(0.1f);
        Do("press MenuButton");
        Vector3 at = Plane.transform.position;
        float time = Mission.time;
        Wait(1);
        // While paused the plane's body is kinematic, so neither its position nor the timer may
        // change over a full second. The menu button shows t_play and the pause menu sits at y
        // -40.
        Assert.True(GameData.isStop);
        Assert.True(Plane.rigidbody.isKinematic);
        Assert.Equal(at, Plane.transform.position);
        Assert.Equal(time, Mission.time);
        Assert.Equal("t_play", Ui.menuButtonSprite.spriteName);
        Assert.Equal(-40, Ui.stopMenu.menu.transform.localPosition.y, 1);
        // ViewButton still answers while the game is paused.
        Do("press ViewButton");
        Assert.False(Plane.IsFirstView());
        Do("press ContinueButton");
        Wait(0.5f);
        Assert.False(GameData.isStop);
        Assert.False(Plane.rigidbody.isKinematic);
        // After Continue the plane must cover more than 20 units forward in half a second.
        Assert.True(Plane.transform.position.z > at.z + 20);
        Assert.Equal("t_stop", Ui.menuButtonSprite.spriteName);
        Do("press MenuButton");
        Wait(0.5f);
        Do("press RetryButton");
        Wait(1.5f);
        Assert.False(GameData.isStop);
        // Retry from the pause menu puts the plane back at its start, z 30.
        Assert.Equal(30, Plane.transform.position.z, 0);
    }

    [Fact]
    public void HitBoxesCrashIntoTheTowerAndTheSeaSinks()
    {
        Level();
        Do("down UpButton");
        // Fifteen seconds of throttle gets the plane airborne before it is flown into the tower.
        Wait(15);
        Assert.Equal(PlaneState.Flight, Plane.state);
        Fly(new Vector3(150, 40, 760), 0);
        Wait(0.5f);
        // A hit first gives Destroying with frieingEffect on the plane. After 1 s it becomes
        // Destroy: the wreck stops at z 780 to 790, the fire is gone, a ground explosion plays and
        // the plane is scaled to zero.
        Assert.Equal(PlaneState.Destroying, Plane.state);
        Assert.Equal(Plane.transform, GameObject.Find("frieingEffect").transform.parent);
        Wait(1);
        Assert.Equal(PlaneState.Destroy, Plane.state);
        Assert.InRange(Plane.transform.position.z, 780, 790);
        Assert.Null(GameObject.Find("frieingEffect"));
        Assert.True(Find<ParticleSystem>("CFXM_GroundExplosion(Clone)").isPlaying);
        Assert.Equal(Vector3.zero, Plane.transform.localScale);

        Level();
        // Pitched 45 degrees down at height 3 over the sea, the plane goes straight to Destroy. A
        // splash appears at water level 0 and the engine sound stops.
        Fly(new Vector3(-600, 3, 500), 0);
        Plane.transform.rotation = Quaternion.Euler(45, 0, 0);
        Wait(0.5f);
        Assert.Equal(PlaneState.Destroy, Plane.state);
        Assert.Equal(0, GameObject.Find("Splash(Clone)").transform.position.y);
        Assert.False(Plane.flySound.isPlaying);
    }

    [Fact]
    public void WreckRestsOnTheIslandWhereItHit()
    {
        Level();
        Fly(new Vector3(0, 20, 1200), 0);
        Plane.transform.rotation = Quaternion.Euler(70, 0, 0);
        Wait(0.5f);
        Assert.Equal(PlaneState.Destroying, Plane.state);
        // Pitched 70 degrees down over the island, the lowest hit box ends at y 2, and a ground
        // explosion plays with no splash.
        Assert.Equal(2, Plane.hitBoxList.Min(h => h.collider.bounds.min.y), 2);
        Wait(1);
        Assert.True(Find<ParticleSystem>("CFXM_GroundExplosion(Clone)").isPlaying);
        Assert.Null(GameObject.Find("Splash(Clone)"));
    }
}
