/*
 * Multiplies the world heights of a list of transforms by a factor, and undoes earlier scalings in
 * reverse order from a stack of the factors used. The lists are filled from the direct children,
 * or from every SetPosition at or below this object. SetPositionSetTargetLocalPosition then drops
 * each of those onto the ground. oldPosition and newPosition hold only the last transform handled.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetScalePositionHeight : MonoBehaviour {

    public Vector3 oldPosition;
    public Vector3 newPosition;
    public float scaleValue = 1;
    public List<float> scaleHistory = new List<float>();
    public List<Transform> targetTransform = new List<Transform>();
    public List<SetPosition> setPositionList = new List<SetPosition>();

	void Start () {
	
	}
	

	void Update () {
	
	}

    [ContextMenu("SetScale")]
    public void SetScale()
    {
        // A zero factor is refused, since undoing it would divide by zero.
        if (scaleValue == 0)
        {
            return;
        }
        scaleHistory.Add(scaleValue);
        for (int i = 0; i < targetTransform.Count; ++i)
        {
            oldPosition = targetTransform[i].position;
            newPosition = oldPosition;
            // Only y is multiplied, so y 10 with factor 2 becomes 20, while x and z stay the same.
            newPosition.y *= scaleValue;
            targetTransform[i].position = newPosition;
        }
    }

    [ContextMenu("UndoScale")]
    public void UndoScale()
    {
        if (scaleHistory.Count < 1)
        {
            return;
        }
        // Undo pops the last factor, writes it back into scaleValue and divides by it. This
        // restores the heights only if targetTransform still lists the same transforms.
        scaleValue = scaleHistory[scaleHistory.Count - 1];
        scaleHistory.RemoveAt(scaleHistory.Count - 1);
        
        for (int i = 0; i < targetTransform.Count; ++i)
        {
            oldPosition = targetTransform[i].position;
            newPosition = oldPosition;
            newPosition.y /= scaleValue;
            targetTransform[i].position = newPosition;
        }
    }
  
    [ContextMenu("FreshTargetScaleList")]
    public void FreshTargetScaleList()
    {
        targetTransform.Clear();
        // Only direct children are listed, not deeper descendants.
        for (int i = 0; i < transform.childCount; ++i)
        {
            targetTransform.Add(transform.GetChild(i));
        }
    }

    [ContextMenu("FreshsetPositionListList")]
    public void FreshsetPositionListList()
    {
        setPositionList.Clear();
        // GetComponentsInChildren includes this object itself and, by default, only active
        // descendants.
        setPositionList.AddRange(gameObject.GetComponentsInChildren<SetPosition>());
    }

    [ContextMenu("SetPositionSetTargetLocalPosition")]
    public void SetPositionSetTargetLocalPosition()
    {
        for(int i = 0; i < setPositionList.Count; ++i)
        {
            setPositionList[i].SetTargetLocalPosition();
        }
    }

}
