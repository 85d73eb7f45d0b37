/*
 * Scrolls this object along local x at Speed times the plane's flySpeed per second, capped at 2000
 * per frame, wrapping from end back to start.
 */
using UnityEngine;

public class lightCtrl : MonoBehaviour {
	// Use this for initialization
	public float start = -609.386f;
	public float end = 570.7488f;
	public float Speed = 60;
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 position = transform.localPosition;
		
		float speed = Time.deltaTime *(Speed * GameObject.Find("GamePlane").GetComponent<plane>().flySpeed);
		if (speed > 2000)
		{
			speed = 2000;
		}
		
		position.x += speed;
		if (position.x > end)
		{
			position.x = start;
		}
		transform.localPosition = position;
		
	}
}
