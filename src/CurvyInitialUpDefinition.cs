/// <summary>
/// Source of the initial up vector: a control point or the minimum axis.
/// </summary>
public enum CurvyInitialUpDefinition
{
    ControlPoint,
    MinAxis
}
