using UnityEngine;

public class SceneStaticCombine : MonoBehaviour {
	// Use this for initialization
	void Start () {
	    // Batched meshes should not move after this runs.
	    StaticBatchingUtility.Combine(this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
