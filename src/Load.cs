/*
 * Keeps one level prefab instance, loaded from Resources as "Level" plus GameData.nowLevel, and
 * rebuilds it on request. ReloadLevel destroys the current instance and arms a short timer; Update
 * then counts down while no level exists and instantiates a fresh one.
 */
using UnityEngine;
using DG.Tweening;

public class Load : MonoBehaviour {

	public GameObject level;
	public float time;

	private static Load _Instance = null;

	public static Load GetInstance()
	{
		return Load._Instance;
	}

	void Awake () {
		Load._Instance = this;
	}

	// Use this for initialization
	void Start () {
		LoadLevel();
	}
	
	// Update is called once per frame
	void Update () {
	if(level==null)
		{
		   if(time>0)
	{
		     time-=Time.deltaTime;
	  }else
		{
		LoadLevel();
		}
		}
	}
	
	private void LoadLevel()
	{
	  level=(GameObject)Instantiate(Resources.Load("Level"+GameData.nowLevel));
	}

	public void ReloadLevel()
	{
		if(level==null)
		{
			// Without a held reference, looks up a scene object with the same level name so it
			// still gets destroyed.
			level=GameObject.Find("Level"+GameData.nowLevel);
		}
		if(level!=null)
		{
			Destroy(level);
		}
		TimeManager.scale=1f;
		// Update reloads once these 0.1 seconds run out.
		time=0.1f;
	}
}
