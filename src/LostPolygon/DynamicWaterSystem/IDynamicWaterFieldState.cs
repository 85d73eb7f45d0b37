/*
 * Queries water surface height at a point given as a vector or as coordinates.
 */
using UnityEngine;
// ReSharper disable once CheckNamespace

namespace LostPolygon.DynamicWaterSystem {
    public interface IDynamicWaterFieldState {
        float GetWaterLevel(Vector3 position);
        float GetWaterLevel(float x, float y, float z);
        float GetWaterLevel(float x, float z);
    }
}
