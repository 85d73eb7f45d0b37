/*
 * Holds one menu element's size, which GameUImenuAdjust uses to space neighbours.
 */
using UnityEngine;

public class GameUImenuAdjustElement : MonoBehaviour {

    public Vector3 size;
	
}
