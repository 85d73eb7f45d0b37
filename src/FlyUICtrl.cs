/*
 * Drives the in-flight HUD. Start wires tk2d button events to handlers, and Update runs four
 * per-frame steps only while GameData.isStop is false: it moves the virtual stick, turns the
 * radar, counts down the mission time and shows or hides the photo button. The stick and the power
 * buttons write barState. The stick sets x and y to ±1 once it is past a dead zone, and the power
 * buttons set y directly. OnMenu toggles the shared GameData.isStop flag together with the plane,
 * the pause menu and the pause-button sprite. The view and reset buttons do nothing while the game
 * is paused or while the plane is being destroyed.
 */
using System;
using UnityEngine;

public class FlyUICtrl : MonoBehaviour
{
    /// <summary>
    /// Stick output. x is -1, 0 or 1 from sideways drag. y keeps its last value until the stick
    /// crosses a threshold or a power button is pressed or released.
    /// </summary>
    public Vector2 barState;
    public tk2dSprite menuButtonSprite;
    public GameStopMenu stopMenu;
    public WinMenu winMenu;
    public GameOverMenu gameoverMenu;
    public tk2dButton viewButton;
    public tk2dButton menuButton;
    public tk2dButton planeResetButton;
    public tk2dButton ctrlBar;
    public tk2dSprite cabin1;
    public tk2dSprite cabin2;
    public GameObject ragder;
    public plane gamePlane;
    /// <summary>
    /// True between the stick's button-down and button-up events; BarCtrlDeal uses it to choose
    /// between following the finger and springing back.
    /// </summary>
    public bool isBarCtrling;
    /// <summary>
    /// World y of the stick's rest position, read in Start; every threshold and clamp in
    /// BarCtrlDeal is an offset from this value or from barXZero.
    /// </summary>
    private float barZero;
    private float barXZero;
    /// <summary>
    /// When set, Start destroys this object.
    /// </summary>
    public bool istest;
    public tk2dTextMesh timetext;
    public tk2dButton upbutton;
    public tk2dButton downbutton;
    public tk2dButton photebutton;
    public Flash flash;
    public Flash blackMasker;
    public MissionCtrl missionCtrl;

    private void Start()
    {
        try
        {
            // Interstitial ad request; any exception is caught and only logged, so the rest of
            // Start still runs.
            Debug.Log("插入广告");
            ZallalinSDK.Instance().ShowInterstisialAdmob(string.Empty);
        }
        catch
        {
            Debug.Log("插入广告 Error");
        }

        // The scene must contain objects named a_Mission and GamePlane, because GetComponent is
        // called directly on the Find result.
        this.missionCtrl = GameObject.Find("a_Mission").GetComponent<MissionCtrl>();
        this.gamePlane = GameObject.Find("GamePlane").GetComponent<plane>();
        // The rest position is taken from wherever the stick sits when Start runs.
        this.barZero = this.ctrlBar.gameObject.transform.position.y;
        this.barXZero = this.ctrlBar.gameObject.transform.position.x;
        this.ctrlBar.ButtonDownEvent += this.OnBarDown;
        this.ctrlBar.ButtonUpEvent += this.OnBarUp;
        // Releasing either power button sets y to 0. Pressing the up button goes to DownuPower (y
        // = 1), and pressing the down button goes to DowndPower (y = -1).
        this.downbutton.ButtonUpEvent += this.UpPower;
        this.upbutton.ButtonUpEvent += this.UpPower;
        this.downbutton.ButtonDownEvent += this.DowndPower;
        this.upbutton.ButtonDownEvent += this.DownuPower;
        this.photebutton.ButtonPressedEvent += this.OnPhoto;
        if (this.istest)
        {
            UnityEngine.Object.Destroy(base.gameObject);
        }
        this.viewButton.ButtonPressedEvent += this.OnViewChange;
        this.menuButton.ButtonPressedEvent += this.OnMenu;
        this.planeResetButton.ButtonPressedEvent += this.OnResetPlane;


        // These tweened panels start hidden; OnMenu shows HouseAdPause, and GameOverMenu.Show
        // shows HouseAdOver.
        UITween.HideTween("HouseAdPause");
        UITween.HideTween("HouseAdOver");
        UITween.HideTween("HouseAdWin");
    }

    private void OnPhoto(tk2dButton evt)
    {
        this.flash.FlashImage();
        SoundEffect.PlayEffect("ps_photo", 1f, 1f, 0);

        // Only a FlyPoint target reacts to a photo: its slip is moved to y = -2000 and the target
        // is marked isOver, which makes FreashPhoto hide the button.
        if (missionCtrl.nowTarget.targetName == "FlyPoint")
        {
            missionCtrl.nowTarget.slip.transform.position = new Vector3(0, -2000, 0);
            missionCtrl.nowTarget.isOver = true;
        }
    }

