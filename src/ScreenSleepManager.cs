using UnityEngine;

public class ScreenSleepManager : MonoBehaviour {

	/*
	 * public field
	 */
	public bool isGameStop;

	[SerializeField]
	private bool disableScreenSleepWhenFocuson = true;

	[SerializeField]
	private bool enableScreenSlepWhenQuit = true;
	
	/*
	 * private field
	 */
	private static ScreenSleepManager _instance = null;




	#region MONO BEHAVIOUR METHOD

	void Reset() {
		gameObject.name = typeof(ScreenSleepManager).ToString ();
	}

	// Use this for initialization
	void Start () {
		if (_instance == null) {
			_instance = this;
		} else {
			Destroy(gameObject);
			// Returning keeps the duplicate from calling DontDestroyOnLoad, so the first instance
			// stays the only one carried across scene loads.
			return;
		}
		DontDestroyOnLoad (gameObject);



	}
	
	// Update is called once per frame
	void Update () {
		// Overwritten every frame, so a value set in the inspector never sticks.
		isGameStop = GameData.isStop;
	}

	/*
	 *  app의 상태변화에 따라 수면 허용 정책을 설정한다.
	 */
	void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus == false) {
			SetScreenNeverSleep();
		} else {
			SetScreenSleepWithSystemSetting();
		}

		Debug.Log( "OnApplicationPause : " + pauseStatus + " Sleep Time Out " + Screen.sleepTimeout );
	}

	/*
	 * app이 Focus 상태로 진입하면 무조건 화면이 꺼지지 않도록 한다.
	 */
	void OnApplicationFocus(bool focusStatus) {
		if(focusStatus) {
			SetScreenNeverSleep();
		} else {
			SetScreenSleepWithSystemSetting();
		}

		Debug.Log( "OnApplicationFocus : " + focusStatus + " Sleep Time Out " + Screen.sleepTimeout );
	}

	void OnApplicationQuit() {
		SetScreenSleepWithSystemSetting();
		Debug.Log( "OnApplicationQuit :  Sleep Time Out " + Screen.sleepTimeout );
	}

	#endregion MONO BEHAVIOUR METHOD

	#region EXTENSION METHOD

	/*
	 * 화면 수면 모드를 terminal 설정이 아닌 app내에서 지정한다.
	 */
	public void SetScreenNeverSleep() {
		// This flag also gates the resume-from-pause path.
		if(disableScreenSleepWhenFocuson) {
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
	}

	public void SetScreenSleepWithSystemSetting() {
		// This flag gates every restore to the system setting, including pause and focus loss, not
		// only quit.
		if(enableScreenSlepWhenQuit) {
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	#endregion EXTENSION METHOD

}
