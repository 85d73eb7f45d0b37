using UnityEngine;

public class Music : MonoBehaviour {

	public AudioSource music;
	// Use this for initialization
	void Start () {

		// Music plays only if enabled when this object starts.
		if (GameData.isMusicOn) {
		music.Play();
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
