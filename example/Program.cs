// The start: does Unity's part. It registers the game's scenes and prefabs, loads the splash, runs
// frames and plays the player's typed commands until the input ends or the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        Game.Register();
        EngineHost.Start("Splash");
        EngineHost.SendApplicationMessage("OnApplicationFocus", true);
        string line;
        while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Player.Do(line);
            }
            catch (Exception e)
            {
                // As in Unity, an exception from a handler is logged and the game goes on.
                Console.WriteLine("Exception: " + e);
            }
        }
        EngineHost.SendApplicationMessage("OnApplicationQuit");
    }
}

/// <summary>
/// The typed commands: press, down, up, touch, lift, wait, leave, return and look. Each command but
/// wait and look is followed by one frame.
/// </summary>
public static class Player
{
    public const string Usage = "Commands: press NAME, down NAME [FINGER], up NAME, touch ID X Y, lift ID, wait SECONDS, leave, return, look";

    public static void Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        bool numbersFirst = w[0] == "touch" || w[0] == "lift" || w[0] == "wait";
        float[] n = w.Skip(numbersFirst ? 1 : 2).Select(Number).ToArray();
        if (n.Any(float.IsNaN) || w.Length < (w[0] == "touch" ? 4 : w[0] == "look" || w[0] == "leave" || w[0] == "return" ? 1 : 2))
        {
            Console.WriteLine(Usage);
            return;
        }
        switch (w[0])
        {
            case "press":
                Down(w[1], 0);
                Up(w[1]);
                break;
            case "down":
                Down(w[1], n.Length > 0 ? (int)n[0] : 0);
                break;
            case "up":
                Up(w[1]);
                break;
            case "touch":
                EngineHost.Touch((int)n[0], n[1], n[2]);
                break;
            case "lift":
                EngineHost.Lift((int)n[0]);
                break;
            case "wait":
                EngineHost.Run(n[0]);
                return;
            case "leave":
                // The player switches to another app.
                EngineHost.SendApplicationMessage("OnApplicationFocus", false);
                EngineHost.SendApplicationMessage("OnApplicationPause", true);
                break;
            case "return":
                EngineHost.SendApplicationMessage("OnApplicationPause", false);
                EngineHost.SendApplicationMessage("OnApplicationFocus", true);
                break;
            case "look":
                Console.WriteLine(Look());
                return;
            default:
                Console.WriteLine(Usage);
                return;
        }
        EngineHost.Step();
    }

    /// <summary>
    /// A number, or NaN where the text is none.
    /// </summary>
    static float Number(string text)
    {
        float value;
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : float.NaN;
    }

    /// <summary>
    /// The shown button of that name: a tk2d button or a uGUI one.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject found = EngineHost.Objects.FirstOrDefault(g => g.name == name && Shown(g) && (g.GetComponent<tk2dButton>() != null || g.GetComponent<Button>() != null));
        if (found == null)
        {
            Console.WriteLine("No button " + name + " on the screen");
        }
        return found;
    }

    static void Down(string name, int finger)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            return;
        }
        foreach (IPointerDownHandler handler in go.GetComponents<IPointerDownHandler>())
        {
            handler.OnPointerDown(new PointerEventData());
        }
        if (go.GetComponent<tk2dButton>() != null)
        {
            go.GetComponent<tk2dButton>().Down(finger);
        }
    }

    /// <summary>
    /// Lets go: a held tk2d button wherever it is now, or a uGUI button on the screen.
    /// </summary>
    static void Up(string name)
    {
        GameObject go = EngineHost.Objects.FirstOrDefault(g => g.name == name && (g.GetComponent<tk2dButton>() != null || g.GetComponent<Button>() != null && Shown(g)));
        if (go == null)
        {
            return;
        }
        foreach (IPointerUpHandler handler in go.GetComponents<IPointerUpHandler>())
        {
            handler.OnPointerUp(new PointerEventData());
        }
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(new PointerEventData());
        }
        if (go.GetComponent<tk2dButton>() != null)
        {
            go.GetComponent<tk2dButton>().Up();
        }
    }

    /// <summary>
    /// On the screen: not scaled to nothing, and within the screen of its camera (or of the world
    /// origin), so parked pages and slid-away panels do not count.
    /// </summary>
    public static bool Shown(GameObject go)
    {
        Vector3 scale = go.transform.lossyScale;
        Transform view = go.transform;
        while (view.parent != null && view.GetComponent<Camera>() == null)
        {
            view = view.parent;
        }
        Vector3 offset = go.transform.position - (view.GetComponent<Camera>() != null ? view.position : Vector3.zero);
        return scale.x != 0 && scale.y != 0 && Mathf.Abs(offset.x) <= Screen.width / 2 && Mathf.Abs(offset.y) <= Screen.height / 2;
    }

    /// <summary>
    /// What the screen shows: the scene, texts, buttons and sprites, level tiles, menus, the
    /// loading bar, the plane and its mission, and the sounds playing.
    /// </summary>
    public static string Look()
    {
        List<string> lines = new List<string> { "scene: " + Application.loadedLevelName };
        GameObject[] shown = EngineHost.Objects.Where(Shown).ToArray();
        lines.Add("texts: " + string.Join(" | ", shown.SelectMany(g => g.GetComponents<tk2dTextMesh>().Select(t => t.shownText).Concat(g.GetComponents<Text>().Select(t => t.text))).Where(t => t != "")));
        lines.Add("buttons: " + string.Join(", ", shown.Where(g => g.GetComponent<tk2dButton>() != null || g.GetComponent<Button>() != null).Select(g => g.name)));
        lines.Add("sprites: " + string.Join(", ", shown.SelectMany(g => g.GetComponents<tk2dSprite>()).Where(s => s.color.a > 0).Select(s => s.name + "=" + s.spriteName)));
        IEnumerable<LevelButton> tiles = shown.Select(g => g.GetComponent<LevelButton>()).Where(b => b != null);
        if (tiles.Any())
        {
            lines.Add("levels: " + string.Join(", ", tiles.Select(b => b.level + (b.isunlock ? " stars " + b.grade : " locked"))));
        }
        foreach (Loading loading in shown.Select(g => g.GetComponent<Loading>()).Where(l => l != null))
        {
            lines.Add("loading " + loading.percentText.text);
        }
        foreach (GameObject menu in shown.Where(g => g.GetComponent<GameStopMenu>() != null || g.GetComponent<WinMenu>() != null || g.GetComponent<GameOverMenu>() != null))
        {
            lines.Add("menu: " + menu.name);
        }
        plane p = plane.GetIntance();
        if (p != null)
        {
            MissionCtrl mission = MissionCtrl.GetInstance();
            lines.Add(string.Format("plane: {0} speed {1:F0} height {2:F0} heading {3:F0} at {4}", p.state, p.GetSpeed(), p.transform.position.y, p.transform.eulerAngles.y, p.transform.position));
            if (mission != null && mission.nowTarget != null)
            {
                lines.Add(string.Format("mission: {0} of {1}, {2} {3} at {4:F0}{5}", mission.nowMissionID + 1, mission.missionList.Length, mission.nowTarget.targetName, mission.nowTarget.name, mission.nowTarget.currentDistance, mission.nowTarget.isOver ? ", done" : ""));
            }
        }
        lines.Add("sounds: " + string.Join(", ", EngineHost.Objects.SelectMany(g => g.GetComponents<AudioSource>()).Where(s => s.isPlaying && !s.mute).Select(s => s.name)));
        return string.Join(Environment.NewLine, lines);
    }
}
