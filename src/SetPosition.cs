/*
 * Moves an object to a fixed world height, or drops it onto the ground found by a vertical
 * linecast and raises it by targetHeight. Start applies the fixed height only when setHeightFlag
 * is set. The linecast runs from the context menu or from SetScalePositionHeight.
 */
using UnityEngine;

public class SetPosition : MonoBehaviour
{

    public bool setHeightFlag = false;
    public float targetHeight = 0;
    public LayerMask linecastLayer;
    public float detectDistance = 100;

    void Start () {
        if(setHeightFlag == true)
        {
            SetBarrierPositionHeigh();
        }
    }


    [ContextMenu("SetBarrierPositionHeigh")]
    public void SetBarrierPositionHeigh()
    {
        transform.position = new Vector3(transform.position.x, targetHeight, transform.position.z);
    }

    #region RayCast
    [ContextMenu("SetTargetLocalPosition")]
    public void SetTargetLocalPosition()
    {
        RaycastHit hitInfo;
        // The line runs from detectDistance above to twice that below, for example 100 up to 200
        // down, and tests linecastLayer only; a hit on a trigger leaves the position unchanged.
        if (Physics.Linecast(transform.position + Vector3.up * detectDistance, transform.position - Vector3.up * detectDistance * 2, out hitInfo, linecastLayer) && hitInfo.collider.isTrigger == false)
        {
            transform.position = hitInfo.point + Vector3.up * targetHeight;
        }
    }
    #endregion
}
