using UnityEngine;

/// <summary>
/// In-level hints, each shown for showTime seconds the first time it is asked for; GetInstance is
/// null in a scene without one.
/// </summary>
public class Tutorial : MonoBehaviour
{
    public GameObject photoSpecialTip;
    public GameObject controlColumnTip;
    public float showTime = 3;
    private bool photoSpecialShown;
    private bool controlColumnShown;
    private float photoSpecialLeft;
    private float controlColumnLeft;
    private static Tutorial _instance = null;

    public static Tutorial GetInstance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;
    }

    void Update()
    {
        photoSpecialLeft = Countdown(photoSpecialTip, photoSpecialLeft);
        controlColumnLeft = Countdown(controlColumnTip, controlColumnLeft);
    }

    public void ShowPhotoSpecialTutorial()
    {
        if (!photoSpecialShown)
        {
            photoSpecialShown = true;
            photoSpecialLeft = showTime;
            photoSpecialTip.SetActive(true);
        }
    }

    public void ShowControlColumn()
    {
        if (!controlColumnShown)
        {
            controlColumnShown = true;
            controlColumnLeft = showTime;
            controlColumnTip.SetActive(true);
        }
    }

    /// <summary>
    /// Runs a shown hint's time down and hides it when the time is out.
    /// </summary>
    private float Countdown(GameObject tip, float left)
    {
        if (left > 0)
        {
            left -= Time.deltaTime;
            if (left <= 0)
            {
                tip.SetActive(false);
            }
        }
        return left;
    }
}
