/*
 * Switches a camera between three views of the plane and moves it in FixedUpdate. ChangeThird
 * parents the camera beside lookTarget and starts it 20 units above followCube. FixedUpdate then
 * eases it toward followCube or landingFollowCube by plane state. ChangeFirst parents it to
 * lookTarget at firstCube's local position, facing firstViewLookTarget. ChangeActionCamera parents
 * it beside actionFollowCube and disables the component. The arrow renderers are shown only in the
 * first-person view.
 */
using UnityEngine;

public class ThirdCameraCtrl : MonoBehaviour {
	
	public GameObject followCube;
	public GameObject firstCube;
	public bool isfrist;
	public GameObject landingFollowCube;
	public GameObject lookTarget;
	public Transform firstViewLookTarget;
	public float follwSpeed = 10;
	
	public Transform actionFollowCube ;
	public Transform actionFollowCubeTarget;
	public bool inActionView;
	public ArrowCtrl arrowCtrol;

	void Start () 
	{
		if (firstViewLookTarget.gameObject.renderer != null )
		{
			firstViewLookTarget.gameObject.renderer.enabled = false;
		}
		
		camera.nearClipPlane =2;
	}

	[ContextMenu("ChangeActionCamera")]
	public void ChangeActionCamera()
	{
		isfrist = true;
		inActionView = true;
		arrowCtrol.ToggleRenderEnable(false);
		transform.parent = actionFollowCube.parent;
		transform.localRotation = Quaternion.Euler(0,0,0);
		SetActionCameraView();
		// With the component disabled FixedUpdate stops, so the camera stays where
		// SetActionCameraView put it until ChangeFirst or ChangeThird enables it again.
		enabled = false;
	}
	
	[ContextMenu("SetActionCameraView")]
	void SetActionCameraView()
	{
		gameObject.transform.position = actionFollowCube.transform.position;
		transform.LookAt(actionFollowCubeTarget);
	}
	
	[ContextMenu("ChangeFirst")]
	public void ChangeFirst()
	{
		isfrist = true;
		inActionView = false;
		arrowCtrol.ToggleRenderEnable(true);
		transform.parent = lookTarget.transform;
		transform.localRotation = Quaternion.Euler(0,0,0);
		gameObject.transform.localPosition = firstCube.transform.localPosition;
		transform.LookAt(firstViewLookTarget);
		enabled = true;
		
	}
	
	[ContextMenu("ChangeThird")]
	public void ChangeThird()
	{
		arrowCtrol.ToggleRenderEnable(false);
		transform.parent = lookTarget.transform.parent;
		isfrist = false;
		inActionView = false;
		// Stops any iTween running on the camera before placing it.
		iTween.Stop(gameObject);
		Vector3 addpoint = followCube.transform.position;
		addpoint.y+=20;
		transform.position = addpoint;
		enabled = true;
	}
	
		void FixedUpdate () 
	{
		if (GameData.isStop)
		{
			return;
		}
			if (isfrist == false)
			{
				if (lookTarget.GetComponent<plane>().state == PlaneState.Flight)
				{
					// Lerp by fixedDeltaTime*2 closes that fraction of the remaining gap each
					// step; at Unity's default 0.02 s step that is 4% per step.
					transform.position = Vector3.Lerp(transform.position,followCube.transform.position,Time.fixedDeltaTime*2);
					transform.camera.transform.LookAt(lookTarget.transform);
				}
				if (lookTarget.GetComponent<plane>().state == PlaneState.Landing)
				{
					transform.position = Vector3.Lerp(transform.position,landingFollowCube.transform.position,Time.deltaTime*2);
					transform.camera.transform.LookAt(lookTarget.transform);
				}
			}
			// Destroying and Destroy are handled in every view, since they sit outside the isfrist
			// check.
			if (lookTarget.GetComponent<plane>().state == PlaneState.Destroying)
			{
				
				transform.position = Vector3.Lerp(transform.position,followCube.transform.position,Time.deltaTime*2);
				
				transform.camera.transform.LookAt(lookTarget.transform);
			}
			if (lookTarget.GetComponent<plane>().state == PlaneState.Destroy)
			{
				transform.camera.transform.LookAt(lookTarget.transform);
			}
		
		if (inActionView)
		{
			
			SetActionCameraView();
		}
		
	}
	
}