    public void OnFreshBlackMask()
    {
        this.blackMasker.ShowMask();
    }

    /// <summary>
    /// Pause toggle. GameStopMenu's continue button also calls this with a null argument, which
    /// works because evt is never read.
    /// </summary>
    public void OnMenu(tk2dButton evt)
    {
        if (GameData.isStop)
        {
            GameData.isStop = false;
            UITween.HideTween("HouseAdPause");
            this.gamePlane.Run();
            this.stopMenu.Hide();
            menuButtonSprite.SetSprite("t_stop");
        }
        else
        {
            Debug.Log(" On menu Stop ");
            GameData.isStop = true;
            UITween.ShowTween("HouseAdPause");
            this.gamePlane.Stop();
            this.stopMenu.Show();
            menuButtonSprite.SetSprite("t_play");
        }
    }

    private void OnResetPlane(tk2dButton evt)
    {
        // Levels the plane by tweening its z rotation to 0 over 0.5 s linearly. The tween is
        // skipped while paused or while the plane is in either destroy state.
        if (!GameData.isStop && gamePlane.state != PlaneState.Destroy && gamePlane.state != PlaneState.Destroying)
        {
            iTween.RotateTo(this.gamePlane.gameObject, iTween.Hash(new object[]
				{
					"z",
					0,
					"time",
					0.5,
					"easeType",
					iTween.EaseType.linear
				}));
        }
    }

    public void OnLevelSelect()
    {
        Loading.LoadScene("LevelSelect", LoadingType.Normal, null, 0.5f, true);
    }

    private void OnViewChange(tk2dButton evt)
    {
        if (GameData.isStop || gamePlane.state == PlaneState.Destroy || gamePlane.state == PlaneState.Destroying)
        {
            return;
        }
        ChangeView();
    }

    private void Update()
    {
        // While paused, none of these steps runs, so the timer freezes and the stick stops
        // following the finger.
        if (!GameData.isStop)
        {
            this.BarCtrlDeal();
            this.RaDarUpDate();
            this.TimeCtrl();
            this.FreashPhoto();
        }
    }

    /// <summary>
    /// Shows the photo button (scale 1) or hides it (scale 0). It is shown only when the current
    /// target is a FlyPoint that is not over and whose isRendering is set; GameMissonTarget sets
    /// isRendering when every looklist entry is visible within its distance range.
    /// </summary>
    private void FreashPhoto()
    { 
        if (missionCtrl.nowTarget.targetName == "FlyPoint" && !missionCtrl.nowTarget.isOver)
        {
            if (missionCtrl.nowTarget.isRendering)
            {
                photebutton.transform.localScale = new Vector3(1, 1, 1);

				// Called on each frame the button is visible, as long as a tutorial instance
				// exists.
				if(Tutorial.GetInstance() != null)
				{
					Tutorial.GetInstance().ShowPhotoSpecialTutorial();
				}
            }
            else
            {
                photebutton.transform.localScale = new Vector3(0, 0, 0);
            }
        }
        else
        {
            photebutton.transform.localScale = new Vector3(0, 0, 0);
        }
    }

    public void UpPower(tk2dButton evt)
    {
        this.barState.y = 0f;
    }

    public void DownuPower(tk2dButton evt)
    {
        this.barState.y = 1f;
    }

    public void DowndPower(tk2dButton evt)
    {
        this.barState.y = -1f;
    }

    private void TimeCtrl()
    {
        // Counts the mission time down by the frame time. Commit is needed for the text mesh to
        // rebuild with the new string.
        this.missionCtrl.time -= Time.deltaTime;
        this.timetext.text = this.missionCtrl.time.GetTimeTypeString(2, ":", 0, false);
        this.timetext.Commit();
    }

    public void ChangeView()
    {
        this.gamePlane.NextCameraView();
    }

    private void RaDarUpDate()
    {
        Vector3 angles = new Vector3(0f, 0f, 0f);
        // The plane's yaw becomes the radar's screen rotation; for example, a heading of 90° about
        // y turns the radar 90° about z.
        angles.z = gamePlane.gameObject.transform.eulerAngles.y;
        this.ragder.gameObject.transform.rotation = Quaternion.Euler(angles);
    }

