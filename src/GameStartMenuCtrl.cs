/*
 * Title-screen actions: quit the application, log a Google Analytics page event and open the help
 * scene, or go to level select.
 */
using UnityEngine;

public class GameStartMenuCtrl : MonoBehaviour
{

    private void Start()
    {
    }

    private void OnExit()
    {
        Application.Quit();
    }

    public void OnHelp()
    {
        GoogleAnalyticsV4.instance.LogEvent("On Page", "How To Play", "--", 0);
        Loading.LoadScene("help", LoadingType.Normal, null, 0f, false);
    }

    public void OnStart()
    {
        Loading.LoadScene("LevelSelect", LoadingType.Normal, null, 0f, false);
    }
}
