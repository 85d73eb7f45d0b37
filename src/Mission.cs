using UnityEngine;

/// <summary>
/// Holds references only; Start and Update do nothing.
/// </summary>
public class Mission : MonoBehaviour {

	public GameObject obj;
	public tk2dSprite targetPoint;
	

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {

	}
}
