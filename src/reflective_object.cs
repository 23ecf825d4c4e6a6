/*
 * Turns a tappable mirror through four orientations by rotating its transform about Z and setting
 * its direction vector, and refreshes the laser after each turn. When the shared touch state is
 * TapEnd on this non-fixed object, Update steps orientation 1 to 4 and back to 1, applies the
 * rotation, plays a sound, starts a 0.05-second real-time cooldown and asks the Light_Controller
 * on the object tagged Laser to Recast.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Reflective_Object: MonoBehaviour
{
    public int ID;
    public int orientation;
    public Vector3 direction;
    public bool fixedMirror;

    public LayerMask reflectiveLayer;
    public bool firstMove;

    public AudioClip mirrorClip;

    [SerializeField]
    private GameObject laser;
    private bool canTurn = true;

    private void Start()
    {
        reflectiveLayer = LayerMask.NameToLayer("Reflectors");
        laser = GameObject.FindGameObjectWithTag("Laser");
        // Fixed mirrors keep the rotation and direction set in the scene.
        if(!fixedMirror)
        SetRotationBasedOnOrientation();
    }

    private void Update()
    {
        if(SexyTouch_Behavior.Instance.currentTouchState == SexyTouchState.TapEnd && canTurn 
            && !fixedMirror && SexyTouch_Behavior.Instance.currentHit!=null 
            && SexyTouch_Behavior.Instance.currentHit.gameObject == this.gameObject)
        {
            // Locked until TurnCoolDown ends, so further taps within 0.05 s are ignored.
            canTurn = false;
            orientation++;
            if(orientation> 4)
            {
                orientation = 1;  
            }
            SetRotationBasedOnOrientation();
            AudioUtil.PlayOneOffAt(transform.position, mirrorClip);
            StartCoroutine(TurnCoolDown());
            laser.GetComponent<Light_Controller>().Recast();
        }
    }

    IEnumerator TurnCoolDown()
    {
        yield return new WaitForSecondsRealtime(0.05f);
        canTurn = true;
    }

    private void SetRotationBasedOnOrientation()
    {
        // Mapping: 1 is 0° and right, 2 is 90° and down, 3 is 180° and left, 4 is -90° and up;
        // other values change nothing.
        switch (orientation)
        {
            case 1:
                transform.rotation = Quaternion.Euler(0, 0, 0);
                direction = Vector3.right;
                break;
            case 2:
                transform.rotation = Quaternion.Euler(0, 0, 90);
                direction = Vector3.down;
                break;
            case 3:
                transform.rotation = Quaternion.Euler(0, 0, 180);
                direction = Vector3.left;
                break;
            case 4:
                transform.rotation = Quaternion.Euler(0, 0, -90);
                direction = Vector3.up;
                break;

        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawCube(this.transform.position, new Vector3(.1f, .1f, .1f));
    }
}
