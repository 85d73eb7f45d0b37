/*
 * Opens the page in str when the attached tk2dButton is pressed.
 */
using UnityEngine;

public class MoreGame : MonoBehaviour {
	 public string str="http://www.moregames.example/android.php";
	void Start () {
		GetComponent<tk2dButton> ().ButtonPressedEvent += OnLine;
	}
	 	void OnLine (tk2dButton evt)
		{
			Application.OpenURL(str);
		}
	
}
