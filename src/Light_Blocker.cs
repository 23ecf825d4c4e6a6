/*
 * Moves a tappable blocker in whole steps along one axis, bouncing between index 0 and numSteps,
 * and refreshes the laser after each move. Update watches the shared touch state for TapEnd on
 * this object, locks further taps with canMove and runs StepMoveScalable. That method picks a
 * direction from the current and previous indices and probes the target cell with
 * Physics2D.OverlapPoint. It then either teleports the blocker, plays a scrape sound and asks the
 * Light_Controller on the object tagged Laser to Recast, or raises the Exclaim_Anim flag when the
 * cell is occupied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Light_Blocker : MonoBehaviour
{


    [Header("Blocker Type")]
    public bool fixedBlocker;
    public bool finalBlocker;


    [Header("Movable Blocker Properties")]
    public bool topDown;
    public bool atEndPosition;

    private LayerMask blockerLayer;
    private Vector3 blockStep;
    private Vector3 positionToReach;
    public float stepValue = 2f;
    public AudioClip scrapeClip;



    /// <summary>
    /// Position on the track: 0 is the furthest up or left cell, numSteps the furthest down or
    /// right, each stepValue units apart.
    /// </summary>
    [Header("Index values for the blocker")]
    public int currPosIndex = 1;
    public int numSteps = 2;              //The number of steps that the blocker is allowed to move. By default it is 2
    /// <summary>
    /// Index held before the last move; lastPosIndex above currPosIndex means travel toward 0,
    /// below means toward numSteps, equal means no move yet.
    /// </summary>
    private int lastPosIndex = 2;

    private GameObject laser;
    /// <summary>
    /// Cleared while a tap is handled; each exit of StepMoveScalable sets it back.
    /// </summary>
    private bool canMove = true;

    private void Start()
    {
        blockerLayer = LayerMask.NameToLayer("Blockers");
        laser = GameObject.FindGameObjectWithTag("Laser");
        // Equal indices send the first tap through the starting branch of StepMoveScalable; with
        // atEndPosition, currPosIndex is set to numSteps after this copy, so from a lower start
        // the first tap heads toward 0.
        lastPosIndex = currPosIndex;
        // Adding blockStep moves up for a vertical blocker and left for a horizontal one (x minus
        // stepValue); subtracting it moves down or right.
        if (topDown)
        {
            blockStep = new Vector3(0, stepValue, 0);
        }
        else
        {
            blockStep = new Vector3(-stepValue, 0, 0);
        }

        if (atEndPosition)
        {
            currPosIndex = numSteps;
        }
    }

    private void Update()
    {
        // Only a TapEnd whose hit object is this blocker counts; fixed blockers or one already
        // mid-move ignore it.
        if (!fixedBlocker && canMove && SexyTouch_Behavior.Instance.currentTouchState == SexyTouchState.TapEnd &&
            SexyTouch_Behavior.Instance.currentHit != null &&
            SexyTouch_Behavior.Instance.currentHit.gameObject == gameObject)
        {
            canMove = false;
            StepMoveScalable();
        }
    }

    public IEnumerator ReCastAfterTime(float time)
    {
        Debug.Log("Called Recast");
        yield return new WaitForSeconds(time);
    }

    /// <summary>
    /// Fixed three-cell cycle over indices 1, 2, 3, independent of numSteps: (last 2, curr 1) moves
    /// down to 2, (1, 2) down to 3, (3, 2) up to 1, and any other pair moves up to 2 with last set
    /// to 3, giving 1, 2, 3, 2, 1 when unblocked.
    /// </summary>
    public void StepMoveBlock()
    {
        // Both neighbours are probed against every 2D collider, not one layer, so any object in
        // the target cell blocks the move.
        Collider2D colliderUp = Physics2D.OverlapPoint(transform.position + blockStep);
        Collider2D colliderDown = Physics2D.OverlapPoint(transform.position - blockStep);
        Debug.Log(blockStep);
        Debug.Log(transform.position);
        if (lastPosIndex == 2 && currPosIndex == 1)
        {
            if (!colliderDown)
            {
                lastPosIndex = 1;
                currPosIndex = 2;
                positionToReach = transform.position - blockStep;

            }
            else
            {
                // A blocked move changes neither index, so the next attempt tries the same
                // direction again.
                GetComponent<Exclaim_Anim>().exclaim = true;
                return;
            }
        }
        else if (currPosIndex == 2 && lastPosIndex == 1)
        {
            if (!colliderDown)
            {
                currPosIndex = 3;
                lastPosIndex = 2;
                positionToReach = transform.position - blockStep;
            }
            else
            {
                GetComponent<Exclaim_Anim>().exclaim = true;
                return;
            }

        }
        else if (currPosIndex == 2 && lastPosIndex == 3)
        {
            if (!colliderUp)
            {
                currPosIndex = 1;
                lastPosIndex = 2;
                positionToReach = transform.position + blockStep;
            }
            else
            { GetComponent<Exclaim_Anim>().exclaim = true;
                return;
            }

        }
        else
        {
            if (!colliderUp)
            {
                lastPosIndex = 3;
                currPosIndex = 2;
                positionToReach = transform.position + blockStep;
            }
            else
            {
                GetComponent<Exclaim_Anim>().exclaim = true;
                return;
            }


        }
        Debug.Log(positionToReach);
        // The move is an instant jump; the laser is recast afterwards so its path sees the new
        // position.
        transform.position = positionToReach;
        Debug.Log(transform.position);
        AudioUtil.PlayOneOffAt(transform.position, scrapeClip);
        laser.GetComponent<Light_Controller>().Recast();
        canMove = true;
    }


    /// <summary>
    /// Ping-pongs across 0..numSteps. With numSteps 2 and a start at index 1, taps go 1 to 2 (first
    /// move heads toward numSteps), 2 to 1 (reversal at the end), 1 to 0 (keeps direction), 0 to 1
    /// (reversal at the start), then 1 to 2.
    /// </summary>
    public void StepMoveScalable()
    {
        Collider2D colliderUp = Physics2D.OverlapPoint(transform.position + blockStep);
        Collider2D colliderDown = Physics2D.OverlapPoint(transform.position - blockStep);
        // No move made yet: start toward 0 if already at numSteps, otherwise toward numSteps.
        if (lastPosIndex == currPosIndex)
        {
            if (currPosIndex == numSteps)
            { //Set last position property to current position
              //Set Current position to current position - 1
              //Set desired position to current position(pos/neg step) - 1
              //Check if object can move into that position
              //If yes, then set it to that position
                if (colliderUp == null)
                {
                    lastPosIndex = currPosIndex;
                    currPosIndex -= 1;
                    positionToReach = transform.position + blockStep;
                }
                else
                {
                    // Blocked: indices stay unchanged and canMove is restored, so the next tap
                    // retries the same direction.
                    GetComponent<Exclaim_Anim>().exclaim = true;
                    canMove = true;
                    return;
                }

            }
            else
            {
                if (colliderDown == null)
                {
                    lastPosIndex = currPosIndex;
                    currPosIndex += 1;
                    positionToReach = transform.position - blockStep;
                }
                else
                {
                    GetComponent<Exclaim_Anim>().exclaim = true;
                    canMove = true;
                    return;
                }

            }
            transform.position = positionToReach;
            AudioUtil.PlayOneOffAt(transform.position, scrapeClip);
            laser.GetComponent<Light_Controller>().Recast();
            canMove = true;
        }
        else
        {
            // At numSteps after arriving from a lower index, reverse toward 0.
            if (currPosIndex == numSteps)
            {
                if (currPosIndex > lastPosIndex)
                {
                    if (!colliderUp)
                    {
                        lastPosIndex = currPosIndex;
                        currPosIndex -= 1;
                        positionToReach = transform.position + blockStep;
                    }
                    else
                    {
                        GetComponent<Exclaim_Anim>().exclaim = true;
                        canMove = true;
                        return;
                    }


                }
                else
                {
                    if (!colliderDown)
                    {
                        lastPosIndex = currPosIndex;
                        currPosIndex += 1;
                        positionToReach = transform.position - blockStep;
                    }
                    else
                    {
                        GetComponent<Exclaim_Anim>().exclaim = true;
                        canMove = true;
                        return;
                    }

                }

            }
            else if (currPosIndex == 0)
            {
                // At 0 the previous index is normally 1, so this test fails and the blocker turns
                // back toward numSteps.
                if (currPosIndex > lastPosIndex)
                {
                    if (!colliderUp)
                    {
                        lastPosIndex = currPosIndex;
                        currPosIndex--;
                        positionToReach = transform.position + blockStep;
                    }
                    else
                    {
                        GetComponent<Exclaim_Anim>().exclaim = true;
                        canMove = true;
                        return;
                    }


                }
                else
                {
                    if (!colliderDown)
                    {
                        lastPosIndex = currPosIndex;
                        currPosIndex += 1;
                        positionToReach = transform.position - blockStep;
                    }
                    else
                    {
                        GetComponent<Exclaim_Anim>().exclaim = true;
                        canMove = true;
                        return;
                    }

                }
            }
            else
            {
                // Between the ends, keep travelling the same way: toward 0 if the last index was
                // higher, otherwise toward numSteps.
                if (lastPosIndex > currPosIndex)
                {
                    if (colliderUp == null)
                    {
                        lastPosIndex = currPosIndex;
                        currPosIndex -= 1;
                        positionToReach = transform.position + blockStep;
                    }
                    else
                    {
                        GetComponent<Exclaim_Anim>().exclaim = true;
                        canMove = true;
                        return;
                    }


                }
                else
                {
                    if (colliderDown == null)
                    {
                        lastPosIndex = currPosIndex;
                        currPosIndex += 1;
                        positionToReach = transform.position - blockStep;
                    }
                    else
                    {
                        GetComponent<Exclaim_Anim>().exclaim = true;
                        canMove = true;
                        return;
                    }

                }
            }

            // Shared finish for the moving case: jump, scrape sound, laser recast, then unlock
            // taps.
            transform.position = positionToReach;
            AudioUtil.PlayOneOffAt(transform.position, scrapeClip);
            laser.GetComponent<Light_Controller>().Recast();
            canMove = true;
        }
    }
}
