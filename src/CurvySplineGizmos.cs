/*
 * Combinable bit flags choosing which spline gizmos to draw; All sets the low 16 bits.
 */
using System;

[Flags]
public enum CurvySplineGizmos
{
    None = 0,
    Curve = 1 << 1,
    Approximation = 1 << 2,
    Tangents = 1 << 3,
    Orientation = 1 << 4,
    Labels = 1 << 5,
    UserValues = 1 << 6,
    Network = 1 << 7,
    All = 0xFFFF
}
