/*
 * In Start, looks up the Blockers and Reflectors layers by name and finds the object tagged Laser.
 * Its grid helper snaps an object to the centre of a unit cell and logs the positions before and
 * after.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class Touch_Debugger : MonoBehaviour
{
    public GameObject debugObject;
    public int gridWidth = 16;
    public int gridHeight = 10;

    public LayerMask blockerLayer;
    public LayerMask reflectorLayer;
    public GameObject attachObject;
    public bool touchAndDrag;

    public GameObject laser;
    public GridLayout gridLayout;

    public GameObject tileIndicatorSprite;

    private Vector3 initPosition;

    public AudioClip placedClip;
    
    // Start is called before the first frame update
    void Start()
    {
        // NameToLayer returns a layer index, which is stored here as the LayerMask value.
        blockerLayer = LayerMask.NameToLayer("Blockers");
        reflectorLayer = LayerMask.NameToLayer("Reflectors");
        laser = GameObject.FindGameObjectWithTag("Laser");

    }

    void Update()
    {
        
    }

    private void SetPositionOnGrid(GameObject attachedObject)
    {
        Debug.Log("In set Pos on Grid");
        Debug.Log(attachedObject.transform.position);
        // Casting to int cuts toward zero and then adds 0.5, so 3.7 gives 3.5 and -0.3 gives 0.5.
        // The position is read from the argument, but the attachObject field is the one moved.
        float curX = (int)attachedObject.transform.position.x + 0.5f;
        float curY = (int)attachedObject.transform.position.y + 0.5f;
        attachObject.transform.position = new Vector3(curX, curY,0.0f);
        Debug.Log(attachedObject.transform.position);

    }
}
