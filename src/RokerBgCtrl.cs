/*
 * Tilts this object about the z axis to follow the vertical sign of the GamePlane component's
 * dirVector.
 */
using UnityEngine;

public class RokerBgCtrl : MonoBehaviour {

	plane gamePlane;
	float angle=0;
	// Use this for initialization
	void Start () {
		gamePlane=GameObject.Find("GamePlane").GetComponent<plane>();
	}
	
	// Update is called once per frame
	void Update () {
		if(gamePlane.dirVector.y>0){
			// Turns at 60 degrees per second and is clamped to ±30 degrees.
			angle+=Time.deltaTime*60;

			if(angle>30)
				angle=30;
		}
		if(gamePlane.dirVector.y<0){
			angle-=Time.deltaTime*60;
			
			if(angle<-30)
				angle=-30;
		}
		// With no vertical input, the angle moves back toward zero.
		if(gamePlane.dirVector.y==0){
			if(angle>0)
				angle-=Time.deltaTime*60;
			if(angle<0)
				angle+=Time.deltaTime*60;
		}
		transform.localRotation=Quaternion.Euler(new Vector3(0,0,angle));
	}
}
