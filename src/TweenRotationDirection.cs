/// <summary>
/// Tween rotation sense: clockwise or counterclockwise.
/// </summary>
public enum TweenRotationDirection
{
    Clockwise,  
    CounterClockwise,
   
}
