using UnityEngine;

/// <summary>
/// A panel that slides between its hidden and shown local positions; found by its object's name.
/// </summary>
public class UITween : MonoBehaviour
{
    public Vector3 showTargetPosition;
    public Vector3 hideTargetPosition;
    public float tweenTime = 0.3f;

    public void Show()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", showTargetPosition, "islocal", true, "time", tweenTime, "easeType", iTween.EaseType.easeOutBack));
    }

    public void Hide()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", hideTargetPosition, "islocal", true, "time", tweenTime, "easeType", iTween.EaseType.easeOutSine));
    }

    /// <summary>
    /// Hidden at once, without sliding.
    /// </summary>
    public void SetHide()
    {
        iTween.Stop(gameObject);
        transform.localPosition = hideTargetPosition;
    }

    /// <summary>
    /// Shows the panel of that name; where the scene has none, nothing happens.
    /// </summary>
    public static void ShowTween(string name)
    {
        UITween tween = Find(name);
        if (tween != null)
        {
            tween.Show();
        }
    }

    public static void HideTween(string name)
    {
        UITween tween = Find(name);
        if (tween != null)
        {
            tween.Hide();
        }
    }

    static UITween Find(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>())
        {
            if (tween.name == name)
            {
                return tween;
            }
        }
        return null;
    }
}
