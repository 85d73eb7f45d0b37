/// <summary>
/// Menu kinds: Pause, Over, Win, Cover, LevelSelect and Help.
/// </summary>
public enum MenuType 
{
    Pause,
    Over,
    Win,
    Cover,
    LevelSelect,
    Help
}
