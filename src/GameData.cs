/*
 * Holds game-wide static state: the audio flags, the pause flag read by the HUD and menus, the
 * current level, the total level count and a star-threshold table. Awake loads the audio flags
 * from PlayerPrefs. SaveData writes them back and stores the sum of the per-level stars under
 * allstars.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static bool isMusicOn = true;
    public static bool isSoundOn = true;
    public static bool isStop = false;
    /// <summary>
    /// Stars required per chapter, indexed by LevelK.id; valid indices are 0 to 4.
    /// </summary>
    public static int[] levelkstar = new int[]
		{
			0,
			10,
			25,
			40,
			55
		};
    public static int nowLevel = 1;
    public static int totalLevel = 30;
    public static bool inDebugMode = false;

    private void Awake()
    {
        LoadData();
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public static void LoadData()
    {
        // Level 1's unlock key is written on every load.
        PlayerPrefs.SetInt("level" + 1, 1);
        string musicSetting = PlayerPrefs.GetString("GameMusic", "True");
        string soundSetting = PlayerPrefs.GetString("GameSound", "True");

        // Any stored value other than "True" turns the setting off. SaveData stores bool.ToString
        // output ("True" or "False"), so the value round-trips.
        if (musicSetting == "True")
        {
            isMusicOn = true;
        }
        else
        {
            isMusicOn = false;
        }
        if (soundSetting == "True")
        {
            isSoundOn = true;
        }
        else
        {
            isSoundOn = false;
        }
    }

    public static void SaveData()
    {
        Debug.Log(isMusicOn.ToString());
        PlayerPrefs.SetString("GameMusic", isMusicOn.ToString());
        PlayerPrefs.SetString("GameSound", isSoundOn.ToString());
        int allstars = 0;

        // Sums levelstars1 through levelstars30; levels with no saved key add 0.
        for (int i = 1; i <= totalLevel; i++)
        {
            allstars += PlayerPrefs.GetInt("levelstars" + i, 0);
        }
        PlayerPrefs.SetInt("allstars", allstars);
    }
}
