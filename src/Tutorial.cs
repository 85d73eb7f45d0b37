using UnityEngine;

/// <summary>
/// In-level hints, each shown the first time it is asked for; GetInstance is null in a scene
/// without one.
/// </summary>
public class Tutorial : MonoBehaviour
{
    public GameObject photoSpecialTip;
    public GameObject controlColumnTip;
    private bool photoSpecialShown;
    private bool controlColumnShown;
    private static Tutorial _instance = null;

    public static Tutorial GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    public void ShowPhotoSpecialTutorial()
    {
        if (!photoSpecialShown)
        {
            photoSpecialShown = true;
            photoSpecialTip.SetActive(true);
        }
    }

    public void ShowControlColumn()
    {
        if (!controlColumnShown)
        {
            controlColumnShown = true;
            controlColumnTip.SetActive(true);
        }
    }
}
