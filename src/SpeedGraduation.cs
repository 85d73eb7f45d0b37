/*
 * Shows the plane's speed each frame as text built from infoHead, a whole number and infoTrail.
 * The value is negative while the plane moves forward and positive while it moves backwards. The
 * text turns red when the value is positive and white otherwise. ReturnNumber creates a number
 * label under numberParent, red if negative and green otherwise.
 */
using UnityEngine;
using System.Collections;

public class SpeedGraduation : MonoBehaviour {
	public tk2dTextMesh speedValueText;
	public GameObject numberParent;
    public GameObject numberMesh;
	Vector3 targetPoint;
	public plane targetPlane;
	public string infoHead =  "FLYING SPEED ";
	public string infoTrail = " KM/H";

	public float gameToWorldScale = 1;
	
	public float showValueScale = 1;

	public float changeSpeed = 100;
	
	public float upRage = 130;

	public float downRage = -109;

	public float upMax = 137;

	public float downMax = -109; 


	
	//items
	System.Collections.ArrayList numers = new System.Collections.ArrayList();
	
	// Use this for initialization
	void Start () {
		targetPlane = plane.GetIntance();
	}
	
	// Update is called once per frame
	void Update () {
		if (GameData.isStop)
		{
			return;
		}
		if (targetPlane.enabled)
		{
			// An angle under 90 degrees between velocity and the plane's forward axis means moving
			// forward, which gives a negative y; e.g. speed 50 with both scales at 1 gives -50,
			// shown as 50 in white.
			if (Mathf.Abs(Vector3.Angle(targetPlane.rigidbody.velocity, targetPlane.transform.forward)) < 90)
			{
				targetPoint.y = - gameToWorldScale * targetPlane.rigidbody.velocity.magnitude;	
			}
			else
			{
				targetPoint.y = gameToWorldScale * targetPlane.rigidbody.velocity.magnitude;	
			}
		}
		else 
		{
			// When the plane component is disabled, its GetSpeed result is used instead of the
			// rigidbody, always with the forward sign.
			targetPoint.y = - gameToWorldScale * targetPlane.GetSpeed();
			
		}
		targetPoint.y *= showValueScale;
		if ((int)targetPoint.y > 0)
		{
			speedValueText.color = new Color(1.0f,0,0,1.0f);
		}
		else 
		{
			speedValueText.color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
		speedValueText.text = infoHead + ((int)Mathf.Abs(targetPoint.y)).ToString() +infoTrail;
		speedValueText.Commit();
	}
	tk2dTextMesh ReturnNumber(string num, Vector3 localpoint)
	{
		tk2dTextMesh tempSprate = ((GameObject)Instantiate(numberMesh)).GetComponent<tk2dTextMesh>();
		tempSprate.gameObject.transform.parent = numberParent.transform;
		if (int.Parse(num) < 0)
		{
			tempSprate.color = new Color(1.0f,0,0,1.0f);
		}
		else
		{
			tempSprate.color = new Color(0,1.0f,0,1.0f);	
		}
		tempSprate.text = num;
		tempSprate.Commit();
		tempSprate.gameObject.transform.localPosition = localpoint;
		return tempSprate;
	}

	
}