    /// <summary>
    /// Converts the stick's position into barState while it is held, and eases it back to rest when
    /// it is released.
    /// </summary>
    private void BarCtrlDeal()
    {
        if (this.isBarCtrling)
        {
            // y goes to ±1 only beyond 20 units from rest. For example, with rest y 100, a bar at
            // 125 gives 1, while a bar at 110 leaves the previous y unchanged.
            if (this.ctrlBar.gameObject.transform.position.y > this.barZero + 20f)
            {
                this.barState.y = 1f;
            }
            else if (this.ctrlBar.gameObject.transform.position.y < this.barZero - 20f)
            {
                this.barState.y = -1f;
            }
            // x uses a 19-unit threshold and, unlike y, drops back to 0 inside the dead zone.
            if (this.ctrlBar.gameObject.transform.position.x > this.barXZero + 19f)
            {
                this.barState.x = 1f;
            }
            else if (this.ctrlBar.gameObject.transform.position.x < this.barXZero - 19f)
            {
                this.barState.x = -1f;
            }
            else
            {
                this.barState.x = 0f;
            }
            // A finID of -1 means no finger is tracked; otherwise the matching touch is searched
            // for among the current touches.
            if (this.ctrlBar.finID != -1)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    if (touch.fingerId == this.ctrlBar.finID)
                    {
                        // An ended or cancelled touch stops the drag for this frame. Spring-back
                        // starts once OnBarUp clears isBarCtrling.
                        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                        {
                            break;
                        }
                        Vector3 position = this.ctrlBar.gameObject.transform.position;
                        // The bar follows the finger in world space through the button's camera,
                        // then is clamped to ±40 on y and ±20 on x. For example, with rest y 100,
                        // a finger at y 160 is held at 140.
                        position.y = this.ctrlBar.viewCamera.ScreenToWorldPoint(touch.position).y;
                        position.x = this.ctrlBar.viewCamera.ScreenToWorldPoint(touch.position).x;
                        this.ctrlBar.gameObject.transform.position = position;
                        if (this.ctrlBar.gameObject.transform.position.y > this.barZero + 40f)
                        {
                            Vector3 clampedPosition = this.ctrlBar.gameObject.transform.position;
                            clampedPosition.y = this.barZero + 40f;
                            this.ctrlBar.gameObject.transform.position = clampedPosition;
                        }
                        if (this.ctrlBar.gameObject.transform.position.y < this.barZero - 40f)
                        {
                            Vector3 clampedPosition = this.ctrlBar.gameObject.transform.position;
                            clampedPosition.y = this.barZero - 40f;
                            this.ctrlBar.gameObject.transform.position = clampedPosition;
                        }
                        // The x clamp of 20 lies just past the 19-unit threshold, so full sideways
                        // deflection reliably yields ±1.
                        if (this.ctrlBar.gameObject.transform.position.x > this.barXZero + 20f)
                        {
                            Vector3 clampedPosition = this.ctrlBar.gameObject.transform.position;
                            clampedPosition.x = this.barXZero + 20f;
                            this.ctrlBar.gameObject.transform.position = clampedPosition;
                        }
                        if (this.ctrlBar.gameObject.transform.position.x < this.barXZero - 20f)
                        {
                            Vector3 clampedPosition = this.ctrlBar.gameObject.transform.position;
                            clampedPosition.x = this.barXZero - 20f;
                            this.ctrlBar.gameObject.transform.position = clampedPosition;
                        }
                    }
                }
            }
        }
        else
        {
            // Released: x output is cleared at once, and the bar moves back at 200 units per
            // second on each axis.
            this.barState.x = 0f;
            Vector3 position = this.ctrlBar.gameObject.transform.position;
            if (position.y != this.barZero)
            {
                if (position.y > this.barZero)
                {
                    // Steps of deltaTime*200 stop at the rest point.
                    position.y = Mathf.Max(position.y - Time.deltaTime * 200f, this.barZero);
                }
                // At 60 fps each step is about 3.33 units, so a bar 40 below rest returns in about
                // 12 frames (0.2 s).
                if (position.y < this.barZero)
                {
                    position.y = Mathf.Min(position.y + Time.deltaTime * 200f, this.barZero);
                }
                if (position.x > this.barXZero)
                {
                    position.x = Mathf.Max(position.x - Time.deltaTime * 200f, this.barXZero);
                }
                if (position.x < this.barXZero)
                {
                    position.x = Mathf.Min(position.x + Time.deltaTime * 200f, this.barXZero);
                }
                this.ctrlBar.gameObject.transform.position = position;
            }
        }
    }

    /// <summary>
    /// Starts a drag; BarCtrlDeal follows the finger from the next Update.
    /// </summary>
    private void OnBarDown(tk2dButton evt)
    {
        this.isBarCtrling = true;
    }

    private void OnBarUp(tk2dButton evt)
    {
        this.isBarCtrling = false;
    }
}
