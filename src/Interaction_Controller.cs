/*
 * Lets the player drag mirrors and movable bombs around a grid using swipe events from
 * Swipe_Manager, which it subscribes to in Start and unsubscribes from in OnDestroy. A Moved swipe
 * with nothing held picks up the object under the swipe's start point. Later Moved swipes snap
 * that object and the tile indicator to the cell under the finger. An Ended swipe drops the object
 * on that cell, or back where it started if the indicator's dontPlace is set. Every drop restores
 * the object's look and collider, clears attachObject and asks the laser to Recast.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.SceneManagement;

public class Interaction_Controller : MonoBehaviour {
    public int gridWidth = 16;
    public int gridHeight = 10;
    public GameObject debugObject;
    public LayerMask blockerLayer;
    public LayerMask reflectorLayer;
    public LayerMask movableBombLayer;
    public GameObject attachObject;
    public bool touchAndDrag;
    public GameObject laser;

    public GridLayout gridLayout;
    public GameObject tileIndicatorSprite;
    /// <summary>
    /// Holds the world position the held object had when it was picked up, used to put it back when
    /// a drop is refused.
    /// </summary>
    private Vector3 initPosition;
    public AudioClip placedClip;

    
    

    void Start () {
        // NameToLayer returns a layer index, so these LayerMask fields are compared directly with
        // gameObject.layer rather than used as bitmasks.
        blockerLayer = LayerMask.NameToLayer ("Blockers");
        reflectorLayer = LayerMask.NameToLayer ("Reflectors");
        movableBombLayer = LayerMask.NameToLayer ("BombsMovable");
        
        laser = GameObject.FindGameObjectWithTag("Laser");
        Swipe_Manager.OnSwipe += Swipe_Manager_OnSwipe;
        
        
    }

    private void SetPositionOnGrid(GameObject attachedObject){
        Debug.Log("In set Pos on Grid");
        Debug.Log(attachedObject.transform.position);
        var newPosX = (int)attachedObject.transform.position.x + .5f;
        var newPosY = (int)attachedObject.transform.position.y + .5f;
        attachObject.transform.position = new Vector3(newPosX, newPosY, 0);
        Debug.Log(attachedObject.transform.position);
    }
    
    private void OnDestroy() {
        Swipe_Manager.OnSwipe -= Swipe_Manager_OnSwipe;
    }

    private void Swipe_Manager_OnSwipe(SwipeData currentSwipeData){

       
        

        // Both touch points are converted from screen to world space with the main camera before
        // any physics or grid lookup.
        Vector2 worldStart = Camera.main.ScreenToWorldPoint(currentSwipeData.StartPosition);
        Vector2 worldEnd = Camera.main.ScreenToWorldPoint(currentSwipeData.EndPosition); 

        var phase = currentSwipeData.currentTouchPhase;
        

        if(phase == TouchPhase.Moved && attachObject == null){
            //Check for an object at the start position we get from the swipe
            var detectedObject = Physics2D.OverlapPoint(worldStart);
            if(detectedObject != null){
                // Reflectors can be picked up unless fixedMirror is set; movable bombs only while
                // touchAndDrag is false.
                if(detectedObject.transform.gameObject.layer == reflectorLayer || (detectedObject.transform.gameObject.layer == movableBombLayer && touchAndDrag == false)){
                var canAttach = true;

                if(detectedObject.transform.gameObject.layer == reflectorLayer && detectedObject.transform.gameObject.GetComponent<Reflective_Object>().fixedMirror == true){
                    canAttach = false;
                }

                if(canAttach == true){
                    initPosition = detectedObject.transform.position;
                     attachObject = detectedObject.transform.gameObject;
                    touchAndDrag = true;
                    // Turning the collider off keeps the held object out of physics queries, the
                    // laser's raycasts included, until it is dropped; the 0.2 alpha marks it as
                    // held.
                    attachObject.GetComponent<BoxCollider2D>().enabled = false;
                    attachObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, .2f);
                }

                    
                }
            }
        }else if(phase == TouchPhase.Moved){
            //Detected a hit on a reflector piece.
            if(attachObject != null){
                attachObject.transform.position = worldEnd;
                var cell = gridLayout.WorldToCell(worldEnd);
                var cellPosition = gridLayout.CellToWorld(cell);
                // CellToWorld gives the cell's corner, so adding half a unit centers the indicator
                // and object in unit cells; a finger at (3.7, 2.2) on an origin-aligned unit grid
                // lands at (3.5, 2.5, 0.5).
                tileIndicatorSprite.transform.position = cellPosition + new Vector3(0.5f,0.5f,0.5f);
                attachObject.transform.position = cellPosition + new Vector3(0.5f,0.5f,0.5f);
                tileIndicatorSprite.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            }
           

        }else if(phase == TouchPhase.Ended && attachObject != null){
            touchAndDrag = false;

 		   
            // When dontPlace is true the object returns to initPosition and no placement sound
            // plays.
            if(tileIndicatorSprite.GetComponent<Tile_Indicator>().dontPlace == false){
                //Snap to grid logic below
                var cell = gridLayout.WorldToCell(attachObject.transform.position);
                attachObject.transform.position = gridLayout.CellToWorld(cell) + new Vector3(0.5f,0.5f,0.5f);
                AudioUtil.PlayOneOffAt(attachObject.transform.position, placedClip);
            }else{
                if(attachObject != null){
                    attachObject.transform.position = initPosition;
                }
            }

            
            // firstMove is only touched for reflectors and only ever goes from false to true.
            if(attachObject.layer == reflectorLayer && attachObject.GetComponent<Reflective_Object>().firstMove == false){
                attachObject.GetComponent<Reflective_Object>().firstMove = true;
            }
            

            attachObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
            attachObject.GetComponent<BoxCollider2D>().enabled = true;
            tileIndicatorSprite.gameObject.GetComponent<SpriteRenderer>().enabled = false;

            // Clearing attachObject lets the next Moved swipe pick up a new object.
            attachObject = null;

            //After done with moving need to recast light
            laser.GetComponent<Light_Controller>().Recast();
        }
    }
}
