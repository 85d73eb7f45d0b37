// The start's scenes and prefabs: what Unity's editor would hold for this game, composed in code
// from the game's own components, with the names, layers and references that its scripts look up.
// Art is blank: sprites and sounds are names only.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Register maps scene and resource names to builder methods. The rest of the class composes object
/// trees from small helpers that return their object, so calls can nest.
/// </summary>
public static class Game
{
    /// <summary>
    /// Count of numbered levels. Register makes Level1 to Level30 from it, and the level-select
    /// grid and the LevelTimeManager arrays are also sized from it, so all three stay in step if it
    /// changes.
    /// </summary>
    public const int Levels = 30;

    /// <summary>
    /// Registers every scene and resource that the game loads. debugVersion is the flag of the
    /// LevelTimeManager prefab; the release build has it off.
    /// </summary>
    public static void Register(bool debugVersion = false)
    {
        // Layers 8 to 11 are named before any scene is built. Level puts the runway on 9 and
        // mission objects and the plane's landCube on 11, and SetPosition's linecastLayer is 1 <<
        // 9, which is 512.
        LayerMask.layerNames[8] = "ui";
        LayerMask.layerNames[9] = "Runway";
        LayerMask.layerNames[10] = "MissionFrame";
        LayerMask.layerNames[11] = "Mission";
        EngineHost.RegisterScene("Splash", Splash);
        EngineHost.RegisterScene("GameStart", GameStart);
        EngineHost.RegisterScene("help", Help);
        EngineHost.RegisterScene("LevelSelect", LevelSelect);
        EngineHost.RegisterScene("Scene", () => Add<Load>(Make("Load")));
        // The lambda assigns lights on the LoadingCtrl it has just added, wiring a tiled sprite on
        // a separate Lights object.
        EngineHost.RegisterScene("Loading", () => Add<LoadingCtrl>(Make("LoadingCtrl")).lights = Add<tk2dTiledSprite>(Make("Lights")));
        for (int i = 1; i <= Levels; i++)
        {
            // Copies the loop counter so each lambda keeps its own number. A C# for variable is
            // one variable for the whole loop, so capturing i directly would give every builder 31
            // when it is called later.
            int level = i;
            // Each level is registered both as a scene and as a resource under the same name,
            // built by the same Level call.
            EngineHost.RegisterScene("Level" + level, () => Level(level));
            EngineHost.RegisterResource("Level" + level, () => Level(level));
        }
        EngineHost.RegisterResource("Prefab/Loading", LoadingPrefab);
        // debugVersion is captured here and read each time the prefab is built.
        EngineHost.RegisterResource("Prefab/LevelTimeManager", () => TimeManagerPrefab(debugVersion));
        EngineHost.RegisterResource("GamePrafeb/a_FlyUICamera", FlyUICamera);
        // Sprite returns the GameObject, so Add returns the RaderPoint, and .gameObject gets back
        // to the object the resource must return.
        EngineHost.RegisterResource("GamePrafeb/targetPoint", () => Add<RaderPoint>(Sprite(Make("targetPoint"), "t_point")).gameObject);
        // Child creates beam before light exists; Make then parents beam under light.
        EngineHost.RegisterResource("GamePrafeb/light", () => Add<Light>(Make("light", null, 0, 0, 0, Child("beam"))).gameObject);
        EngineHost.RegisterResource("GamePrafeb/CFXM_GroundExplosion", () => Add<ParticleSystem>(Make("CFXM_GroundExplosion")).gameObject);
    }

    #region Building blocks

