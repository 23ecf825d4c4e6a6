/*
 * One swipe's start and end points, direction and touch phase.
 */
using UnityEngine;

public struct SwipeData
{
    public Vector2 StartPosition;
    public Vector2 EndPosition;
    public SwipeDirection Direction;
    public TouchPhase currentTouchPhase;
}
