/*
 * Puts this object's material in render queue 3000 when it starts.
 */
using UnityEngine;

public class ParticalCtrl : MonoBehaviour {
	public GameObject stoptext;
	public GameMissonTarget stoppoint;
	private int dir=1;
	private float avalue=1;
	void Start () {
			this.gameObject.renderer.material.renderQueue = 3000;
	}
	
	void Update () {
	
	}
}
