// Stand-ins for the ad, analytics and rating services: nothing is shown or sent, each call is
// printed, and remove-ads is never bought.
using System;
using UnityEngine;

public class ZallalinSDK
{
    static ZallalinSDK instance = new ZallalinSDK();

    public static ZallalinSDK Instance()
    {
        return instance;
    }

    public void ShowInterstisialAdmob(string placement)
    {
        Debug.Log("Ad: interstitial not shown");
    }
}

/// <summary>
/// Holds the menus that would change layout once remove-ads is bought.
/// </summary>
public class ZallalinSDKManager
{
    static ZallalinSDKManager instance = new ZallalinSDKManager();

    public GameUImenuAdjust stopMenu;
    public GameUImenuAdjust overMenu;
    public GameUImenuAdjust winMenu;
    public GameUImenuAdjust startSurfaceControl;
    public GameUImenuAdjust chooseLevelControl;
    public GameUImenuAdjust helpControl;

    public static ZallalinSDKManager GetInstance()
    {
        return instance;
    }
}

public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}

namespace ZenmerexGames.Rateme
{
    /// <summary>
    /// Shows no rating prompt: the completed level is printed and the prompt's callback runs at once.
    /// </summary>
    public class RatemeLevelHandler
    {
        static RatemeLevelHandler instance = new RatemeLevelHandler();

        public static RatemeLevelHandler GetInstance()
        {
            return instance;
        }

        public void CompleteLevel(string level, Action onClosed)
        {
            Debug.Log("Rate me: level " + level + " complete");
            onClosed();
        }
    }
}

namespace poly2tri
{
    /// <summary>
    /// The triangulation library's namespace, which the game names but does not use.
    /// </summary>
    static class Poly2Tri
    {
    }
}

namespace LostPolygon.DynamicWaterSystem
{
    /// <summary>
    /// Stand-in for the water plug-in's solver, which the game's interfaces name but do not use.
    /// </summary>
    public class DynamicWaterSolver
    {
    }
}
