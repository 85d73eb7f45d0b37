/*
 * Keeps every page prefab instantiated in one scene and slides between pages with iTween. Start
 * clones each prefab in list, parks it at y 10000 out of view, and moves the page named by
 * fristPageName to the origin. ChangePage puts the target just off screen on one side and tweens
 * the current page out the opposite side. It tweens the target to the origin, then a zero-length
 * tween delayed by the same time calls ChangeIsOver, which parks the old page and clears the
 * changeOver lock. StartChangePage reaches this through the object named MainPageCtrl.
 */
using UnityEngine;

public class SceneCtrl : MonoBehaviour {
	
	
    public GameObject[] list;
    public static string  left="left";
	public static string right ="right";
	public static string up ="up";
	public static string  down="down"; 
	/// <summary>
	/// Static, so the value LoadPage sets survives the GameStart reload and picks the page Start
	/// shows.
	/// </summary>
	public static string fristPageName = "GameStart";	
	public GameObject nowPage;
	public GameObject oldPage;
	public AudioSource music;
	
    public bool  changeOver = true;


	void Start () {		
				

	
		for (int i = 0; i < list.Length; i++) {
			GameObject page = GameObject.Instantiate( list[i]) as GameObject;
			// Copying the prefab name drops the (Clone) suffix, so GameObject.Find by page name
			// finds the copies.
			page.name = list[i].name;
			page.transform.position = new Vector3 (0,10000,0);
			iTween.Init (page);
				
		}
		if (GameObject.Find (fristPageName)) {
			nowPage = GameObject.Find (fristPageName);
			nowPage.transform.position = new Vector3 (0,0,0);
		} else {
			Debug.Log("this page no extis");
		}
	}
	
	public static void LoadPage(string fristPage)
	{
		fristPageName = fristPage;
		Loading.LoadScene("GameStart", LoadingType.Normal, null, 0 );
	}

	// Update is called once per frame
	void Update () {
	
	}
	public void ChangePage(string page,  string type ,iTween.EaseType easetype = iTween.EaseType.easeOutSine,float time =0 )
	{
		// A call made while a slide is running is dropped, not queued.
		if (!changeOver)
		{
			return;	
		}
		if (GameObject.Find(page))
		{
			GameObject newPage = GameObject.Find(page);
			iTween.Init(newPage);
			if (type == "up")
			{
				// For up, the new page starts at y 480 and the old one goes to y -480, so both
				// move down together; left and right do the same with 800 on x.
				newPage.transform.position = new Vector3(0f,480f,0f);
				iTween.MoveTo(nowPage,iTween.Hash("position",new Vector3(0f,-480f,0f),"time",time,"easeType",easetype));
			}
			if (type == "down")
			{
				newPage.transform.position = new Vector3(0f,-480f,0f);
				iTween.MoveTo(nowPage,iTween.Hash("position",new Vector3(0f,480f,0f),"time",time,"easeType",easetype));
			}
			if (type == "left")
			{
				newPage.transform.position = new Vector3(-800f,0f,0f);
				iTween.MoveTo(nowPage,iTween.Hash("position",new Vector3(800f,0f,0f),"time",time,"easeType",easetype));
			}
			if (type == "right")
			{
				newPage.transform.position = new Vector3(800f,0f,0f);
				iTween.MoveTo(nowPage,iTween.Hash("position",new Vector3(-800f,0f,0f),"time",time,"easeType",easetype));
			}
			iTween.MoveTo(newPage,iTween.Hash("position",new Vector3(0f,0f,0f),"time",time,"easeType",easetype));
			iTween.MoveTo(gameObject,iTween.Hash("delay",time,"time",0,"oncomplete","ChangeIsOver"));
			oldPage = nowPage;
			nowPage = newPage;
			changeOver = false;
		}
		else
		{
			Debug.Log("page no instantiate");
		}
	}
    void ChangeIsOver()
    {
		oldPage.transform.position = new Vector3 (0,10000,0);
        changeOver = true;
    }
	public static void StartChangePage(string page,string type,iTween.EaseType easetype = iTween.EaseType.easeOutSine,float time =0 )
    {
       
        if (GameObject.Find("MainPageCtrl"))
        {
            GameObject.Find("MainPageCtrl").GetComponent<SceneCtrl>().ChangePage(page, type, easetype, time);
        }
		else
		{
			Debug.Log("can't find  MainPageCtrl");
		}

    }
}
