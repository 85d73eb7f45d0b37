/*
 * Pins game rules at their boundaries: star grades by time, the per-level time tables, unlocking,
 * the two-part loading bar, the radar marker, and the landing and photo missions. Each test sets
 * state directly, such as Mission.time, PlayerPrefs or the plane's position and velocity. It then
 * lets a short wait run the scripts and reads the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void StarGradesAtTheMedalEdgesKeepTheBest()
    {
        Level();
        WinMenu win = Ui.winMenu;
        // The pairs straddle each edge: 80 gives 3 stars, 79.9 and 50 give 2, 49.9 and 1 give 1,
        // and 0.9 gives 0. isShow is cleared before each Show.
        foreach ((float time, int stars) in new[] { (80f, 3), (79.9f, 2), (50f, 2), (49.9f, 1), (1f, 1), (0.9f, 0) })
        {
            Mission.time = time;
            win.isShow = false;
            win.Show();
            Assert.Equal(stars, win.winlevel);
        }
        // The stored stars stay at 3, although later rounds graded lower.
        Assert.Equal(3, PlayerPrefs.GetInt("levelstars1"));
    }

    [Fact]
    public void LevelTimesCountFromOneAndClamp()
    {
        Level();
        LevelTimeManager times = LevelTimeManager.GetInstance();
        // Level 0 gives level 1's time and -3 gives 160, while 30 and 99 both give 305. The medal
        // times read 80, 50 and 1 at levels 99, 0 and 31.
        Assert.Equal(times.GetGameTime(1), times.GetGameTime(0));
        Assert.Equal(160, times.GetGameTime(-3));
        Assert.Equal(165, times.GetGameTime(2));
        Assert.Equal(305, times.GetGameTime(30));
        Assert.Equal(305, times.GetGameTime(99));
        Assert.Equal(80, times.GetGameWinGoldTime(99));
        Assert.Equal(50, times.GetGameWinSilverTime(0));
        Assert.Equal(1, times.GetGameWinCopperTime(31));
    }

    [Fact]
    public void WinsUnlockUpToLevel25AndDebugUnlocksAll()
    {
        // Winning levels 24 and 25 stores level25 but not level26. Tile Level_24 opens and
        // Level_25 stays shut, and Level_1 stays shut because level 2 was never won.
        foreach (int level in new[] { 24, 25 })
        {
            Level(level);
            Ui.winMenu.Show();
        }
        Assert.Equal(1, PlayerPrefs.GetInt("level25"));
        Assert.Equal(0, PlayerPrefs.GetInt("level26"));
        Menu();
        Do("press Start");
        Wait(0.1f);
        Assert.True(Find<LevelButton>("Level_0").isunlock);
        Assert.True(Find<LevelButton>("Level_24").isunlock);
        Assert.False(Find<LevelButton>("Level_25").isunlock);
        Assert.False(Find<LevelButton>("Level_1").isunlock);

        // A debug run opens tile Level_29 as well.
        Restart(true);
        Menu();
        Do("press Start");
        Wait(0.1f);
        Assert.True(Find<LevelButton>("Level_29").isunlock);
    }

    [Fact]
    public void LoadingBarFillsItsSegmentsInOrder()
    {
        Menu();
        Loading.LoadScene("help", LoadingType.Normal, null, 0.1f, true);
        Wait(0.1f);
        Loading loading = Loading.currentLoadingObject;
        RectTransform first = Find<RectTransform>("Bar1"), second = Find<RectTransform>("Bar2");
        Wait(1.4f);
        // Bar1 takes the first 100 of the 150 units and Bar2 takes the rest. For example, at 0.8
        // progress the 120 units put Bar1 at 100 and Bar2 at 20.
        float filled = 150 * loading.loadingProcessPercent;
        Assert.InRange(filled, 1, 99);
        Assert.Equal(new[] { filled, 0 }, new[] { first.localPosition.x, second.localPosition.x });
        Wait(0.4f);
        filled = 150 * loading.loadingProcessPercent;
        Assert.InRange(filled, 101, 149);
        Assert.Equal(new[] { 100, filled - 100 }, new[] { first.localPosition.x, second.localPosition.x });
    }

    [Fact]
    public void RadarMarkerFollowsTheTargetAndStopsAtItsEdge()
    {
        Level();
        Transform marker = Ui.ragder.GetComponentInChildren<RaderPoint>().transform;
        // The marker starts at (0, 6.85). From (-6000, 300, -6600) at heading 0, it reads (23.4,
        // 31.2).
        Assert.Equal(new Vector2(0, 6.85f), (Vector2)marker.localPosition);
        Fly(new Vector3(-6000, 300, -6600), 0);
        Wait(0.02f);
        Assert.Equal(23.4f, marker.localPosition.x, 1);
        Assert.Equal(31.2f, marker.localPosition.y, 1);
    }

    [Fact]
    public void LandingCountsOnlyBelowSpeed42()
    {
        Level();
        // Finishing the first two missions makes the third one current.
        Mission.missionList[0].isOver = Mission.missionList[1].isOver = true;
        Wait(0.1f);
        GameMissonTarget stop = Mission.missionList[2];
        Assert.True(stop.isNow);
        Plane.transform.position = new Vector3(0, 4, 850);
        // A kinematic body keeps the plane at the stop point while the set velocity is read. At 42
        // the mission does not finish; at 41.9 it does.
        Plane.rigidbody.isKinematic = true;
        Plane.rigidbody.velocity = new Vector3(0, 0, 42);
        Wait(0.1f);
        Assert.False(stop.isOver);
        Plane.rigidbody.velocity = new Vector3(0, 0, 41.9f);
        Wait(0.1f);
        Assert.True(stop.isOver);
    }

    [Fact]
    public void PhotoFrameOnlyWhenEveryPointIsInView()
    {
        Level();
        Mission.missionList[0].isOver = true;
        Wait(0.1f);
        // With mission 0 done, two seconds of flight from (-250, 40, 1900) show the frame and the
        // photo button at full scale.
        Fly(new Vector3(-250, 40, 1900), 0);
        Wait(2);
        GameMissonTarget photo = Mission.nowTarget;
        Assert.Equal(Vector3.one, photo.slip.localScale);
        Assert.Equal(Vector3.one, Ui.photebutton.transform.localScale);
        // Moving one look point to (-250, 10, 0) clears isRendering and shrinks both to zero.
        // Pressing the button after that does not finish the mission.
        photo.looklist[1].transform.position = new Vector3(-250, 10, 0);
        Wait(0.1f);
        Assert.False(photo.isRendering);
        Assert.Equal(Vector3.zero, photo.slip.localScale);
        Assert.Equal(Vector3.zero, Ui.photebutton.transform.localScale);
        Do("press PhotoButton");
        Assert.False(photo.isOver);
    }
}
