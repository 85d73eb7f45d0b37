/// <summary>
/// Selects interpolation between points: Linear, CatmulRom, TCB or Bezier.
/// </summary>
public enum CurvyInterpolation
{
    Linear,
    CatmulRom,
    TCB,
    Bezier
}
