/*
 * Pause panel, shown and hidden by FlyUICtrl.OnMenu. Continue goes back through OnMenu on the
 * a_FlyUICamera object, so unpausing uses the same toggle as the HUD button. Retry hides the panel
 * and reloads the level.
 */
using UnityEngine;

public class GameStopMenu : MonoBehaviour
{
    public tk2dButton continueButton;
    public tk2dButton retryButton;
    public GameObject menu;

    private void Start()
    {
        // Hidden at start; the pause menu appears only through Show.
        this.Hide();
        this.continueButton.ButtonPressedEvent += this.OnContinue;
        this.retryButton.ButtonPressedEvent += this.OnRetry;
    }

    private void OnRetry(tk2dButton evt)
    {
        this.Hide();
        Loading.LoadLevel();
    }

    private void OnContinue(tk2dButton evt)
    {
        GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().OnMenu(null);
    }

    private void Update()
    {
    }

    public void Hide()
    {
        base.transform.localScale = new Vector3(0f, 0f, 0f);
    }

    public void Show()
    {
        // Places the menu at local y 400, then slides it to y -40 over 0.5 s with an overshooting
        // easeOutBack.
        base.transform.localScale = new Vector3(1f, 1f, 1f);
        this.menu.transform.localPosition = new Vector3(0f, 400f, this.menu.transform.localPosition.z);
        iTween.MoveTo(this.menu, iTween.Hash(new object[]
				{
					"y",
					-40,
					"time",
					0.5,
					"islocal",
					true,
					"easeType",
					iTween.EaseType.easeOutBack
				}));
    }
}
