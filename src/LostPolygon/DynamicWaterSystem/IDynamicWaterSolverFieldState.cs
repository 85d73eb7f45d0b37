// ReSharper disable once CheckNamespace
namespace LostPolygon.DynamicWaterSystem {
    /// <summary>
    /// Samples the solver's field at a horizontal x, z position.
    /// </summary>
    public interface IDynamicWaterSolverFieldState {
        float GetFieldValue(float x, float z);
    }
}
