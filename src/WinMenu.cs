/*
 * Win screen for a level. Show runs once per win. It stops the game and the plane, and rates the
 * result from 0 to 3 stars by comparing MissionCtrl.time with jin, yin and tong. It stores the
 * best stars for the level, unlocks the next one, then scales the menu in and each earned star in
 * at 0.5-second steps with a sound. A final zero-length delayed tween sets isShowOver, which
 * OnRetry needs before it reloads, and a rating prompt follows half a second later. OnNextLevel
 * loads the next level, or GameStart after the last.
 */
using UnityEngine;
using ZenmerexGames.Rateme;


public class WinMenu : MonoBehaviour
{

	public GameObject[] stars;
	public GameObject menu;
	public tk2dButton nextLevelButton;
	public tk2dButton retryButton;
	public GameObject title;
	public int winlevel;
	public bool isShow;
	public bool isShowOver;
	public bool hasShowAds;



	// Use this for initialization
	void Start()
	{
		// Scale 0 hides the menu without deactivating it, so Start still subscribes the buttons.
		hide();
		retryButton.ButtonPressedEvent += OnRetry;
		nextLevelButton.ButtonPressedEvent += OnNextLevel;



	}

	void OnNextLevel(tk2dButton evt)
	{
		GameData.isStop = false;
        nextLevelButton.enabled = false;


		// The last level returns to GameStart instead of loading another.
		if (GameData.nowLevel == GameData.totalLevel)
		{
			Loading.LoadScene("GameStart", LoadingType.Normal, null, 0.5f, true);
		}
		if (GameData.nowLevel < GameData.totalLevel)
		{
			GameData.nowLevel++;
			Loading.LoadLevel();
		}
	}

	void OnRetry(tk2dButton evt)
	{
        Debug.Log("On Win Retry ");

		if (isShowOver)
		{
			GameData.isStop = false;
			Debug.Log("On Win Retry Show Over : is Stop " + GameData.isStop);
			hide();

			Loading.LoadLevel();
		}
	}




	// Update is called once per frame
	void Update()
	{

	}

	public void hide()
	{
		transform.localScale = new Vector3(0, 0, 0);
	}



	[ContextMenu("Show")]
	public void Show()
	{
		if (isShow)
		{
			return;
		}
		
		UITween.ShowTween("HouseAdWin");

		try
		{
            Debug.Log("安卓插屏");
            ZallalinSDK.Instance().ShowInterstisialAdmob (string.Empty);
		}
		catch
		{
			Debug.Log("安卓插屏 Error");
        }
		
		Debug.Log(" On Show Win menu Stop ");
		GameData.isStop = true;
		isShow = true;
        
		
		GameObject.Find("GamePlane").GetComponent<plane>().Stop();
		
		MissionCtrl missionCtrl = GameObject.Find("a_Mission").GetComponent<MissionCtrl>();
		
		// A higher time earns more stars: e.g. with jin 30, yin 20 and tong 10, a time of 25 gives
		// 2 stars, and anything under 10 gives 0.
		if (missionCtrl.time >= missionCtrl.jin)
		{
			winlevel = 3;
		}
		else if (missionCtrl.time >= missionCtrl.yin)
		{
			winlevel = 2;
		}
		else if (missionCtrl.time >= missionCtrl.tong)
		{
			winlevel = 1;
		}
		else
		{
			winlevel = 0;
		}

		// Only an improvement is stored, so replaying for fewer stars keeps the old best.
		if (PlayerPrefs.GetInt("levelstars" + GameData.nowLevel, 0) < winlevel)
		{			
			PlayerPrefs.SetInt("levelstars" + GameData.nowLevel, winlevel);

		}
		
	
		// The next-level key is set only below 25, so level 25 unlocks nothing.
		if(GameData.nowLevel < 25)
			PlayerPrefs.SetInt("level" + (GameData.nowLevel+1),1);
		
		GameData.SaveData();
		

		transform.localScale = new Vector3(1, 1, 1);

		menu.transform.localScale = new Vector3(0, 0, 0);
		stars[0].transform.localScale = new Vector3(0, 0, 1);

		stars[1].transform.localScale = new Vector3(0, 0, 1);
		stars[2].transform.localScale = new Vector3(0, 0, 1);
		float nowtime = 0.0f;
		iTween.ScaleTo(menu, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5, "easeType", iTween.EaseType.easeOutCirc));
		if (winlevel > 0)
		{
			iTween.ScaleTo(stars[0], iTween.Hash("delay", 0.5, "scale", new Vector3(1, 1, 1), "time", 0.3, "easeType", iTween.EaseType.easeOutCirc));
			iTween.MoveTo(gameObject, iTween.Hash("delay", 0.5, "time", 0, "oncomplete", "Play1"));

			nowtime += 0.5f;
		}
		if (winlevel > 1)
		{
			iTween.ScaleTo(stars[1], iTween.Hash("delay", 1, "scale", new Vector3(1, 1, 1), "time", 0.3, "easeType", iTween.EaseType.easeOutCirc));
			iTween.MoveTo(gameObject, iTween.Hash("delay", 1, "time", 0, "oncomplete", "Play2"));
			nowtime += 0.5f;
		}
		if (winlevel > 2)
		{
			iTween.ScaleTo(stars[2], iTween.Hash("delay", 1.5, "scale", new Vector3(1, 1, 1), "time", 0.3, "easeType", iTween.EaseType.easeOutCirc));
			iTween.MoveTo(gameObject, iTween.Hash("delay", 1.5, "time", 0, "oncomplete", "Play3"));
			nowtime += 0.5f;
		}
		// nowtime ends at 0.5 plus 0.5 per star: 2.0 s for 3 stars, 0.5 s for none, which is when
		// Play4 lets retry work.
		nowtime += 0.5f;

		iTween.MoveTo(gameObject, iTween.Hash("delay", nowtime, "time", 0, "oncomplete", "Play4"));

		// Copied so the delayed callback reports the level shown now, even if nowLevel changes
		// first.
		int _level = GameData.nowLevel;

		UITween.HideTween("RateOver");
		DG.Tweening.DOVirtual.DelayedCall(nowtime + 0.5f, () =>
		{
			RatemeLevelHandler.GetInstance().CompleteLevel(_level.ToString(), delegate()
			{
				UITween.ShowTween("RateOver");
			});
		}, true);
	}

	void Play1()
	{
		SoundEffect.PlayEffect("ps_Star", 1.0f, 1.0f);
	}

	void Play2()
	{
		SoundEffect.PlayEffect("ps_Star", 1.0f, 1.2f);

	}

	void Play3()
	{
		SoundEffect.PlayEffect("ps_Star", 1.0f, 1.6f);
	}

	void Play4()
	{
		isShowOver = true;
	}
}
