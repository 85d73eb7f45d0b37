using UnityEngine;

/// <summary>
/// The plane's fall-detection cube; the plane only holds it.
/// </summary>
public class FallDetectCtrl : MonoBehaviour
{
}
