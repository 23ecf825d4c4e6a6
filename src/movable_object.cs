/*
 * Moves a swipeable blocker in whole steps along one axis between index 0 and numSteps and
 * refreshes the laser after each attempt. Start subscribes Movable_Object_OnSwipe to the static
 * Swipe_Manager.OnSwipe, and OnDestroy removes it. A swipe that begins on this object's collider,
 * while the level's Interaction_Controller has no attachObject, locks canMove and calls
 * SwipeMoveUpOrLeft or SwipeMoveDownOrRight. Those check the track end and probe the target cell
 * with Physics2D.OverlapPoint, then either jump the object and play a scrape sound or raise the
 * Exclaim_Anim flag; both outcomes go through ReCastAfterTime, which recasts the laser and unlocks
 * after 0.4 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Movable_Object : MonoBehaviour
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
    /// Track position: 0 is the furthest up or left cell, numSteps the furthest down or right.
    /// </summary>
    [Header("Index values for the blocker")]
    public int currPosIndex = 1;
    public int numSteps = 2;              //The number of steps that the blocker is allowed to move. By default it is 2
    /// <summary>
    /// Index before the last move; only StepMoveScalable reads it to decide direction.
    /// </summary>
    private int lastPosIndex = 2;

    private GameObject laser;
    /// <summary>
    /// Cleared when a swipe is accepted and set again by ReCastAfterTime, ResetPostSeconds,
    /// StepMoveScalable or a None swipe.
    /// </summary>
    [SerializeField]
    private bool canMove = true;
    private Interaction_Controller IntController;
    /// <summary>
    /// Starts true and is cleared only by ResetPostSeconds, which Update starts only while this is
    /// false.
    /// </summary>
    private bool ReCastRoutineRunning = true;
    private void Start()
    {
        blockerLayer = LayerMask.NameToLayer("Blockers");
        laser = GameObject.FindGameObjectWithTag("Laser");
        // Needs an object tagged LevelController carrying an Interaction_Controller; its
        // attachObject gates swipes.
        IntController = GameObject.FindGameObjectWithTag("LevelController").GetComponent<Interaction_Controller>();
        // Static subscription; OnDestroy removes it so a destroyed blocker is not called by later
        // swipes.
        Swipe_Manager.OnSwipe += Movable_Object_OnSwipe;
        lastPosIndex = currPosIndex;
        // Adding blockStep moves up (vertical) or left (horizontal); subtracting moves down or
        // right.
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
        // Fallback unlock after 0.2 seconds when movement is locked and no reset routine is
        // flagged as running.
        if (canMove == false && ReCastRoutineRunning == false)
        {
            ReCastRoutineRunning = true;
            StartCoroutine(ResetPostSeconds());
        }
    }

    private void OnDestroy()
    {
        Swipe_Manager.OnSwipe -= Movable_Object_OnSwipe;

    }


    private void Movable_Object_OnSwipe(SwipeData currentSwipeData)
    {
        // The swipe's screen start point is mapped into world space and tested for a collider
        // there; only swipes that start on this object count.
        Vector2 worldStart = Camera.main.ScreenToWorldPoint(currentSwipeData.StartPosition);
        Collider2D target = Physics2D.OverlapPoint(worldStart);
        // Also refused while the Interaction_Controller holds an attachObject, for fixed blockers,
        // and while a previous move is still cooling down.
        if(target != null && IntController.attachObject == null && target.gameObject == gameObject && fixedBlocker == false && canMove)
        {
            Debug.Log("Calling swipe on cart");
            canMove = false;
            // The axis comes from topDown alone; the swipe only picks the sign, so Up and Left
            // both step toward 0 and Down and Right toward numSteps, whatever the axis.
            switch (currentSwipeData.Direction)
            {
                case SwipeDirection.Up:
                    SwipeMoveUpOrLeft();
                    break;
                case SwipeDirection.Down:
                    SwipeMoveDownOrRight();
                    break;
                case SwipeDirection.Left:
                    SwipeMoveUpOrLeft();
                    break;
                case SwipeDirection.Right:
                    SwipeMoveDownOrRight();
                    break;
                case SwipeDirection.None:
                    // No direction: nothing runs, so the lock is released here.
                    canMove = true;
                    break;
            }
        }
    }


    /// <summary>
    /// Steps toward index 0. With numSteps 2 from index 2, two swipes reach 0 and a third is
    /// refused at the end before the cell is probed.
    /// </summary>
    public void SwipeMoveUpOrLeft()
    {
        Debug.Log("Entered Swipe Up/Left");
        Collider2D collider = Physics2D.OverlapPoint(transform.position + blockStep);
        // End of track: refused even if the next cell is empty.
        if (currPosIndex == 0)
        {
            GetComponent<Exclaim_Anim>().exclaim = true;
            // Refusals still recast and hold the lock for 0.4 seconds, like a successful move.
            StartCoroutine(ReCastAfterTime(0.4f));
            return;
        }

        if(collider == null)
        {
            lastPosIndex = currPosIndex;
            currPosIndex--;
            positionToReach = transform.position + blockStep;
        }
        else
        {
            GetComponent<Exclaim_Anim>().exclaim = true;
            StartCoroutine(ReCastAfterTime(0.4f));
            return;
        }

        // Instant jump; the recast in ReCastAfterTime then traces the laser against the new
        // position.
        transform.position = positionToReach;
        AudioUtil.PlayOneOffAt(transform.position, scrapeClip);
        StartCoroutine(ReCastAfterTime(0.4f));
    }

    /// <summary>
    /// Mirror of SwipeMoveUpOrLeft: steps toward numSteps and refuses at numSteps.
    /// </summary>
    public void SwipeMoveDownOrRight()
    {
        Debug.Log("Entered Swipe Down/Right");
        Collider2D collider = Physics2D.OverlapPoint(transform.position - blockStep);
        if (currPosIndex == numSteps)
        {
            GetComponent<Exclaim_Anim>().exclaim = true;
            StartCoroutine(ReCastAfterTime(0.4f));
            return;
        }

        if (!collider)
        {
            lastPosIndex = currPosIndex;
            currPosIndex++;
            positionToReach = transform.position - blockStep;
        }
        else
        {
            GetComponent<Exclaim_Anim>().exclaim = true;
            StartCoroutine(ReCastAfterTime(0.4f));
            return;
        }

        transform.position = positionToReach;
        AudioUtil.PlayOneOffAt(transform.position, scrapeClip);
        StartCoroutine(ReCastAfterTime(0.4f));
    }

    /// <summary>
    /// Recasts at once, then acts as a cooldown: canMove returns only after the wait, so swipes
    /// during it are dropped.
    /// </summary>
    public IEnumerator ReCastAfterTime(float time)
    {
        Debug.Log("Called Recast");
        laser.GetComponent<Light_Controller>().Recast();
        yield return new WaitForSeconds(time);
        canMove = true;
    }

    /// <summary>
    /// Unlocks after 0.2 seconds and clears the running flag so Update can start it again.
    /// </summary>
    public IEnumerator ResetPostSeconds()
    {
        yield return new WaitForSeconds(.2f);
        canMove = true;
        ReCastRoutineRunning = false;
    }

    /// <summary>
    /// Tap-style ping-pong over 0..numSteps, not used by the swipe path; the last and current
    /// indices pick the direction. With numSteps 2 from index 1 it visits 1, 2, 1, 0, 1, 2.
    /// </summary>
    public void StepMoveScalable()
    {
        Collider2D colliderUp = Physics2D.OverlapPoint(transform.position + blockStep);
        Collider2D colliderDown = Physics2D.OverlapPoint(transform.position - blockStep);
        // No move yet: head toward 0 only if already at numSteps.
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
                    // Blocked: indices unchanged and canMove restored at once, with no cooldown.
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
            // At numSteps after arriving from below, reverse toward 0.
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
                // At 0 the previous index is normally 1, so this falls through to stepping back
                // toward numSteps.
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
                // Between the ends, continue in the direction of the last move.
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

            transform.position = positionToReach;
            AudioUtil.PlayOneOffAt(transform.position, scrapeClip);
            laser.GetComponent<Light_Controller>().Recast();
            canMove = true;
        }
    }
}
