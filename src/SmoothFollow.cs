using UnityEngine;

/// <summary>
/// The boat's follow camera; the boat only holds it.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
}
