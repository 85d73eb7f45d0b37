using UnityEngine;

/// <summary>
/// Landing autopilot settings that the plane and the mission read.
/// </summary>
public class PlaneLandingAi : MonoBehaviour
{
    public float planeCompleteStopDuration;
    public float targetCurrentSpeedValue;
}
