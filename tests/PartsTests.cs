/*
 * Checks helper components one at a time. These cover the sleep manager and screen-sleep handling,
 * menu layout and button press scaling, runway tiling and height tools, sprite lookup and sorting,
 * and the batching, physics and trigger set-up of the flight scene. Most tests build small
 * hierarchies with Game.Make and Game.Add and let Wait run their frame callbacks. Others read
 * objects from the loaded scenes. Output captures the console lines that some of these components
 * print.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PartsTests : GameTest
{
    [Fact]
    public void ScreenSleepMoreGamesAndHomeButton()
    {
        Menu();
        Application.LoadLevel("Splash");
        Wait(0.1f);
        // Loading Splash a second time still leaves a single ScreenSleepManager, and within one
        // frame it reflects GameData.isStop.
        Assert.Single(Object.FindObjectsOfType<ScreenSleepManager>());
        GameData.isStop = true;
        Wait(0.02f);
        Assert.True(Object.FindObjectsOfType<ScreenSleepManager>()[0].isGameStop);

        // The MoreGame button shows up only as an OpenURL line on the console.
        Assert.Contains("OpenURL http://www.moregames.example/android.php", Output(() => Do("press MoreGame")));
        Do("press Help");
        Wait(0.1f);
        // HomeButton takes the help page back to GameStart within 1.5 s.
        Do("press HomeButton");
        Wait(1.5f);
        Assert.Equal("GameStart", Application.loadedLevelName);
    }

    [Fact]
    public void LeavingLetsTheScreenSleepAndReturningKeepsItOn()
    {
        Menu();
        // Leaving hands sleep back to the system, returning keeps the screen on, and quitting
        // hands it back again.
        EngineHost.SendApplicationMessage("OnApplicationFocus", true);
        Do("leave");
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
        Do("return");
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        EngineHost.SendApplicationMessage("OnApplicationQuit");
        Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
    }

    [Fact]
    public void LayoutToolsPlaceButtonsRoadsAndHeights()
    {
        Menu();
        GameUImenuAdjust menu = Find<GameUImenuAdjust>("Menu");
        // Five buttons stack 60 units apart from y 60. Hiding the remove-ads button moves the top
        // one to 40.
        Assert.Equal(new[] { 60f, 0, -60, -120, -180 }, menu.buttonList.Select(b => b.transform.localPosition.y));
        // The menu is the start surface held by the SDK manager singleton.
        Assert.Equal(menu, ZallalinSDKManager.GetInstance().startSurfaceControl);
        menu.HideRemoveAdsButton();
        Assert.False(menu.removeAdsRectTransform.activeSelf);
        Assert.Equal(40, menu.buttonList[0].transform.localPosition.y);

        // With time stopped, the press still grows Settings to 1.1 and the release shrinks it
        // back. The scale is restored before the level loads.
        Time.timeScale = 0;
        Do("down Settings");
        Wait(0.3f);
        Assert.Equal(1.1f, GameObject.Find("Settings").transform.localScale.x, 2);
        Do("up Settings");
        Wait(0.3f);
        Assert.Equal(1, GameObject.Find("Settings").transform.localScale.x, 2);
        Time.timeScale = 1;

        Level();
        Renderer road = Find<Renderer>("Runway");
        // Material 1 tiles 30 by 1000 on both its main and bump textures. Material 0 tiles its
        // main texture 1 by 250, and material 2 tiles its bump texture 1 by 250.
        Assert.Equal(new Vector2(30, 1000), road.materials[1].mainTextureScale);
        Assert.Equal(new Vector2(30, 1000), road.materials[1].GetTextureScale("_BumpMap"));
        Assert.Equal(new Vector2(1, 250), road.materials[0].mainTextureScale);
        Assert.Equal(new Vector2(1, 250), road.materials[2].GetTextureScale("_BumpMap"));
        // StopPoint starts at height 5.5, and SetBarrierPositionHeigh moves it to targetHeight.
        Assert.Equal(5.5f, GameObject.Find("StopPoint").transform.position.y, 3);
        SetPosition stop = Find<SetPosition>("StopPoint");
        stop.targetHeight = 20;
        stop.SetBarrierPositionHeigh();
        Assert.Equal(20, stop.transform.position.y);

        // Tree is at y 5 and House at y 3. A scaleValue of 2 gives 10 and 6, and UndoScale
        // restores 5 and 3 even after a scale of 0 was applied.
        SetScalePositionHeight heights = Game.Add<SetScalePositionHeight>(Game.Make("Props", null, 0, 0, 0, Game.Make("Tree", null, 0, 5, 0), Game.Make("House", null, 0, 3, 0)));
        heights.FreshTargetScaleList();
        heights.scaleValue = 2;
        heights.SetScale();
        Assert.Equal(new[] { 10f, 6f }, heights.targetTransform.Select(t => t.position.y));
        heights.scaleValue = 0;
        heights.SetScale();
        heights.UndoScale();
        Assert.Equal(new[] { 5f, 3f }, heights.targetTransform.Select(t => t.position.y));
        // No child carries SetPosition, so the refreshed list is empty.
        heights.FreshsetPositionListList();
        Assert.Empty(heights.setPositionList);
    }

    [Fact]
    public void SpriteToolsFindSortAndMapCharacters()
    {
        // The result holds A, which has the named sprite, and B, which has none. C, with another
        // sprite, and the inactive D are left out.
        Sprite one = new Sprite { name = "1" }, zero = new Sprite { name = "0" }, star = new Sprite { name = "star" };
        ImageSpriteSearch search = Game.Add<ImageSpriteSearch>(Game.Make("Search"));
        Image withStar = Game.Add<Image>(Game.Make("A"), i => i.sprite = star);
        Image empty = Game.Add<Image>(Game.Make("B"));
        Game.Add<Image>(Game.Make("C"), i => i.sprite = one);
        Image hidden = Game.Add<Image>(Game.Make("D"), i => i.sprite = star);
        hidden.gameObject.SetActive(false);
        search.searchName = "star";
        search.SearchImage();
        Assert.Equal(new[] { withStar, empty }, search.resultImages);

        ImageNumberFont font = Game.Add<ImageNumberFont>(Game.Make("Font"), f => f.sourceSpriteArray = new List<Sprite> { one, zero, new Sprite { name = "1b" } });
        Wait(0.02f);
        // Each character maps to the sprite of that name: "1" and "0" are found, and "x" gives
        // null. "1b" is never returned.
        Assert.Equal(new[] { one, zero, null }, font.GetSourceSprite("10x"));
        font.SortNumberSprite();
        // Sorting puts "0" before "1"; the LevelButton sort gives 0, 1, star.
        Assert.Equal(new[] { zero, one }, font.sourceSpriteArray.Take(2));

        LevelButton button = Game.Add<LevelButton>(Game.Make("Tile"), b => b.numberSpritArray = new List<Sprite> { one, star, zero });
        button.SortNumberSprite();
        Assert.Equal(new[] { zero, one, star }, button.numberSpritArray);
    }

    [Fact]
    public void SceneSetupBatchesQueuesBoatsForcesAndHitBoxes()
    {
        // In Scene, Trees are statically batched but Runway is not. StopParticle renders in queue
        // 3000, and no stopHere object is present.
        Level();
        Assert.True(Find<Renderer>("Trees").isPartOfStaticBatch);
        Assert.False(Find<Renderer>("Runway").isPartOfStaticBatch);
        Assert.Equal(3000, Find<Renderer>("StopParticle").material.renderQueue);
        Assert.False(GameObject.Find("stopHere"));
        DW_BoatController boat = DW_BoatController.GetSingle();
        // The boat controller's body is its own transform, and the boat has a rigidbody.
        Assert.Equal(boat.transform, boat.body);
        Assert.NotNull(boat.rigidbody);

        GameObject quick = Game.Make("Lights", null, 0, 0, 0, Game.Make("Lamp"));
        Game.Add<Renderer>(quick.transform.GetChild(0).gameObject);
        // Added to the parent, QuickLightMappingSetting has batched the child Lamp by the end of
        // the wait.
        Game.Add<QuickLightMappingSetting>(quick);
        Game.Add<Rigidbody>(Game.Make("Test"));
        ribodyTest forces = Game.Add<ribodyTest>(GameObject.Find("Test"), t => t.rigidbody.useGravity = false);
        // Without gravity, one second leaves the velocity at (0, 20, 21). The 50 printed numbers
        // match one per step at Unity's default 0.02 s fixed step.
        string output = Output(() => Wait(1));
        Assert.True(Find<Renderer>("Lamp").isPartOfStaticBatch);
        Assert.Equal(new Vector3(0, 20, 21), forces.rigidbody.velocity);
        Assert.Equal(50, output.Split('\n').Count(l => float.TryParse(l, out float speed)));

        GameObject probe = Game.Make("Probe", null, 0, 10, 1400);
        // A kinematic rigidbody lets the trigger report contacts without physics moving the probe.
        Game.Add<Rigidbody>(probe, b => b.isKinematic = true);
        Game.Add<BoxCollider>(probe, b => b.isTrigger = true);
        HitDetect hit = Game.Add<HitDetect>(probe);
        // At (0, 10, 1400) nothing is hit. Inside Tower, ishit turns true, and at (150, 100, 0) it
        // turns false again, so the flag clears on leaving.
        Wait(0.04f);
        Assert.False(hit.ishit);
        probe.transform.position = GameObject.Find("Tower").transform.position;
        Wait(0.04f);
        Assert.True(hit.ishit);
        probe.transform.position = new Vector3(150, 100, 0);
        Wait(0.04f);
        Assert.False(hit.ishit);
    }
}
