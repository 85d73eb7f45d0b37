/*
 * Settings page that toggles the music and sound flags in GameData, keeps each toggle's sprite at
 * t_on or t_off to match, and saves after every change. Start wires the three tk2d buttons and
 * sets the sprites from the stored flags; the back button slides to the GameStart page through
 * SceneCtrl.
 */
using UnityEngine;

public class SettingCtrl : MonoBehaviour {
	public tk2dButton backbutton;
	public tk2dButton soundbutton;
	public tk2dButton musicbutton;
	// Use this for initialization
	void Start () {
		
		musicbutton.ButtonPressedEvent += OnMusic;	
		soundbutton.ButtonPressedEvent += OnSound;	
		backbutton.ButtonPressedEvent += OnBack;
		if (GameData.isMusicOn)
		{
			musicbutton.gameObject.GetComponent<tk2dSprite>().SetSprite("t_on");
		}
		else 
		{
			musicbutton.gameObject.GetComponent<tk2dSprite>().SetSprite("t_off");
		}	
		if (GameData.isSoundOn)
		{
			soundbutton.gameObject.GetComponent<tk2dSprite>().SetSprite("t_on");
		}
		else 
		{
			soundbutton.gameObject.GetComponent<tk2dSprite>().SetSprite("t_off");
		}	
		
		
	}
	
	void OnBack(tk2dButton evt)
	{
        // Uses the default ease and a time of 0.
        SceneCtrl.StartChangePage("GameStart", SceneCtrl.left);
	}
		void OnMusic(tk2dButton evt)
		{
		
			// Unlike OnSound, this also stops or plays the AudioSource on an object named Music if
			// one exists; the flag is flipped and saved either way.
			if (GameData.isMusicOn)
			{
				musicbutton.gameObject.GetComponent<tk2dSprite>().SetSprite("t_off");
				GameData.isMusicOn = false;
				if (GameObject.Find("Music"))
				{
					GameObject.Find("Music").GetComponent<AudioSource>().Stop();
				}
				else
				{
					Debug.Log("haven't Music");
				}
			}
			else 
			{
				musicbutton.gameObject.GetComponent<tk2dSprite>().SetSprite("t_on");
				GameData.isMusicOn = true;
				if (GameObject.Find("Music"))
				{
					GameObject.Find("Music").GetComponent<AudioSource>().Play();
				}
				else
				{
					Debug.Log("haven't Music");
				}
			}
			GameData.SaveData();
		}
		void OnSound(tk2dButton evt)
		{
			if (GameData.isSoundOn)
		    {
				soundbutton.gameObject.GetComponent<tk2dSprite>().SetSprite("t_off");
				GameData.isSoundOn = false;
			}
			else 
			{
				soundbutton.gameObject.GetComponent<tk2dSprite>().SetSprite("t_on");
				GameData.isSoundOn = true;
			}
			GameData.SaveData();
		}
	// Update is called once per frame
	void Update () {
	
	}
}
