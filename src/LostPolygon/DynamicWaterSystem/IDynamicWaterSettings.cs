/*
 * Full configuration of a simulated water surface: grid size and node spacing, solver, mesh
 * options, plane collider and obstruction settings, along with the fluid volume and water level
 * queries it inherits.
 */
using UnityEngine;

// ReSharper disable once CheckNamespace

namespace LostPolygon.DynamicWaterSystem {
    public interface IDynamicWaterSettings : IDynamicWaterFieldState, IDynamicWaterFluidVolume {
        Vector2Int GridSize { get; }
        float NodeSize { get; }

        int MaxResolution();
        float MaxSpeed();

        DynamicWaterSolver Solver { get; }

        bool CalculateNormals { get; }
        bool UseFastNormals { get; }
        bool SetTangents { get; }

        BoxCollider PlaneCollider { get; }

        bool UseObstructions { get; }
        int ObstructionDataErosion { get; }

        bool MeshBakeObstructionData { get; }
    }
}
