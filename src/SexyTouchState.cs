/// <summary>
/// Touch states for tap and drag start and end, plus None.
/// </summary>
public enum SexyTouchState
{
    TapStart,
    DragEnd,
    DragStart,
    TapEnd,
    None
}
