/*
 * Each frame, tests whether this object's renderer bounds intersect the main camera's view frustum
 * and stores the result in isVisible.
 */
using UnityEngine;

public class LookObj : MonoBehaviour {
	private Camera cam;
	private Plane[] planes;
	public bool isVisible;
	// Use this for initialization
	void Start () {
		cam = Camera.main;
		planes = GeometryUtility.CalculateFrustumPlanes(cam);
	}
	
	// Update is called once per frame
	void Update () {
		if(IsVisibleFrom(gameObject.renderer,cam)){
			isVisible=true;
		}else{
			isVisible=false;
		}
	}
	
	bool IsVisibleFrom (Renderer renderer,Camera camera) {
		// The planes are recomputed on every call, so camera movement is taken into account.
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes( camera );
		return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
	}
}
