/*
 * Stores a target prefab and a helper that gives one transform the parent and local position,
 * rotation and scale of another.
 */
using UnityEngine;

public class SceneObjectPrefabReplace : MonoBehaviour {

    public GameObject targetPrefab; 

    static void CopyTransformInfo(Transform source, Transform target)
    {
        // The parent is set first, so the local values that follow are applied in the source
        // parent's space.
        target.parent = source.parent;
        target.localPosition = source.localPosition;
        target.localRotation = source.localRotation;
        target.localScale = source.localScale;
    }
}
