/*
 * Toggles music or sound on click and shows openSprite only while on. isMusic decides whether the
 * GameData music flag or the sound flag is written. For music, the background music source is also
 * muted or unmuted at once. Each click saves GameData.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour {

    public bool isOn = true;
    public bool isMusic = true;
    public Image openSprite;

    /// <summary>
    /// Changes only the field and the image, and does not write GameData.
    /// </summary>
    public void SetState(bool ison)
    {
        isOn = ison;
        openSprite.enabled = isOn;
    }

    public void OnClick()
    {
        SetState(!isOn);

        if (isMusic)
        {
            if (isOn == false)
            {
                GameData.isMusicOn = false;
            }
            else
            {
                GameData.isMusicOn = true;
            }
            BgMusicControl.GetInstance().bgMusic.mute = !GameData.isMusicOn;
        }
        else
        {
            if (isOn == false)
            {
                GameData.isSoundOn = false;
            }
            else
            {
                GameData.isSoundOn = true;
            }

        }

        GameData.SaveData();
    }
}
