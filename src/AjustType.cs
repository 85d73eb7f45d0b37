/// <summary>
/// Selects horizontal, vertical or both axes for an adjustment.
/// </summary>
public enum AjustType {
    Horizontal = 0,
    Vertical = 1,
    HorizontalAndVertical = 2
}
