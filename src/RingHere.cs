using UnityEngine;

/// <summary>
/// Only holds a mission target reference and has no behaviour of its own.
/// </summary>
public class RingHere : MonoBehaviour {
	public GameMissonTarget mission;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
