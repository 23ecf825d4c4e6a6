using UnityEngine;

/// <summary>
/// Persistent singleton that turns the first touch into taps and drags, with the 2D collider under
/// it.
/// </summary>
public class SexyTouch_Behavior : MonoBehaviour
{
    public static SexyTouch_Behavior Instance;
    public SexyTouchState currentTouchState;
    public Collider2D currentHit;
    //Screen pixels a touch must move before it counts as a drag
    public float dragThreshold = 20f;
    private Vector2 touchStartPosition;

    void Start()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(this);

        currentTouchState = SexyTouchState.None;
    }

    // TapEnd and DragEnd last one frame: the touch is gone on the next one.
    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            currentHit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(touch.position));

            if (touch.phase == TouchPhase.Began)
            {
                touchStartPosition = touch.position;
                currentTouchState = SexyTouchState.TapStart;
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                currentTouchState = currentTouchState == SexyTouchState.DragStart ? SexyTouchState.DragEnd : SexyTouchState.TapEnd;
            }
            else if (currentTouchState == SexyTouchState.TapStart && (touch.position - touchStartPosition).magnitude > dragThreshold)
            {
                currentTouchState = SexyTouchState.DragStart;
            }
        }
        else
        {
            currentTouchState = SexyTouchState.None;
        }
    }
}
