/*
 * Reads the first touch each frame, turns its screen position into a world point on the z = 0
 * plane, and stores the 2D collider under it. Other scripts read these through the static
 * Instance. With no touch, the state goes back to None and the position to zero.
 */
using UnityEngine;

public enum TouchState
{
    TapStart,
    TapEnd,
    SwipeStart,
    SwipeEnd,
    None
}

public class Touch_Behavoir : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start rather than Awake, so it stays null until this object's Start has run.
    /// </summary>
    public static Touch_Behavoir Instance;
    TouchPhase lastPhase = TouchPhase.Ended;
    TouchPhase currentPhase = TouchPhase.Ended;
    public float touchThreshold;
    public TouchState currentTouchState;
    public TouchState lastTouchState;
    public bool checkStationary = true;
    public Vector3 currentTouchPosition = Vector3.zero;
    private bool invoked;
    public GameObject objectClicked;
    public Collider2D currentHit;




    // Start is called before the first frame update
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

        currentTouchState = TouchState.None;
        lastTouchState = TouchState.None;
    }

    // Update is called once per frame
    void Update()
    {

         // Only touch index 0 is read; any extra fingers are ignored.
         if (Input.touchCount > 0)
        {
            
            // Began sets both phase fields; the Moved branch changes nothing.
            if(Input.GetTouch(0).phase ==TouchPhase.Began)
            {
                lastPhase = TouchPhase.Began;
                currentPhase = TouchPhase.Began;
                
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (lastPhase == TouchPhase.Began)
                {
                   
                }

            
            }

            // Needs a camera tagged MainCamera. z is cleared so the point lies in the 2D physics
            // plane.
            currentTouchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            currentTouchPosition.z = 0.0f;
            // OverlapPoint returns one collider at the point, or null if there is none.
            currentHit = Physics2D.OverlapPoint(Instance.currentTouchPosition);

        }
        else
        {
            // currentHit is not reset here, so it keeps the last collider touched after the finger
            // lifts.
            currentTouchState = TouchState.None;
            currentTouchPosition = Vector3.zero;
        }
       
    }
}
