/*
 * Traces a laser from this object's position through mirrors and draws it into a LineRenderer.
 * Update raycasts from the last stored point and appends either a mirror's center or the hit point
 * on a blocker or bomb. It turns the beam by each mirror's orientation until something stops it.
 * The points persist between frames and are reset only by Recast, which the bomb and drag scripts
 * call, so the path is rebuilt from the emitter on the following Update. A bomb hit makes it
 * explode or, for a final bomb, run its end sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Light_Controller : MonoBehaviour {
	public enum ObjectType
	{
		/// <summary>
		/// Starting at -1 puts the real types at 0 to 2, so NUM_OBJECT_TYPES equals 3, their count.
		/// </summary>
		OBJECT_UNKOWN = -1,
		OBJECT_MIRROR,
		OBJECT_BLOCKER,
		OBJECT_BOMB,
		NUM_OBJECT_TYPES
	}
	
	/// <summary>
	/// These receive layer indices from NameToLayer in Start and are compared with gameObject.layer
	/// rather than used as masks.
	/// </summary>
	public LayerMask reflectorLayer;
	public LayerMask blockerLayer;
	public LayerMask bombLayer;
	public LayerMask destructableLayer;
	public LayerMask movableBomb;

	public LineRenderer laser_path;
	public List<Vector3> pointsThisFrame = new List<Vector3>();
	private Vector3 castDirection;
	public int lastOrientation = 0;
	public Vector3 initialDirection = Vector3.left;
	public ObjectType lastObjectType;
	private bool shouldCast = true;
	public GameObject lastObject;
	public Vector3 lastCast;
	/// <summary>
	/// This is the length of the extra segment UpdateLinePoints draws past the last mirror.
	/// </summary>
	private float castMultiplier = 25;

	
	void Start () {
		lastObjectType = ObjectType.OBJECT_UNKOWN;
        castDirection = initialDirection;
		pointsThisFrame.Add(transform.position);
		reflectorLayer = LayerMask.NameToLayer ("Reflectors");
		blockerLayer = LayerMask.NameToLayer ("Blockers");
		bombLayer = LayerMask.NameToLayer ("Bombs");
		movableBomb = LayerMask.NameToLayer ("BombsMovable");
		destructableLayer = LayerMask.NameToLayer ("Destructable");
	}
	

	void Update () {
		shouldCast = true;
		while (shouldCast)
        {
			// Each raycast starts from the last point on the path and uses the castDirection the
			// previous step set.
			Vector3 lastPointThisFrame = pointsThisFrame[pointsThisFrame.Count - 1];
			RaycastHit2D hit = Physics2D.Raycast (lastPointThisFrame, castDirection);
			if (hit) {
				GameObject hitGameObject = hit.transform.gameObject;
				Debug.Log(hitGameObject);
				//if we hit another mirror
				if (hitGameObject.layer == reflectorLayer) 
                {
					pointsThisFrame.Add(hitGameObject.transform.position);
					// A sprite-swapping ReflectiveObject_New turns the beam the same way.
					Reflective_Object mirror = hitGameObject.GetComponent<Reflective_Object>();
					// The orientation comes from Reflective_Object when present, otherwise from
					// ReflectiveObject_New.
					int currOrientation = mirror != null ? mirror.orientation : hitGameObject.GetComponent<ReflectiveObject_New>().orientation;
					// While lastOrientation still holds its initial 0, the first mirror is
					// compared with itself, so the opposite test below cannot fire on it.
					if (lastOrientation == 0)
						lastOrientation = currOrientation;
					//check if we have two mirrors in opposite directions
					if (lastOrientation == currOrientation - 2 || lastOrientation == currOrientation +2) {
						Debug.Log("Mirrors in opposite direction");
						if (hitGameObject.tag != "Player") {
							shouldCast = false;
							lastObjectType = ObjectType.OBJECT_MIRROR;
							lastObject = hitGameObject;
							lastCast = castDirection;
							castDirection = Vector3.zero;
							break;
						}
						Debug.Log("Not the player");
					}
					// A mirror already on the path closes a loop, so the beam ends there.
					if (pointsThisFrame.IndexOf(hitGameObject.transform.position) < pointsThisFrame.Count - 1) {
						castDirection = Vector3.zero;
						break;
					}
					lastOrientation = currOrientation;
					lastCast = castDirection;
					SetCastBasedOnOrientation(currOrientation);
					lastObjectType = ObjectType.OBJECT_MIRROR;
					lastObject = hitGameObject;
				
				}
				else if (hitGameObject.layer == blockerLayer || hitGameObject.layer == destructableLayer) 
                {
					//Add the hit point to the line before we stop raycasting. Helps the laser to have a neater contact point with the blocker 
					Debug.Log("We hit a blocker");
					pointsThisFrame.Add(hit.point);
					lastCast = castDirection;
					castDirection = Vector3.zero;
					lastObjectType = ObjectType.OBJECT_BLOCKER;
					lastObject = hitGameObject;
					shouldCast = false;
				}
				else if(hitGameObject.layer == bombLayer || hitGameObject.layer == movableBomb){
					Debug.Log("We hit a bomb");
					pointsThisFrame.Add(hit.point);
					lastCast = castDirection;
					castDirection = Vector3.zero;
					lastObjectType = ObjectType.OBJECT_BOMB;
					lastObject = hitGameObject;
					// Non-final bombs explode; a final bomb runs FinalSequence and the method
					// returns at once, skipping UpdateLinePoints for this frame.
					if(hitGameObject.GetComponentInParent<Bomb_Behavior>().finalBomb == false){
						hitGameObject.GetComponentInParent<Bomb_Behavior>().Explode();
					}

					shouldCast = false;

					if(hitGameObject.GetComponentInParent<Bomb_Behavior>().finalBomb == true){
						hitGameObject.GetComponentInParent<Bomb_Behavior>().FinalSequence();
						return;
					}
				}
				else {
					// Any other layer stops the beam without adding a point.
					shouldCast = false;
				}
			}
            else
            {
				shouldCast = false;
			}
		}
		UpdateLinePoints();
	}

	private void UpdateLinePoints()
    {
		laser_path.positionCount = pointsThisFrame.Count;
		for (int i = 0; i < laser_path.positionCount; i++) {
			laser_path.SetPosition(i, pointsThisFrame[i]);
		}
		// When the beam ends on a mirror, one more point is drawn castMultiplier units along
		// castDirection, unless the mirror's direction is exactly opposite the incoming cast.
		if (lastObjectType == ObjectType.OBJECT_MIRROR) {
			Reflective_Object mirror = lastObject.GetComponent<Reflective_Object>();
			Vector3 mirrorDirection = mirror != null ? mirror.direction : lastObject.GetComponent<ReflectiveObject_New>().direction;
			if (mirrorDirection == lastCast * -1)
				return;
			laser_path.positionCount = pointsThisFrame.Count + 1;
			laser_path.SetPosition(pointsThisFrame.Count, pointsThisFrame[pointsThisFrame.Count - 1] + castDirection * castMultiplier);
		}
	}
	public void Recast()
    {
		Debug.Log("RECASTING");
        laser_path.positionCount = 0;
        pointsThisFrame.Clear();
        pointsThisFrame.Add(transform.position);
        castDirection = initialDirection;
        // Recast only resets state; the next Update traces the path again.
        lastOrientation = 2;
    }

	/// <summary>
	/// Maps orientations 1 to 4 onto right, down, left and up; any other value logs an error and
	/// leaves castDirection as it was.
	/// </summary>
	private void SetCastBasedOnOrientation(int orientation)
    {
		switch(orientation) 
		{
			case 1:
				castDirection = Vector3.right;
				break;
			case 2:
				castDirection = Vector3.down;
				break;
			case 3:
				castDirection = Vector3.left;
				break;
			case 4:
				castDirection = Vector3.up;
				break;	
			default:
				Debug.LogError("Laser cast direction is undefined. Please check orientation on the reflective object");
				break;
		}
	}

	/// <summary>
	/// Marks the emitter in the Scene view with a small red cube.
	/// </summary>
	private void OnDrawGizmos() {
		Gizmos.color = Color.red;
        Gizmos.DrawCube(transform.position, new Vector3(0.1f, 0.1f, 0.1f));
	}
}
