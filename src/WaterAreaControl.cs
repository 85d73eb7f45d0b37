/*
 * Keeps this object near a followed transform by moving it in fixed maxRange steps on x and z.
 * Each frame it first looks for a target, resetting x and z to zero while none exists. It then
 * moves when the target is more than maxRange away on either axis. Start must set root before
 * Update runs.
 */
using UnityEngine;

public class WaterAreaControl : MonoBehaviour
{
    public Vector3 targetPosition;
    public Vector3 currentDistance;
    public Transform followTargetTransform;

    private Transform root;
    public float maxRange = 100;
    
	void Start () {
        root = transform;
    }

    void Update()
    {
        CheckFollowTargetNull();
        CheckRange();
    }

    public void CheckFollowTargetNull()
    {
        if (followTargetTransform == null)
        {
            if (plane.GetIntance() != null)
            {
                followTargetTransform = plane.GetIntance().transform;
            }
            targetPosition.x = 0;
            targetPosition.z = 0;
            // targetPosition keeps its y, so only x and z are reset.
            root.position = targetPosition;
        }
    }

    public void CheckRange()
    {
        if (followTargetTransform == null)
        {
            return;
        }

        currentDistance = followTargetTransform.position - root.position;

        // A negative maxRange is treated as its absolute value.
        maxRange = Mathf.Abs(maxRange);
        // Each axis moves at most one step per frame: with maxRange 100, a gap of 250 on x closes
        // to 150 and then 50 over two frames.
        if (currentDistance.x > maxRange)
        {   
            targetPosition.x += maxRange;
        }
        else if (currentDistance.x < -maxRange)
        {
            targetPosition.x += -maxRange;
        }

        if (currentDistance.z > maxRange)
        {
            targetPosition.z += maxRange;
        }
        else if (currentDistance.z < -maxRange)
        {
            targetPosition.z += -maxRange;
        }

        root.position = targetPosition;
    }
}
