/// <summary>
/// Four directions with distinct bit values, plus None as 0.
/// </summary>
public enum TweenDirection
{
    None = 0,
    Left = 1,
    Right = 2,
    Up = 4,
    Down = 8
}
