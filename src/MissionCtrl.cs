/*
 * Runs the ordered list of mission targets for a level. Start reads the level number from the
 * scene name, loads the time limits and activates the first target. ActivateNextPoint advances
 * nowMissionID, marks that target as current and adds a blinking marker under the UI radar. Update
 * activates the next target once the current one is over, schedules the win menu after the last
 * target, and shows the game-over menu for a destroyed plane, a missed landing or an expired
 * timer. ResetMisson restores the timer, resets every target and removes the radar markers.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class MissionCtrl : MonoBehaviour { 
	public GameMissonTarget[] missionList;
	private FlyUICtrl ui;
	
	public  ArrayList missonSave=new ArrayList(); 
	static MissionCtrl _instance=null;
	public List<RaderPoint> missionRadarPoint=new List<RaderPoint>();
	public static MissionCtrl GetInstance() {
		return _instance;
	}
	void Awake(){
		_instance=this;
	}
	public int nowMissionID=-1;
	public bool missionOver=true;
	public 	float time=100;
	private float oldtime=0;
	public int jin=1000;
	public int yin=100;
	public int tong=10;
	public float hastime=0;
	public GameMissonTarget nowTarget;
	
	void Start () {
		ui = GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>();
		
        if (Application.loadedLevelName.Contains("Level"))
        {
            // Expects scene names of the form LevelN. Substring(5) drops the five letters of
            // Level, so Level12 gives 12.
            GameData.nowLevel = int.Parse(Application.loadedLevelName.Substring(5));
        }

        time = LevelTimeManager.GetInstance().GetGameTime(GameData.nowLevel);
        jin = LevelTimeManager.GetInstance().GetGameWinGoldTime(GameData.nowLevel);
        yin = LevelTimeManager.GetInstance().GetGameWinSilverTime(GameData.nowLevel);
        tong = LevelTimeManager.GetInstance().GetGameWinCopperTime(GameData.nowLevel);

        // Set to -1 so the first ActivateNextPoint call moves to index 0.
        nowMissionID=-1;

		ActivateNextPoint();
		// Saved so ResetMisson can restore the starting time limit.
		oldtime=time;
	}
	public bool hasShowButtonInterstitial=false;
	
	void Update () {
		hastime+=Time.deltaTime;
		// Once the final target is active, nowMissionID + 1 equals the list length, so no further
		// targets are activated.
		if (missionOver&&nowMissionID+1<missionList.Length) {
			ActivateNextPoint();
		}
		if(missionList[nowMissionID].isOver&&!missionOver)
		{
			missionOver=true;
			// Only the final target ends the level. Its win menu waits 1.5 s for a FlyPoint, or
			// the AI's stop duration plus one second, and the menu button is disabled meanwhile.
			if(nowMissionID+1==missionList.Length)
			{
				if(missionList[nowMissionID].targetName=="FlyPoint")
				{
					ui.menuButton.enabled=false;
					DG.Tweening.DOVirtual.DelayedCall(1.5f, MissionComplete);
				}
				else
				{
					if(plane.GetIntance().aiControl==null)
					{
						MissionComplete();
					}
					else
					{
						ui.menuButton.enabled=false;
						DG.Tweening.DOVirtual.DelayedCall(plane.GetIntance().aiControl.planeCompleteStopDuration+1, MissionComplete);
						
					}
				}
			}
			
		}
		
		if(missionList[nowMissionID].targetName=="FlyPoint"&&missionList[nowMissionID].isOver==false)
		{
			if(missionList[nowMissionID].renderer!=null)
			missionList[nowMissionID].renderer.material.color=new Color(1,1,0,1);
		}
		// Game-over codes: 1 for a destroyed plane whose destroy timer has run out, 3 when time is
		// up, and 2 for a missed landing.
		if(GameObject.Find("GamePlane").GetComponent<plane>().state==PlaneState.Destroy&&GameObject.Find("GamePlane").GetComponent<plane>().deatroyTime<=0)
		{
			ui.gameoverMenu.Show(1);
		}
		if(time<=0)
		{
				ui.gameoverMenu.Show(3);
			
		}
		if(GameObject.Find("GamePlane").GetComponent<plane>().state==PlaneState.LandMiss)
		{
				ui.gameoverMenu.Show(2);
			
		}
		
	}
	void  MissionComplete (){
		ui.winMenu.Show();
	}
	public void ResetMisson()
	{
		time=oldtime;
		nowMissionID=-1;
		missionOver=true;
		GameMissonTarget.pitch=1;
		for(int i=0;i<missionList.Length;i++)
		{
			missionList[i].Reset();
		}
		foreach(RaderPoint raderObj in missionRadarPoint)
		{
			raderObj.gameObject.active=false;
			Destroy(raderObj.gameObject);
		}
		missionRadarPoint.Clear();
		
		GameObject.Find("GamePlane").GetComponent<plane>().Reset();	
	}
	[ContextMenu ("ActivateNextPoint")]
	public void ActivateNextPoint()
	{
		ui.ragder.transform.localRotation=Quaternion.Euler(0,0,0);
		// Does nothing when no target remains. Otherwise the new marker is parented to the radar
		// at z -10 and tracked for ResetMisson.
		if(missionList.Length>nowMissionID+1){
			nowMissionID++;
			GameObject raderPObj=(GameObject)Instantiate(Resources.Load("GamePrafeb/targetPoint"));
			raderPObj.GetComponent<RaderPoint>().InitPoint(missionList[nowMissionID].gameObject,missionList[nowMissionID].targetName);
			missionList[nowMissionID].isNow=true;
			nowTarget=missionList[nowMissionID];
			

			raderPObj.transform.parent=ui.ragder.transform;
			raderPObj.transform.localPosition=new Vector3(0,0,-10);
			
			missionRadarPoint.Add(raderPObj.GetComponent<RaderPoint>());
			missionOver=false;
			if(missionList[nowMissionID].targetName=="FlyPoint")
			{
				if(missionList[nowMissionID].renderer!=null)
					missionList[nowMissionID].renderer.material.color=new Color(1,1,0,1);
			}
			
		}
	}
	
	public bool ISMissionComplete(){
		// True once the final target has been reached and finished. With an empty list it is true
		// whenever missionOver holds.
		if(missionList.Length<=nowMissionID+1&&missionOver)return true;
		return false;
	}
}
