/// <summary>
/// Swirl applied per segment, over the whole spline, or not at all.
/// </summary>
public enum CurvyOrientationSwirl
{
    None,
    Segment,
    Spline
}
