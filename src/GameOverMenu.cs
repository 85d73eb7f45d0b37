/*
 * Game-over panel, hidden at zero scale until Show is called. Show pauses the game, stops the
 * plane, plays the lose sound, requests an interstitial, picks a tip sprite by reason code and
 * pops the menu in. Retry unpauses and reloads through Loading.LoadLevel.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour
{
    public GameObject menu;
    public tk2dButton reTryButton;
    public tk2dSprite tip;
    /// <summary>
    /// Makes repeated Show calls no-ops until OnRetry clears the flag.
    /// </summary>
    private bool isShow;
    private bool hasShowAds;

    private void Start()
    {
        base.transform.localScale = new Vector3(0f, 0f, 0f);
        this.reTryButton.ButtonPressedEvent += this.OnRetry;
    }

    private void OnRetry(tk2dButton evt)
    {
        GameData.isStop = false;
        base.transform.localScale = new Vector3(0f, 0f, 0f);
        this.isShow = false;
        Loading.LoadLevel();
    }

    private void Update()
    {
    }

    /// <summary>
    /// Editor context-menu entry; code 0 keeps the current tip sprite.
    /// </summary>
    [ContextMenu("ShowDefault")]
    public void ShowDefault()
    {
        this.Show(0);
    }

    public void Show(int i)
    {


        if (this.isShow)
        {
            return;
        }
        UITween.ShowTween("HouseAdOver");
        try
        {
            Debug.Log("插入广告");
            ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
        }
        catch
        {
            Debug.Log("插入广告 Error");
        }
        SoundEffect.PlayEffect("ps_Lose", 1f, 1f, 0);
        Debug.Log(" On Show Over menu Stop ");
        GameData.isStop = true;
        GameObject.Find("GamePlane").GetComponent<plane>().Stop();
        // Codes 1 to 3 select a tip; any other code leaves the sprite as it was.
        if (i == 1)
        {
            this.tip.SetSprite("t_go1");
        }
        if (i == 2)
        {
            this.tip.SetSprite("t_go2");
        }
        if (i == 3)
        {
            this.tip.SetSprite("t_go3");
        }


        base.transform.localScale = new Vector3(1f, 1f, 1f);
        // The menu starts at zero scale and grows to full size over 0.5 s, overshooting slightly
        // with easeOutBack.
        this.menu.transform.localScale = new Vector3(0f, 0f, 0f);
        iTween.ScaleTo(this.menu, iTween.Hash(new object[]
				{
					"scale",
					new Vector3(1f, 1f, 1f),
					"time",
					0.5,
					"easeType",
					iTween.EaseType.easeOutBack
				}));

        this.isShow = true;
    }
}
