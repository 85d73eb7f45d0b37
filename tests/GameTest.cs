using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the game as the start joins it, on a fresh engine, with its own PlayerPrefs file.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        Restart();
    }

    /// <summary>
    /// A new run of the game: what PlayerPrefs hold is kept, everything else starts over.
    /// </summary>
    protected void Restart(bool debugVersion = false)
    {
        EngineHost.Reset();
        EngineHost.PrefsFile = prefs;
        GameData.isStop = false;
        GameData.isMusicOn = GameData.isSoundOn = true;
        GameData.nowLevel = 1;
        SceneCtrl.fristPageName = "GameStart";
        Game.Register(debugVersion);
    }

    /// <summary>
    /// No script may have thrown along the way.
    /// </summary>
    public void Dispose()
    {
        File.Delete(prefs);
        Assert.Equal(0, EngineHost.exceptionCount);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Do(command);
        }
    }

    protected static void Wait(float seconds)
    {
        EngineHost.Run(seconds);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static plane Plane { get { return plane.GetIntance(); } }
    protected static MissionCtrl Mission { get { return MissionCtrl.GetInstance(); } }
    protected static FlyUICtrl Ui { get { return Find<FlyUICtrl>("a_FlyUICamera"); } }

    /// <summary>
    /// From the splash to the start menu.
    /// </summary>
    protected static void Menu()
    {
        EngineHost.Start("Splash");
        Wait(0.1f);
    }

    /// <summary>
    /// Level n running in Scene, as the loading screen leaves it.
    /// </summary>
    protected static void Level(int n = 1)
    {
        GameData.nowLevel = n;
        EngineHost.Start("Scene");
        Wait(0.1f);
    }

    /// <summary>
    /// The plane in the air at a point and heading, flying level at speed.
    /// </summary>
    protected static void Fly(Vector3 at, float heading, float speed = 60)
    {
        Plane.transform.position = at;
        Plane.transform.rotation = Quaternion.Euler(0, heading, 0);
        Plane.state = PlaneState.Flight;
        Plane.flySpeed = speed;
        Plane.fallSpeed = 0;
    }

    /// <summary>
    /// The sounds that can be heard, as look lists them.
    /// </summary>
    protected static string Sounds()
    {
        string look = Player.Look();
        return look.Substring(look.LastIndexOf("sounds:"));
    }

    protected static string Output(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return writer.ToString();
    }
}
