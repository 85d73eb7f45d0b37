/*
 * Tiles the road textures to its x/z scale. Material 1 repeats by both scales. Materials 0 and 2
 * repeat once across and z / scaleUnit along, so a z scale of 8 gives 2.
 */
using UnityEngine;

public class RoadControl : MonoBehaviour {
	private float scaleUnit = 4;
	
	// Use this for initialization
	void Start () {
		FreshPosition();
	}
	
	public void FreshPosition ()
	{
		Vector2 pos=Vector2.one;
		pos.x =transform.localScale.x;
		pos.y =transform.localScale.z;
		renderer.materials[1].mainTextureScale =pos;
	  renderer.materials[1].SetTextureScale("_BumpMap",pos);
		
		pos.x =scaleUnit;
		pos.y/=scaleUnit;
		pos.x=1;
		
		renderer.materials[2].mainTextureScale =pos;
	 renderer.materials[2].SetTextureScale("_BumpMap",pos);
	 renderer.materials[0].mainTextureScale =pos;
	 renderer.materials[0].SetTextureScale("_BumpMap",pos);
	}
}