    /// <summary>
    /// Places the new object by local position under parent (or at the top level when parent is
    /// null). It then attaches each child in the order given, so callers can reach them later with
    /// GetChild(0), GetChild(1) in that order. An empty children array attaches nothing.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, params GameObject[] children)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        foreach (GameObject child in children)
        {
            child.transform.parent = go.transform;
        }
        return go;
    }

    static GameObject Child(string name) { return Make(name); }

    /// <summary>
    /// Runs set on the new component before returning it. Callers can therefore wire fields inline,
    /// and any objects built inside set already exist when the component is handed back.
    /// </summary>
    public static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T c = go.AddComponent<T>();
        if (set != null)
        {
            set(c);
        }
        return c;
    }

    /// <summary>
    /// Layer, Scaled and Sprite return their input so calls nest, as in Layer(Scaled(Make(...))).
    /// </summary>
    static GameObject Layer(GameObject go, int layer)
    {
        go.layer = layer;
        return go;
    }

    static GameObject Scaled(GameObject go, float x, float y, float z)
    {
        go.transform.localScale = new Vector3(x, y, z);
        return go;
    }

    static GameObject Sprite(GameObject go, string sprite)
    {
        // The tk2dSprite is added and given its sprite name in one step; the sprite is a name
        // only.
        Add<tk2dSprite>(go).SetSprite(sprite);
        return go;
    }

    static tk2dButton Button(string name, Transform parent, float x, float y, string sprite)
    {
        // The button's name is also what Player.Find matches against a typed press or down
        // command, so renaming a button changes the command that reaches it.
        return Add<tk2dButton>(Sprite(Make(name, parent, x, y), sprite));
    }

    static tk2dTextMesh Text(string name, Transform parent, float x, float y, string text = "")
    {
        // The text is assigned and Commit called inside the setup, so the mesh holds the text as
        // soon as Text returns.
        return Add<tk2dTextMesh>(Make(name, parent, x, y), t =>
        {
            t.text = text;
            t.Commit();
        });
    }

    static BoxCollider Box(GameObject go, bool trigger = false)
    {
        // trigger defaults to false, giving solid colliders for the ground, runway and tower; the
        // ring passes true.
        return Add<BoxCollider>(go, b => b.isTrigger = trigger);
    }

    static Renderer Renderer(GameObject go, int materials = 1)
    {
        // new Material[materials] only supplies a count: each null slot is replaced by its own new
        // Material. So materials 3 gives the runway three distinct materials, and 0 gives an empty
        // array.
        return Add<Renderer>(go, r => r.sharedMaterials = new Material[materials].Select(m => new Material()).ToArray());
    }

    static GameObject Panel(string name, Transform parent, float x = 0, float y = 0)
    {
        // Created with a RectTransform so uGUI components work and the casts to RectTransform in
        // LevelSelect and LoadingPrefab hold; z is always 0.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static Image Image(string name, Transform parent, string sprite = null)
    {
        // A null sprite name leaves the Image with no sprite; any other name gets a new Sprite
        // carrying that name only.
        return Add<Image>(Panel(name, parent), i => i.sprite = sprite == null ? null : new Sprite { name = sprite });
    }

    /// <summary>
    /// A uGUI button that grows while pressed; the click runs what the editor would have wired.
    /// </summary>
    static Button UiButton(string name, Transform parent, float y, UnityAction click)
    {
        // Buttons are placed at x 0 and only y varies. Menus made through MenuAdjust pass y 0 for
        // every button and hand the start positions and intervals to GameUImenuAdjust.
        GameObject go = Panel(name, parent, 0, y);
        // The label text is the button name, so what Player.Look prints under texts matches what
        // the press command expects.
        Add<Text>(go, t => t.text = name);
        Add<ButtonScaleTween>(go);
        Button b = Add<Button>(go);
        // click is bound once here. Callers pass method groups of components that must already
        // exist, which is why GameStart adds GameStartMenuCtrl and Setting before making their
        // buttons.
        b.onClick.AddListener(click);
        return b;
    }

    /// <summary>
    /// A GameUImenuAdjust laying out the given buttons, with its remove-ads button.
    /// </summary>
    static GameUImenuAdjust MenuAdjust(GameObject go, MenuType type, params GameObject[] buttons)
    {
        // RemoveAds is made with Make, not Panel, and appended after the caller's buttons, so it
        // is always last in buttonList.
        GameObject removeAds = Make("RemoveAds", go.transform);
        List<GameObject> all = new List<GameObject>(buttons) { removeAds };
        return Add<GameUImenuAdjust>(go, m =>
        {
            m.menuType = type;
            m.adjustType = AjustType.Vertical;
            m.normalStartPosition = new Vector3(0, 60, 0);
            m.normalStateInterval = new Vector3(0, -20, 0);
            m.hasRemoveAdsStartPosition = new Vector3(0, 40, 0);
            m.hasRemoveAdsStateInterval = new Vector3(0, -20, 0);
            m.removeAdsRectTransform = removeAds;
            // Every listed object, RemoveAds included, gets a GameUImenuAdjustElement sized 160 by
            // 40 before the list becomes buttonList.
            m.buttonList = all.Select(b => Add<GameUImenuAdjustElement>(b, e => e.size = new Vector3(160, 40, 0))).ToArray();
        });
    }

    #endregion

    #region Menus

    static void Splash()
    {
        // GameData and ScreenSleepManager share one object named ScreenSleepManager.
        GameObject data = Make("ScreenSleepManager");
        Add<GameData>(data);
        Add<ScreenSleepManager>(data);
        Add<SplashControl>(Sprite(Make("Splash"), "t_splash"));
    }

    static void GameStart()
    {
        GameObject music = Make("Music");
        // One looping AudioSource is shared by Music, BgMusicControl and, below, SceneCtrl, so all
        // three act on the same source.
        AudioSource source = Add<AudioSource>(music, s => s.loop = true);
        Add<Music>(music, m => m.music = source);
        Add<BgMusicControl>(music, m => m.bgMusic = source);

        // The canvas has no parent; Menu and SettingPanel are its children.
        Transform canvas = Panel("Canvas", null).transform;
        GameObject menu = Panel("Menu", canvas);
        GameStartMenuCtrl ctrl = Add<GameStartMenuCtrl>(menu);
        GameObject settingPanel = Panel("SettingPanel", canvas);
        Setting setting = Add<Setting>(settingPanel);
        // The four buttons are built as arguments, so they exist before MenuAdjust appends
        // RemoveAds after them. Exit reaches its handler by SendMessage, so whichever component on
        // Menu has an OnExit method receives it.
        MenuAdjust(menu, MenuType.Cover,
            UiButton("Start", menu.transform, 0, ctrl.OnStart).gameObject,
            UiButton("Help", menu.transform, 0, ctrl.OnHelp).gameObject,
            UiButton("Settings", menu.transform, 0, setting.Toggle).gameObject,
            UiButton("Exit", menu.transform, 0, () => ctrl.SendMessage("OnExit")).gameObject);
        // The tween's show target is the origin and its hide target is 600 units down.
        setting.settingTween = Add<UITween>(settingPanel, t =>
        {
            t.showTargetPosition = new Vector3(0, 0, 0);
            t.hideTargetPosition = new Vector3(0, -600, 0);
        });
        // Music sits 40 above the panel centre and Sound 40 below; only the bool tells the two
        // apart.
        setting.music = SoundButton("MusicButton", settingPanel.transform, 40, true);
        setting.sound = SoundButton("SoundButton", settingPanel.transform, -40, false);

        GameObject pages = Make("MainPageCtrl");
        Add<SceneCtrl>(pages, s =>
        {
            s.music = source;
            // The two pages are handed over through EngineHost.Asset rather than built here.
            s.list = new[] { EngineHost.Asset(StartPage), EngineHost.Asset(SettingPage) };
        });
    }

    static SoundButton SoundButton(string name, Transform parent, float y, bool isMusic)
    {
        // sound is declared first so the click lambda can capture it. The lambda reads it only
        // when clicked, and by then the assignment on the following lines has happened.
        SoundButton sound = null;
        Button button = UiButton(name, parent, y, () => sound.OnClick());
        sound = Add<SoundButton>(button.gameObject, s =>
        {
            s.isMusic = isMusic;
            // The On image is a child of the button, built during the SoundButton setup.
            s.openSprite = Image("On", button.transform, "t_on");
        });
        return sound;
    }

    /// <summary>
    /// The tk2d start page, which SceneCtrl clones and shows first.
    /// </summary>
    static GameObject StartPage()
    {
        GameObject page = Make("GameStart");
        Add<MoreGame>(Button("MoreGame", page.transform, 300, -200, "t_moregame").gameObject);
        // "Setting" matches the name of the root that SettingPage makes. The handler passes
        // SceneCtrl.right, easeOutSine and 0.5.
        Button("SettingButton", page.transform, 300, -120, "t_setting").ButtonPressedEvent += b => SceneCtrl.StartChangePage("Setting", SceneCtrl.right, iTween.EaseType.easeOutSine, 0.5f);
        return page;
    }

    static GameObject SettingPage()
    {
        GameObject page = Make("Setting");
        // Each of the three buttons is built inside the setup and assigned straight into
        // SettingCtrl; both switches start with the t_on sprite.
        Add<SettingCtrl>(page, s =>
        {
            s.backbutton = Button("Back", page.transform, -300, 200, "t_back");
            s.musicbutton = Button("MusicSwitch", page.transform, 0, 40, "t_on");
            s.soundbutton = Button("SoundSwitch", page.transform, 0, -40, "t_on");
        });
        return page;
    }

    static void Help()
    {
        GameObject help = Panel("Help", null);
        GameHelp ctrl = Add<GameHelp>(help);
        // The Back button is created after GameHelp so that ctrl.OnBack binds to an existing
        // component.
        MenuAdjust(help, MenuType.Help, UiButton("Back", help.transform, 0, ctrl.OnBack).gameObject);
        Add<Text>(Panel("HowToPlay", help.transform), t => t.text = "Tilt with the left stick, steer with the right one, take off, fly the rings, photograph, land.");
        // Home is a separate root. b.transform is the new blackbgctrl's own transform, so
        // HomeButton becomes Home's child at -300, 200.
        Add<blackbgctrl>(Make("Home"), b => b.mainbutton = Button("HomeButton", b.transform, -300, 200, "t_home"));
    }

    static void LevelSelect()
    {
        GameObject select = Panel("LevelSelect", null);
        LevelSelectCtrl ctrl = Add<LevelSelectCtrl>(select);
        MenuAdjust(select, MenuType.LevelSelect, UiButton("Back", select.transform, 0, ctrl.OnBack).gameObject);
        // Ten sprites named 0 to 9, so index d in the list holds the sprite for digit d. Every
        // tile shares this one list.
        List<Sprite> digits = Enumerable.Range(0, 10).Select(d => new Sprite { name = d.ToString() }).ToList();
        Sprite lit = new Sprite { name = "t_star" }, dark = new Sprite { name = "t_star_dark" };
        for (int i = 0; i < Levels; i++)
        {
            // Tiles form rows of six, 120 apart, with rows 80 apart. For example, i 7 is column 1,
            // row 1, giving x -180 and y 70; i 29 gives x 300 and y -170, so 30 levels fill five
            // rows.
            GameObject tile = Panel("Level_" + i, select.transform, (i % 6) * 120 - 300, 150 - (i / 6) * 80);
            LevelButton button = Add<LevelButton>(tile, b =>
            {
                b.levelNumFormatHead = "Level_";
                b.numberSpritArray = digits;
                // Two digit images, tens first and ones second, each under its own holder panel.
                b.levelNumImage = new[] { Image("Digit", Panel("Tens", tile.transform).transform), Image("Digit", Panel("Ones", tile.transform).transform) };
                b.lockLevel = Image("Lock", tile.transform, "t_lock");
                b.lightStartSprite = lit;
                b.darkStarSprite = dark;
                b.starsParent = (RectTransform)Panel("Stars", tile.transform).transform;
                // The three stars are children of starsParent, which is cast from the Stars
                // panel's RectTransform.
                b.star1 = Image("Star", Panel("Star1", b.starsParent).transform);
                b.star2 = Image("Star", Panel("Star2", b.starsParent).transform);
                b.star3 = Image("Star", Panel("Star3", b.starsParent).transform);
            });
            // button is declared inside the loop, so each listener passes its own tile to
            // ctrl.OnLevel.
            button.button = Add<Button>(tile);
            button.button.onClick.AddListener(() => ctrl.OnLevel(button));
        }
        // One LevelK group is made per entry in GameData.levelkstar, stacked at x 380 with the
        // same 80 spacing from y 150 as the tiles.
        for (int k = 0; k < GameData.levelkstar.Length; k++)
        {
            int id = k;
            GameObject group = Make("LevelK" + id, select.transform, 380, 150 - id * 80);
            Add<LevelK>(group, g =>
            {
                g.id = id;
                g.levelklock = Sprite(Make("Lock", group.transform), "t_lock");
                g.needstarstext = Text("NeedStars", group.transform, 0, 0);
            });
        }
    }

    static GameObject LoadingPrefab()
    {
        GameObject root = Panel("Loading", null);
        Add<Loading>(root, l =>
        {
            // root was made by Panel, so the cast to RectTransform holds.
            l.loadingRoot = (RectTransform)root.transform;
            l.maskers = new[] { (RectTransform)Panel("Bar1", root.transform).transform, (RectTransform)Panel("Bar2", root.transform).transform };
            // The limits pair with maskers by index: Bar1 gets (0, 100) and Bar2 gets (0, 50).
            l.maskerLocalPositionLimit = new[] { new Vector2(0, 100), new Vector2(0, 50) };
            l.fillSlot = new[] { (RectTransform)Image("Spinner", root.transform, "t_spinner").transform };
            l.fillSlotXLocalPositionMoveSpeed = 360;
            // Player.Look prints this Text's content as the loading line.
            l.percentText = Add<Text>(Panel("Percent", root.transform));
        });
        return root;
    }

    /// <summary>
    /// Time for each level, and the time that must be left for gold, silver and copper.
    /// </summary>
    static GameObject TimeManagerPrefab(bool debugVersion)
    {
        return Add<LevelTimeManager>(Make("LevelTimeManager"), m =>
        {
            m.debugVersion = debugVersion;
            // Level index i gets 150 + 5i seconds: index 0 gives 150 and index 29 gives 295. The
            // three grade arrays give every level 80, 50 and 1.
            m.gameTimeArray = Enumerable.Range(0, Levels).Select(i => 150f + i * 5).ToArray();
            m.gameWinGoldTimeArray = Enumerable.Range(0, Levels).Select(i => 80).ToArray();
            m.gameWinGilverTimeArray = Enumerable.Range(0, Levels).Select(i => 50).ToArray();
            m.gameWinCopperTimeArrary = Enumerable.Range(0, Levels).Select(i => 1).ToArray();
        }).gameObject;
    }

    #endregion

    #region Flight

    /// <summary>
    /// The flight HUD: buttons, stick, time, speed, height, horizon, radar and the three menus.
    /// Its camera is orthographic with one unit a pixel.
    /// </summary>
    static GameObject FlyUICamera()
    {
        // GameObject.Find looks up the name a_FlyUICamera when LevelSelectButton is pressed, so
        // renaming this root stops that button from reaching FlyUICtrl.
        GameObject root = Make("a_FlyUICamera");
        Transform r = root.transform;
        Camera camera = Add<Camera>(root, c =>
        {
            c.orthographic = true;
            // With a half-height of 240 the view is 480 units tall, so y 200 and -200 sit near the
            // top and bottom edges.
            c.orthographicSize = 240;
        });
        FlyUICtrl ui = Add<FlyUICtrl>(root);
        ui.istest = true;
        ui.menuButton = Button("MenuButton", r, 360, 200, "t_stop");
        // The sprite comes from the tk2dSprite that Button has already added.
        ui.menuButtonSprite = ui.menuButton.GetComponent<tk2dSprite>();
        ui.viewButton = Button("ViewButton", r, 290, 200, "t_view");
        ui.planeResetButton = Button("ResetButton", r, 220, 200, "t_reset");
        ui.ctrlBar = Button("CtrlBar", r, 280, -140, "t_bar");
        // The stick is given the HUD camera, not the plane's ThirdCamera.
        ui.ctrlBar.viewCamera = camera;
        ui.upbutton = Button("UpButton", r, 360, -80, "t_up");
        ui.downbutton = Button("DownButton", r, 360, -200, "t_down");
        ui.photebutton = Button("PhotoButton", r, 0, -160, "t_photo");
        ui.cabin1 = Sprite(Make("Cabin1", r), "t_cabin1").GetComponent<tk2dSprite>();
        ui.cabin2 = Sprite(Make("Cabin2", r), "t_cabin2").GetComponent<tk2dSprite>();
        ui.ragder = Sprite(Make("Radar", r, -330, 170), "t_radar");
        ui.timetext = Text("Time", r, 0, 210);
        // Flash is passed as the setup, so each component's image is found and made clear before
        // FlyUICtrl holds it. Look lists only sprites with alpha above 0, so both stay out of its
        // output until shown.
        ui.flash = Add<Flash>(Sprite(Make("Flash", r), "t_white"), Flash);
        ui.blackMasker = Add<Flash>(Sprite(Make("BlackMask", r), "t_black"), Flash);
        Add<SpeedGraduation>(Make("Speed", r, -300, 0), s => s.speedValueText = Text("SpeedText", s.transform, 0, 0));
        // HightGraduation also writes through a field named speedValueText; it differs from Speed
        // only in its names and its x of 300.
        Add<HightGraduation>(Make("Height", r, 300, 0), s => s.speedValueText = Text("HeightText", s.transform, 0, 0));
        Add<RokerBgCtrl>(Sprite(Make("Horizon", r, 0, 0), "t_horizon"));

        GameObject stop = Make("StopMenu", r);
        // Each of the three menus has a root holding the menu component and a child named Menu
        // holding the buttons. The component's menu field and MenuAdjust both get the child.
        GameObject stopPanel = Make("Menu", stop.transform);
        ui.stopMenu = Add<GameStopMenu>(stop, m =>
        {
            m.menu = stopPanel;
            // Continue and retry are made at 0, 0 and handed to MenuAdjust together with the
            // level-select button.
            m.continueButton = Button("ContinueButton", stopPanel.transform, 0, 0, "t_continue");
            m.retryButton = Button("RetryButton", stopPanel.transform, 0, 0, "t_retry");
        });
        tk2dButton levelSelect = Button("LevelSelectButton", stopPanel.transform, 0, 0, "t_levelselect");
        // This button is not a GameStopMenu field, so its press is wired here and finds FlyUICtrl
        // by the root's name at press time.
        levelSelect.ButtonPressedEvent += b => GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().OnLevelSelect();
        MenuAdjust(stopPanel, MenuType.Pause, ui.stopMenu.continueButton.gameObject, ui.stopMenu.retryButton.gameObject, levelSelect.gameObject);

        GameObject win = Make("WinMenu", r);
        GameObject winPanel = Make("Menu", win.transform);
        ui.winMenu = Add<WinMenu>(win, m =>
        {
            m.menu = winPanel;
            m.title = Sprite(Make("Title", winPanel.transform, 0, 150), "t_win");
            // Three star sprites, 80 apart at y 80, under the title at y 150.
            m.stars = new[] { Sprite(Make("Star1", winPanel.transform, -80, 80), "t_star"), Sprite(Make("Star2", winPanel.transform, 0, 80), "t_star"), Sprite(Make("Star3", winPanel.transform, 80, 80), "t_star") };
            m.nextLevelButton = Button("NextButton", winPanel.transform, 0, 0, "t_next");
            m.retryButton = Button("WinRetryButton", winPanel.transform, 0, 0, "t_retry");
        });
        MenuAdjust(winPanel, MenuType.Win, ui.winMenu.nextLevelButton.gameObject, ui.winMenu.retryButton.gameObject);

        GameObject over = Make("GameOverMenu", r);
        GameObject overPanel = Make("Menu", over.transform);
        ui.gameoverMenu = Add<GameOverMenu>(over, m =>
        {
            m.menu = overPanel;
            // The tip sprite gets no sprite name here.
            m.tip = Add<tk2dSprite>(Make("Tip", overPanel.transform, 0, 100));
            m.reTryButton = Button("OverRetryButton", overPanel.transform, 0, 0, "t_retry");
        });
        MenuAdjust(overPanel, MenuType.Over, ui.gameoverMenu.reTryButton.gameObject);
        return root;
    }

    /// <summary>
    /// A flash or mask: its sprite, clear until it is shown.
    /// </summary>
    static void Flash(Flash flash)
    {
        // Expects a tk2dSprite on the same object, which both callers add with Sprite before
        // Add<Flash>.
        flash.image = flash.GetComponent<tk2dSprite>();
        flash.image.color = Color.clear;
    }

    /// <summary>
    /// A level: an island with a runway (layer 9) in the sea, the plane on the runway facing +z, a
    /// ring ahead on the climb-out (never in photo range, so it is flown through), a lighthouse to photograph beyond it on the left, landing back on
    /// the far end of the runway last; the camera, stick, hints, wind and an obstacle tower.
    /// </summary>
    static GameObject Level(int level)
    {
        GameObject root = Make("Level" + level);
        Transform r = root.transform;
        // A BoxCollider's default size is one unit scaled by localScale, so the ground spans z
        // -300 to 1700 and its top is at y 2.
        Box(Scaled(Make("Ground", r, 0, -3, 700), 800, 10, 2000));
        // By the same rule the runway spans z 0 to 1000 and y 1.5 to 2.5. It is on layer 9, the
        // layer that SetPosition's mask selects.
        GameObject runway = Layer(Scaled(Make("Runway", r, 0, 2, 500), 30, 1, 1000), 9);
        Box(runway);
        Renderer(runway, 3);
        Add<RoadControl>(runway);
        // The tower is 20 by 80 by 20 at x 150, z 800, reaching from y 0 to 80 beside the runway.
        Box(Scaled(Make("Tower", r, 150, 40, 800), 20, 80, 20));
        GameObject scenery = Make("Scenery", r, 0, 0, 0, Make("Trees"), Make("Houses"));
        // GetChild 0 and 1 are Trees and Houses, in the order they were passed to Make.
        Renderer(scenery.transform.GetChild(0).gameObject);
        Renderer(scenery.transform.GetChild(1).gameObject);
        Add<SceneStaticCombine>(scenery);
        // The Light is added to the Sun's own object inside the setup, so sceneLight holds exactly
        // that one light.
        Add<QuickLightMappingSetting>(Make("Sun", r, 0, 500, 0), q => q.sceneLight = new[] { Add<Light>(q.gameObject) });
        Add<WaterAreaControl>(Make("Water", r), w => w.targetPosition = new Vector3(0, 0, 0));
        Add<DW_BoatController>(Make("Boat", r, -500, 0, 300), b => b.rigidbody.isKinematic = true);

        // The ring is on layer 11 at z 1400, 400 past the runway's far end, scaled 24 by 24 by 4;
        // its trigger box takes the same scale.
        GameObject ring = Layer(Scaled(Make("Ring", r, 0, 10, 1400), 24, 24, 4), 11);
        Box(ring, true);
        Renderer(ring);
        GameMissonTarget ringTarget = Add<GameMissonTarget>(ring, t =>
        {
            t.targetName = "FlyPoint";
            t.flyPointMaxDistance = 0;
            t.looklist = new LookObj[0];
            t.slip = Make("Frame", ring.transform).transform;
        });
        // RingHere is a child marker pointing back at the ring's own target.
        Add<RingHere>(Make("RingHere", ring.transform), h => h.mission = ringTarget);

        // The lighthouse sits at x -250, z 2300, which is 900 beyond the ring.
        GameObject lighthouse = Make("Lighthouse", r, -250, 40, 2300);
        GameMissonTarget photo = Add<GameMissonTarget>(lighthouse, t =>
        {
            t.targetName = "FlyPoint";
            t.looklist = new[] { Add<LookObj>(Make("Top", lighthouse.transform, 0, 30, 0)), Add<LookObj>(Make("Base", lighthouse.transform, 0, -30, 0)) };
            t.slip = Make("Frame", lighthouse.transform).transform;
        });
        // Each LookObj is scaled to 6 and given a renderer after the target's setup has filled
        // looklist.
        foreach (LookObj point in photo.looklist)
        {
            Renderer(Scaled(point.gameObject, 6, 6, 6));
        }

        // At z 850 with a trigger 300 long, the stop zone covers z 700 to 1000, the far end of the
        // runway, and it is 30 wide like the runway.
        GameObject stop = Layer(Make("StopPoint", r, 0, 10, 850), 11);
        Add<BoxCollider>(stop, b =>
        {
            b.isTrigger = true;
            b.size = new Vector3(30, 8, 300);
        });
        GameMissonTarget stopTarget = Add<GameMissonTarget>(stop, t =>
        {
            t.targetName = "StopPoint";
            // SetPosition is added to the same stop object within the target's setup, with a
            // target height of 3 and a mask of layer 9 only.
            t.setPositionControl = Add<SetPosition>(stop, s =>
            {
                s.targetHeight = 3;
                s.linecastLayer = 1 << 9;
            });
        });
        Make("stopHere", stop.transform);
        // The particle object gets its own renderer and a reference to the stop target.
        Add<ParticalCtrl>(Make("StopParticle", stop.transform), p =>
        {
            Renderer(p.gameObject);
            p.stoppoint = stopTarget;
        });
        // Missions are listed in flight order: ring, photo, then stop.
        Add<MissionCtrl>(Make("a_Mission", r), m => m.missionList = new[] { ringTarget, photo, stopTarget });

        // The plane is built after the missions, under the level root.
        Plane(r);
        Add<Tutorial>(Make("Tutorial", r), t =>
        {
            t.photoSpecialTip = Text("PhotoTip", t.transform, 0, 100, "Press the camera to take the photo").gameObject;
            t.controlColumnTip = Text("ControlTip", t.transform, 0, 100, "Drag the stick to climb and turn").gameObject;
            // Both tips are built with their text and then switched off, so Look lists neither
            // until they are activated.
            t.photoSpecialTip.SetActive(false);
            t.controlColumnTip.SetActive(false);
        });
        return root;
    }

    /// <summary>
    /// The plane on the runway, wheels on its surface, hit boxes clear of it, with its camera rig,
    /// stick, wind and effects.
    /// </summary>
    static plane Plane(Transform level)
    {
        // The plane starts at y 4, z 30, near the start of the runway, with the ring and
        // lighthouse further along +z.
        GameObject go = Make("Plane", level, 0, 4, 30);
        Transform t = go.transform;
        Add<Rigidbody>(go, b =>
        {
            b.mass = 10;
            b.angularDrag = 20;
        });
        plane p = Add<plane>(go);
        p.flySound = Add<AudioSource>(go, s =>
        {
            s.loop = true;
            s.playOnAwake = false;
        });
        // Three trigger boxes: a body 8 long, wings 12 wide and 0.4 thick, and a tail 1.5 up and
        // 3.5 back.
        p.hitBoxList = new[] { HitBox("HitBody", t, 0, 0.3f, 0, 2, 1.2f, 8), HitBox("HitWings", t, 0, 0.3f, 0.5f, 12, 0.4f, 2), HitBox("HitTail", t, 0, 1.5f, -3.5f, 0.4f, 2, 1) };
        // landCube sits 1 below the plane on layer 11, the mission layer, as a 3 by 3 trigger.
        Add<BoxCollider>(Layer(Make("landCube", t, 0, -1, 0), 11), b =>
        {
            b.isTrigger = true;
            b.size = new Vector3(3, 1, 3);
        });
        // The wheels sit 1 below the plane's origin, at y 3 in the level, with the runway top at
        // 2.5. The front pair is at z 2 and the back pair at z -2, each 1 to either side.
        p.fw1 = Wheel("WheelFL", t, -1, 2);
        p.fw2 = Wheel("WheelFR", t, 1, 2);
        p.bw1 = Wheel("WheelBL", t, -1, -2);
        p.bw2 = Wheel("WheelBR", t, 1, -2);
        p.wheelList = new[] { Make("GearFront", t, 0, -1, 2), Make("GearBack", t, 0, -1, -2) };
        p.planeProjector = Add<Projector>(Make("Shadow", t));
        p.planeExpEffect = Add<ParticleSystem>(Make("Explosion", t)).gameObject;
        // The fire and splash effects come through EngineHost.Asset and are not children of the
        // plane, unlike the explosion.
        p.fireEffect = EngineHost.Asset(() => Add<ParticleSystem>(Make("Fire")).gameObject);
        p.waterEffect = EngineHost.Asset(() => Add<ParticleSystem>(Make("Splash")).gameObject);
        p.flyEffect = Add<FlyEffect>(Make("HighFlyEffect", t, 0, 0, 0, Child("Clouds")));
        Add<ParticleSystem>(p.flyEffect.transform.GetChild(0).gameObject);
        p.joy = Add<MPJoystick>(Make("Joystick", t));

        GameObject cam = Make("ThirdCamera", t, 0, 5, -20);
        // The MainCamera tag is what Unity's Camera.main looks up.
        cam.tag = "MainCamera";
        Add<Camera>(cam, c => c.farClipPlane = 5000);
        GameObject arrow = Make("Arrow", t, 0, 1, 6);
        Renderer(arrow);
        GameObject action = Make("ActionView", t, 10, 3, 10, Child("Eye"), Child("Target"));
        // ActionView sits at (10, 3, 10) from the plane, so Target's local (-10, -3, -10) puts it
        // back at the plane's origin, while Eye keeps the position it got when attached.
        action.transform.GetChild(1).localPosition = new Vector3(-10, -3, -10);
        p.ThirdCamera = Add<ThirdCameraCtrl>(cam, c =>
        {
            c.lookTarget = go;
            // The follow cube sits at the camera's starting offset of (0, 5, -20); the landing one
            // is closer, at (0, 4, -16).
            c.followCube = Make("FollowCube", t, 0, 5, -20);
            c.landingFollowCube = Make("LandingFollowCube", t, 0, 4, -16);
            c.firstCube = Make("FirstCube", t, 0, 1.2f, 2);
            c.firstViewLookTarget = Make("FirstLookTarget", t, 0, 1, 50).transform;
            Renderer(c.firstViewLookTarget.gameObject);
            c.actionFollowCube = action.transform.GetChild(0);
            c.actionFollowCubeTarget = action.transform.GetChild(1);
            c.arrowCtrol = Add<ArrowCtrl>(arrow);
        });
        Add<WindControl>(Make("Wind", t, 0, 0, 0, Child("Streaks")), w =>
        {
            w.targetRigidBody = go.rigidbody;
            w.speedRange = new Vector2(10, 60);
            w.rateRangeLimit = new Vector2(5, 25);
            w.windParticleSystem = new[] { Add<ParticleSystem>(w.transform.GetChild(0).gameObject) };
            w.targetPositions = new List<Vector3> { new Vector3(0, 0, 5), new Vector3(0, 2, -5) };
            // The trails sit at x -6 and 6, the tips of the 12-wide wing hit box.
            w.trailRenders = new List<TrailRenderer> { Add<TrailRenderer>(Make("TrailLeft", t, -6, 0.3f, 0)), Add<TrailRenderer>(Make("TrailRight", t, 6, 0.3f, 0)) };
            // WindControl takes the ThirdCameraCtrl assigned above, so the camera setup has to
            // come first.
            w.thirdCameraCtrl = p.ThirdCamera;
        });
        return p;
    }

    static HitDetect HitBox(string name, Transform plane, float x, float y, float z, float sx, float sy, float sz)
    {
        // The trigger box and HitDetect go on one child of the plane, which HitBox returns as the
        // HitDetect.
        GameObject go = Make(name, plane, x, y, z);
        Add<BoxCollider>(go, b =>
        {
            b.isTrigger = true;
            b.size = new Vector3(sx, sy, sz);
        });
        return Add<HitDetect>(go);
    }

    static WheelCollider Wheel(string name, Transform plane, float x, float z)
    {
        // Each wheel is a child 1 below the plane; only x and z vary between the four.
        return Add<WheelCollider>(Make(name, plane, x, -1, z));
    }

    #endregion
}
