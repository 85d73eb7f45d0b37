/*
 * Plane lifecycle: flight, landing, missed landing, destroying and destroyed.
 */
using UnityEngine;

public enum PlaneState
{
    Flight,
    Landing,
    LandMiss,
    Destroying,
    Destroy

}
