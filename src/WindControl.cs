/*
 * Drives wind particle effects and trails from a rigidbody's speed each frame. Update turns speed
 * into an emission rate, switches trails, and moves the emitters between stored local positions
 * depending on the camera mode. The context menu action records the first emitter's current
 * position into the slot for the current index.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindControl : MonoBehaviour {

	public Rigidbody targetRigidBody;
	public float currentSpeed;
	public float currentRequirdRate;
	public Vector2 speedRange;
	public float speedSlope;
	public Vector2 rateRangeLimit;
	public ParticleSystem[] windParticleSystem;
	public List<Vector3> targetPositions = new List<Vector3>();
	public int currentTargetPositonIndex;
	public List<TrailRenderer> trailRenders = new List<TrailRenderer>();
	public ThirdCameraCtrl thirdCameraCtrl;
	public plane targetPlane;

	// Use this for initialization
	void Start () {
		targetPlane = plane.GetIntance ();
	}
	
	// Update is called once per frame
	void Update () {
		currentSpeed = targetRigidBody.velocity.magnitude;

		// Below the minimum speed, or while the plane is disabled, emission drops to zero and
		// trails are hidden.
		if (currentSpeed < speedRange.x || !targetPlane.enabled) {
			currentRequirdRate = 0;
			ToggleTrailRenderEnable (false);
		} else {
			// Linear map clamped to the rate limits; e.g. speedRange (10,30), limits (5,25), speed
			// 20 gives 0.5, so rate 15.
			currentRequirdRate = rateRangeLimit.x + Mathf.Clamp01 ((currentSpeed - speedRange.x) / (speedRange.y - speedRange.x)) * (rateRangeLimit.y - rateRangeLimit.x);
			ToggleTrailRenderEnable (true);
		}

		SetParticleSystemRate (currentRequirdRate);

		if (thirdCameraCtrl.isfrist) {
			// Moves emitters only when the index changes, not every frame.
			if (currentTargetPositonIndex != 0) {
				SetParticleSystemPositionIndex (0);
			}
		} else {
			if (currentTargetPositonIndex != 1) {
				SetParticleSystemPositionIndex (1);
			}
		}
	}

	public void SetParticleSystemRate(float targetRate)
	{
		for (int i = 0; i < windParticleSystem.Length; i++) {
			windParticleSystem [i].emissionRate = targetRate;
		}
	}

	[ContextMenu("FreshParticleSystemPositionValues")]
	public void FreshParticleSystemPositionValues()
	{
		if (currentTargetPositonIndex >= 0 && windParticleSystem.Length > 0) {
			if (currentTargetPositonIndex >= targetPositions.Count) {
				// An index past the list's end appends instead of overwriting.
				targetPositions.Add (windParticleSystem [0].gameObject.transform.localPosition); 
			} else {
				targetPositions [currentTargetPositonIndex] = windParticleSystem [0].gameObject.transform.localPosition;
			}
		}
	}

	public void SetParticleSystemPositionIndex(int targetIndex)
	{
		currentTargetPositonIndex = targetIndex;
		for (int i = 0; i < windParticleSystem.Length; i++) {
			// The list needs entries at indices 0 and 1, which Update requests.
			windParticleSystem [i].gameObject.transform.localPosition = targetPositions [currentTargetPositonIndex];
		}
	}

	public void ToggleTrailRenderEnable(bool flag)
	{
		for (int i = 0; i < trailRenders.Count; i++) {
			trailRenders [i].enabled = flag;
		}
	}
}
