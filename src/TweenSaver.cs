/*
 * Keeps a public UITween reference on a GameObject, with no behaviour of its own.
 */
using UnityEngine;

public class TweenSaver : MonoBehaviour {
	public UITween tween;
}
