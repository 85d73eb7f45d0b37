using UnityEngine;

public class SplashControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Loads GameStart in the background while the splash stays up.
		Application.LoadLevelAsync("GameStart");
		
	
		
	}
	
}
