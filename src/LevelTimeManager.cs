/*
 * Holds per-level time limits and gold, silver and copper win thresholds, looked up by a 1-based
 * level number. GetInstance returns the single instance and, when none exists, loads and
 * instantiates a prefab named after the class. Awake also sets the instance, so a copy placed in a
 * scene takes over. With debugVersion on, Awake doubles every game time. Context-menu methods
 * shift the arrays by levelAdjustTime and open the win or game-over menu for testing.
 */
using UnityEngine;

public class LevelTimeManager : MonoBehaviour {

    public int currentLevel;
    public float levelAdjustTime;
    public float[] gameTimeArray;
    public int[] gameWinGoldTimeArray;
    public int[] gameWinGilverTimeArray;
    public int[] gameWinCopperTimeArrary;

    public float actionTimeAdded = 10;
    // when is on, set the time = time * 2;
    public bool debugVersion = true;


    public bool win = false;
    public bool pause = false;
    public bool over = false;
    private static LevelTimeManager _instance;
    public static LevelTimeManager GetInstance()
    {
        if (_instance == null)
        {
            // The prefab must be at Prefab/LevelTimeManager inside a Resources folder; Reset gives
            // the object that name.
            GameObject instanceObject = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/" + typeof(LevelTimeManager).ToString()));
            _instance = instanceObject.GetComponent<LevelTimeManager>();
        }

        return _instance;
    }

    public void Reset()
    {
        this.name = typeof(LevelTimeManager).ToString();
    }

    public void Awake()
    {
        if (debugVersion == true )
        {
            for (int i = 0; i < gameTimeArray.Length; ++i)
            {
                // The doubling is done in place on each Awake, so an entry of 30 becomes 60.
                gameTimeArray[i] = gameTimeArray[i] * 2;
            }
        }
        // The instance is set after the doubling; a second instance replaces the first as the one
        // GetInstance returns.
        _instance = this;
    }

    public float actionTimeAddedGet
    {
        get
        {
            return levelAdjustTime + actionTimeAdded;
        }
    }

    public float GetGameTime(int i = 0)
    {
        // Level i reads index i - 1 clamped into range, so the default 0 and level 1 both read the
        // first entry, and levels past the end read the last. Example: entry 60, levelAdjustTime 5
        // and actionTimeAdded 10 give 75. An empty array throws.
        return gameTimeArray[Mathf.Clamp(i - 1, 0, gameTimeArray.Length - 1)] + actionTimeAddedGet;
    }

    public int GetGameWinGoldTime(int i = 0)
    {
        return gameWinGoldTimeArray[Mathf.Clamp(i - 1, 0, gameWinGoldTimeArray.Length - 1)];
    }

    public int GetGameWinSilverTime(int i = 0)
    {
        return gameWinGilverTimeArray[Mathf.Clamp(i - 1, 0, gameWinGilverTimeArray.Length - 1)];
    }

    public int GetGameWinCopperTime(int i = 0)
    {
        return gameWinCopperTimeArrary[Mathf.Clamp(i - 1, 0, gameWinCopperTimeArrary.Length - 1)];
    }

    void Update()
    {
        // Mirrors GameData.nowLevel every frame; the getters do not read it.
        currentLevel = GameData.nowLevel;
    }


    #region Adjust Time

    [ContextMenu("gameTimeArray")]
    public void AdjustGameTimeArray()
    {
        for (int i = 0; i < gameTimeArray.Length; ++i)
        {
            // levelAdjustTime is truncated to an int before it is added, so 2.7 adds 2.
            gameTimeArray[i] = gameTimeArray[i] + (int)levelAdjustTime;
        }
    }

    [ContextMenu("AdjustGoldTimeArray")]
    public void AdjustGoldTimeArray()
    {
        for (int i = 0; i < gameWinGoldTimeArray.Length; ++i)
        {
            gameWinGoldTimeArray[i] = gameWinGoldTimeArray[i] + (int)levelAdjustTime;
        }
    }

    [ContextMenu("AdjustSilverTimeArray")]
    public void AdjustSilverTimeArray()
    {
        for (int i = 0; i < gameWinGilverTimeArray.Length; ++i)
        {
            gameWinGilverTimeArray[i] = gameWinGilverTimeArray[i] + (int)levelAdjustTime;
        }
    }

    [ContextMenu("AdjustCopperTimeArray")]
    public void AdjustCopperTimeArray()
    {
        for (int i = 0; i < gameWinCopperTimeArrary.Length; ++i)
        {
            gameWinCopperTimeArrary[i] = gameWinCopperTimeArrary[i] + (int)levelAdjustTime;
        }
    }
    #endregion

    #region Win Over Test
    [ContextMenu("SetGameWin")]
    public void SetGameWin()
    {
        // Needs an object named a_FlyUICamera with a FlyUICtrl component in the scene.
        GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().winMenu.Show();
    }

    [ContextMenu("SetGameOver")]
    public void SetGameOver()
    {
        GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().gameoverMenu.Show(0);
    }
    #endregion
}
