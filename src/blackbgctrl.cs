using UnityEngine;

public class blackbgctrl : MonoBehaviour {
	public tk2dButton mainbutton;
	// Use this for initialization
	void Start () {
		
		mainbutton.ButtonPressedEvent += OnMain;
		
	}
	
	void OnMain(tk2dButton evt)
	{
		// Returns to the GameStart scene after a 0.5 s load delay.
		Loading.LoadScene("GameStart",LoadingType.Normal,null,0.5f,true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
