/*
 * Opens and closes a settings panel through a UITween and tracks whether it is shown in isInShow.
 * At start it sets the sound and music buttons from the saved GameData flags.
 */
using UnityEngine;

public class Setting : MonoBehaviour
{

    public SoundButton sound;
    public SoundButton music;
    public bool isInShow = false;
    public UITween settingTween;
    
	void Start () {
        // Only off states are pushed; when a flag is on, the button keeps its own isOn value.
        if (!GameData.isMusicOn)
        {
            music.SetState(false);
        }
        if (!GameData.isSoundOn)
        {
            sound.SetState(false);
        }

        // The panel starts hidden, so the first Toggle shows it.
        settingTween.SetHide();
        isInShow = false;
	}

    public void Toggle()
    {
        if(isInShow == false)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }
    
    public void Hide()
    {
        Debug.Log("Hide");
        settingTween.Hide();
        isInShow = false;
    }

    public void Show()
    {
        Debug.Log("Show");
        settingTween.Show();
        isInShow = true;
    }
}
