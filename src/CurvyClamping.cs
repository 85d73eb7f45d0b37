/// <summary>
/// Lists Clamp, Loop and PingPong as ways of handling a value past its range.
/// </summary>
public enum CurvyClamping
{
    Clamp,
    Loop,
    PingPong
}
