/*
 * A body of water with size, density and collider that also answers level queries and creates
 * splashes.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace LostPolygon.DynamicWaterSystem {
    public interface IDynamicWaterFluidVolume : IDynamicWaterFieldState {
        Transform transform { get; }

        Vector2 Size { get; }
        float Density { get; }

        BoxCollider Collider { get; }

        void CreateSplash(Vector3 center, float radius, float force);
    }
}
