/// <summary>
/// Which way a swipe went; None while the touch has not moved far enough.
/// </summary>
public enum SwipeDirection
{
    Up,
    Down,
    Left,
    Right,
    None
}
