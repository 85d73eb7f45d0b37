using UnityEngine;

public static class TimeManager
{
    /// <summary>
    /// The game's time scale.
    /// </summary>
    public static float scale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
