/*
 * Frame phase that drives a smooth follow: Update, LateUpdate or FixedUpdate.
 */
using UnityEngine;

public enum SmoothFollowUpdateType
{
    Update, LateUpdate, FixedUpdate
}
