// ReSharper disable once CheckNamespace

namespace LostPolygon.DynamicWaterSystem {
    /// <summary>
    /// Switches controlling whether normals, fast normals and tangents are computed for the mesh.
    /// </summary>
    public interface IDynamicWaterMeshSettings {
        bool CalculateNormals { get; }
        bool UseFastNormals { get; }
        bool SetTangents { get; }
    }
}
