using System;
using UnityEngine;

/// <summary>
/// Watches the first touch and raises OnSwipe on each Moved and on Ended, from the screen point where
/// the touch began to where it is now.
/// </summary>
public class Swipe_Manager : MonoBehaviour
{
    public static event Action<SwipeData> OnSwipe;

    //Shorter moves than this, in screen pixels, have no direction yet
    public float minDistanceForSwipe = 20f;
    private Vector2 fingerDownPosition;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                fingerDownPosition = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended)
            {
                SendSwipe(touch);
            }
        }
    }

    void SendSwipe(Touch touch)
    {
        Vector2 move = touch.position - fingerDownPosition;
        SwipeDirection direction = SwipeDirection.None;
        // The larger axis wins; screen y grows upward.
        if (move.magnitude >= minDistanceForSwipe)
        {
            if (Mathf.Abs(move.x) > Mathf.Abs(move.y))
            {
                direction = move.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
            }
            else
            {
                direction = move.y > 0 ? SwipeDirection.Up : SwipeDirection.Down;
            }
        }

        SwipeData swipeData = new SwipeData()
        {
            StartPosition = fingerDownPosition,
            EndPosition = touch.position,
            Direction = direction,
            currentTouchPhase = touch.phase
        };
        if (OnSwipe != null)
        {
            OnSwipe(swipeData);
        }
    }
}
