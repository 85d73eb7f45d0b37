/*
 * Grows a tiled light strip by 300 units per second and loads sceneName once the strip passes 250.
 * ChangeScene routes only Level1 through the Loading scene.
 */
using UnityEngine;

public class LoadingCtrl : MonoBehaviour {
	
	public tk2dTiledSprite lights;
	  public static string sceneName ;
	    
	void Start () {
	
	}
	
	void Update () {
	
		lights.dimensions = new Vector2(lights.dimensions.x + Time.deltaTime * 300,29.9f);
		if (lights.dimensions.x >250 ) { 
			Application.LoadLevel (sceneName);
		}
	}
	
	public static void ChangeScene(string name){
		sceneName = name;
		if (sceneName.Equals ("Level1")) {
			Application.LoadLevel ("Loading");
		}
	}
}
