/*
 * Lays out a menu's buttons in a row or column from a start position and a spacing. It has one
 * layout for the normal menu and another for when the remove-ads button is hidden. Start applies
 * the normal layout, then registers the component with the manager singleton in the field that
 * matches its menuType. After that, calls such as HideRemoveAdsButton can switch the layout.
 * SetPositions places each button relative to the one before it, reading element sizes from
 * GameUImenuAdjustElement.
 */
using UnityEngine;

public class GameUImenuAdjust : MonoBehaviour {
    public MenuType menuType;
    public AjustType adjustType;
    /// <summary>
    /// When true, buttons are spaced by the interval alone; otherwise half of each neighbour's size
    /// is added along the adjusted axis.
    /// </summary>
    public bool ignoreElementSize;

    public UITween moreGamesUItween;
    public GameObject removeAdsRectTransform;
    public GameUImenuAdjustElement[] buttonList;
    public Vector3 normalStateInterval;
    public Vector3 normalStartPosition;
    public Vector3 hasRemoveAdsStateInterval;
    public Vector3 hasRemoveAdsStartPosition;
    
	/// <summary>
	/// The normal layout is applied before the component is handed to the manager, so any state
	/// change the manager makes later overrides it.
	/// </summary>
	void Start () {
        SetNormalStateMenu();

        if (menuType == MenuType.Pause)
        {
            ZallalinSDKManager.GetInstance().stopMenu = this;
        }
        else if (menuType == MenuType.Over)
        {
            ZallalinSDKManager.GetInstance().overMenu = this;
        }
        else if (menuType == MenuType.Win)
        {
            ZallalinSDKManager.GetInstance().winMenu = this;
        }
        else if (menuType == MenuType.Cover)
        {
            ZallalinSDKManager.GetInstance().startSurfaceControl = this;
        }
        else if (menuType == MenuType.LevelSelect)
        {
            ZallalinSDKManager.GetInstance().chooseLevelControl = this;   
        }
        else if (menuType == MenuType.Help)
        {
            ZallalinSDKManager.GetInstance().helpControl = this;   
        }
	}

    #region RemoveAds
    public void HideRemoveAdsButton()
    {
        SetHasRemoveAdsStateMenu();
    }
    #endregion

    #region SetState
    [ContextMenu("SetNormalStateMenu")]
    public void SetNormalStateMenu()
    {
        removeAdsRectTransform.gameObject.SetActive(true);
        SetPositions(normalStartPosition, normalStateInterval);
    }

    [ContextMenu("SetHasRemoveAdsStateMenu")]
    public void SetHasRemoveAdsStateMenu()
    {
        removeAdsRectTransform.gameObject.SetActive(false);
        if (moreGamesUItween != null)
        {
            // Only the x of the tween's shown position is changed; its y and z keep their values.
            moreGamesUItween.showTargetPosition.x = 0;
        }
        SetPositions(hasRemoveAdsStartPosition, hasRemoveAdsStateInterval);
    }

    /// <summary>
    /// Puts buttonList[0] at startPosition and each later button at its predecessor's position plus
    /// interval on the enabled axes. Axes that are not adjusted keep the value carried over from
    /// startPosition, and z copies the previous button's z. Example: Horizontal, interval.x 10,
    /// sizes 40 and 60, previous x 0 gives 0 + 10 + (40 + 60) * 0.5 * 1 = 60.
    /// </summary>
    private void SetPositions(Vector3 startPosition, Vector3 interval)
    {
        Vector3 targetLocalPosition = Vector3.zero;
        // An empty list leaves every transform unchanged.
        if (buttonList.Length > 0)
        {
            targetLocalPosition = startPosition;
            buttonList[0].transform.localPosition = targetLocalPosition;
            for (int i = 1; i < buttonList.Length; ++i)
            {
                if (adjustType == AjustType.Horizontal || adjustType == AjustType.HorizontalAndVertical)
                {
                    targetLocalPosition.x = buttonList[i-1].transform.localPosition.x + interval.x;
                    if (ignoreElementSize == false)
                    {
                        // Mathf.Sign keeps the half-size gap in the direction of the interval; an
                        // interval of 0 gives a sign of 1, so the gap is added in the positive
                        // direction.
                        targetLocalPosition.x += (buttonList[i - 1].size.x + buttonList[i].size.x) * 0.5f * Mathf.Sign(interval.x);
                    }
                }
                if (adjustType == AjustType.Vertical || adjustType == AjustType.HorizontalAndVertical)
                {
                    targetLocalPosition.y = buttonList[i - 1].transform.localPosition.y + interval.y;
                    if (ignoreElementSize == false)
                    {
                        targetLocalPosition.y += (buttonList[i - 1].size.y + buttonList[i].size.y) * 0.5f * Mathf.Sign(interval.y);
                    }
                }
                targetLocalPosition.z = buttonList[i - 1].transform.localPosition.z;
                buttonList[i].transform.localPosition = targetLocalPosition;
            }
        }
    }
    #endregion
}
