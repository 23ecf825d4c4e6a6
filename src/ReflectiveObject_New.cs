/*
 * Turns a tappable mirror through four orientations by swapping its sprite and its direction
 * vector, and refreshes the laser after each turn. When the shared touch state is TapEnd on this
 * object, Update steps orientation 1 to 2 to 3 to 4 and back to 1, applies it, plays a sound,
 * starts a short cooldown and asks the Light_Controller on the object tagged Laser to Recast.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReflectiveObject_New : MonoBehaviour
{
    public int ID;
    public int orientation;
    public Vector3 direction;
    public bool fixedMirror;
    /// <summary>
    /// Needs at least four sprites, indexed by orientation minus one.
    /// </summary>
    public Sprite[] spriteSet;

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
        // Fixed mirrors skip this, keeping the sprite and direction set in the scene.
        if (!fixedMirror)
            SetRotationBasedOnOrientation();
    }

    private void Update()
    {
        if (SexyTouch_Behavior.Instance.currentTouchState == SexyTouchState.TapEnd && canTurn
            && !fixedMirror && SexyTouch_Behavior.Instance.currentHit != null
            && SexyTouch_Behavior.Instance.currentHit.gameObject == this.gameObject)
        {
            canTurn = false;
            orientation++;
            // Wraps 4 back to 1.
            if (orientation > 4)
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
        // Real-time wait, so the 0.1 s tap cooldown still runs when timeScale is 0.
        yield return new WaitForSecondsRealtime(0.1f);
        canTurn = true;
    }

    private void SetRotationBasedOnOrientation()
    {
        // Values outside 1..4 match no case and leave sprite and direction unchanged.
        switch (orientation)
        {
            case 1:
                GetComponent<SpriteRenderer>().sprite = spriteSet[0];
                direction = Vector3.right;
                break;
            case 2:
                GetComponent<SpriteRenderer>().sprite = spriteSet[1];
                direction = Vector3.down;
                break;
            case 3:
                GetComponent<SpriteRenderer>().sprite = spriteSet[2];
                direction = Vector3.left;
                break;
            case 4:
                GetComponent<SpriteRenderer>().sprite = spriteSet[3];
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
