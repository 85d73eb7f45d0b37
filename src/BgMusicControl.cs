using UnityEngine;

/// <summary>
/// The menu music source, muted while music is off.
/// </summary>
public class BgMusicControl : MonoBehaviour
{
    public AudioSource bgMusic;
    private static BgMusicControl _instance = null;

    public static BgMusicControl GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        bgMusic.mute = !GameData.isMusicOn;
    }
}
