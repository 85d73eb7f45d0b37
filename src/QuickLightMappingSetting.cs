/*
 * Statically batches the meshes under this object when it starts, and exposes scene lights, shadow
 * modes and excluded objects as fields.
 */
using UnityEngine;

public class QuickLightMappingSetting : MonoBehaviour {

	public Light[] sceneLight;
	public LightShadows lightMappingShadow = LightShadows.Hard;
	public LightShadows normalShadow;
	public GameObject[] notLightmappingObjects;
    // Use this for initialization
	void Start () {
		StaticBatchingUtility.Combine(this.gameObject);
	}
}
