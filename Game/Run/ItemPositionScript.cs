/*
 * Moves a pickup item through short scripted motions run as Unity coroutines: a vertical hop,
 * three half-second arcs, and a straight walk that destroys the item. The arcs detach the item
 * from its parent, shrink it, then drop it to y = -5000. SetPosition and ChangeHigh move the item
 * and record its sideways and vertical offsets in g_posDiff and g_posHigh, and every arc starts
 * its vertical curve from g_posHigh. FlytoForward also plays the street's hit sound and a "fly"
 * animation, then calls BossThrowItem. Two wrappers chain FlytoForward into destruction or a money
 * attack.
 */
using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class ItemPositionScript : MonoBehaviour {
	/// <summary>
	/// Seconds elapsed in the current flight. It is shared by every flight coroutine on this
	/// object, and each one resets it to one frame's deltaTime, then loops until it reaches 0.5.
	/// </summary>
	private float g_FlyTime;
	/// <summary>
	/// Sideways offset last set by SetPosition, which FlytoRightTop subtracts from its 40-unit
	/// sideways travel.
	/// </summary>
	private float g_posDiff = 0.0f;
	/// <summary>
	/// Vertical offset set by SetPosition and added to by each ChangeHigh call; it is the starting
	/// height of every flight curve.
	/// </summary>
	private float g_posHigh = 0.0f;

//--------------------------------------------------------------
	public IEnumerator ThrowItem () {
		// Upward speed starts at 50 and loses 70 per second, and height grows by speed times
		// deltaTime each frame. The hop peaks near 50*50/(2*70) ≈ 17.9 units after about 0.71 s,
		// and the loop ends once the accumulated height drops below zero.
		float fUpForce = 50;
		float fThrowHigh = fUpForce * Time.deltaTime;
		float fDiff;
		
		ChangeHigh( fThrowHigh );
		while( 0 <= fThrowHigh ) {
			yield return null;
			fUpForce -= Time.deltaTime * 70;
			fDiff = fUpForce * Time.deltaTime;
			fThrowHigh += fDiff;
			if( fThrowHigh >= 0 )
				ChangeHigh( fDiff );
			else
				ChangeHigh( fThrowHigh - fDiff );
		}
	}
//--------------------------------------------------------------

//--------------------------------------------------------------
	public IEnumerator FlytoRightTop () {
		Vector3 startPos = transform.position;
		Vector3 right = transform.TransformDirection (Vector3.right);
		Vector3 up    = transform.TransformDirection (Vector3.up);
		Transform traParent = transform.parent;
		
		// Detaching stops the parent's movement from dragging the item while positions are set in
		// world space; the parent is restored after the loop.
		transform.parent = null;
		
		g_FlyTime = Time.deltaTime;
		while( g_FlyTime < 0.5f ) {
			yield return null;
			
			// fWeight runs from about 0 to just under 1 over the half second. For example, at
			// g_FlyTime 0.25 it is 0.5, giving a sideways offset of 20 - g_posDiff/2 and, with
			// g_posHigh 0, a height of 0.5*45 + 0.25*35 = 31.25.
			float fWeight = g_FlyTime * 2;
			transform.position  = startPos + ComputeLinear( 0, 40 - g_posDiff, fWeight ) * right;
			transform.position += ComputeBezier( g_posHigh, 45, 35, fWeight ) * up;
			
			// Scale shrinks linearly from about 1.3 to about 0.8 as the time nears 0.5.
			float fSize = 1.3f - g_FlyTime;
			transform.localScale = new Vector3( fSize, fSize, fSize );
			
            g_FlyTime += Time.deltaTime;
        }
        // The parent and unit scale are restored, then the item drops to y = -5000 with x and z
        // kept.
        transform.parent = traParent;				
        transform.localScale = new Vector3( 1, 1, 1 );				
        transform.position = transform.position = new Vector3 (transform.position.x, -5000, transform.position.z);
	}
//--------------------------------------------------------------

//--------------------------------------------------------------
	public IEnumerator FlyAhead () {
		Vector3 startPos = transform.position;
		// This direction is the item's world position normalized, pointing away from the world
		// origin, and the item travels 100 units along it.
		Vector3 forward  = transform.position.normalized;
		Vector3 up       = transform.TransformDirection (Vector3.up);
		Transform traParent = transform.parent;
		
		transform.parent = null;
		
		g_FlyTime = Time.deltaTime;
		while( g_FlyTime < 0.5f ) {
			yield return null;
			
			float fWeight = g_FlyTime * 2;
			transform.position  = startPos + ComputeLinear( 0, 100, fWeight ) * forward;
			transform.position += ComputeBezier( g_posHigh, 45, 35, fWeight ) * up;
			
			float fSize = 1.3f - g_FlyTime;
			transform.localScale = new Vector3( fSize, fSize, fSize );
			
            g_FlyTime += Time.deltaTime;
        }
        transform.parent = traParent;
        transform.localScale = new Vector3( 1, 1, 1 );				
        transform.position = transform.position = new Vector3 (transform.position.x, -5000, transform.position.z);
	}
//--------------------------------------------------------------

//--------------------------------------------------------------
	public IEnumerator FlytoForward () {
		// Without RunPGMainScript on the main camera or a street script from it, the coroutine
		// ends at once with no movement, sound or BossThrowItem call.
		RunPGMainScript MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent( "RunPGMainScript" );
		if( MainScript == null )
			yield break;
		FrontWallScript streetScript = MainScript.GetStreetScript();
		if( streetScript == null )
			yield break;
		
	   	Transform bossTrans = streetScript.GetBossObj();
		Vector3 forward;
		// With a boss, forward points from the boss to the item, so subtracting it below moves the
		// item 100 units toward the boss. Without one, forward is the reversed local forward, so
		// the item moves along its own forward.
		if( bossTrans ) {
			forward = transform.position - bossTrans.position;
			forward = forward.normalized;
		} else {
			forward = transform.TransformDirection(Vector3.forward) * -1;
		}
		
		streetScript.PlayHitSE();
		if( animation ) {
			animation.Play( "fly" );
		}
		
		Vector3 startPos = transform.position;
		Vector3 up       = transform.TransformDirection (Vector3.up);
		Transform traParent = transform.parent;
		
		transform.parent = null;
		
		g_FlyTime = Time.deltaTime;
		while( g_FlyTime < 0.5f ) {
			yield return null;
			
			float fWeight = g_FlyTime * 2;
			transform.position  = startPos - ComputeLinear( 0, 100, fWeight ) * forward;
			transform.position += ComputeBezier( g_posHigh, 50, 25, fWeight ) * up;
			
			float fSize = 1.3f - g_FlyTime;
			transform.localScale = new Vector3( fSize, fSize, fSize );
			
            g_FlyTime += Time.deltaTime;
        }
        transform.parent = traParent;
        transform.localScale = new Vector3( 1, 1, 1 );				
        transform.position = transform.position = new Vector3 (transform.position.x, -5000, transform.position.z);

		// The animation stops and the boss is told to throw only after the flight loop finishes.
		if( animation )
			animation.Stop();
		streetScript.BossThrowItem();
	}
//--------------------------------------------------------------

//--------------------------------------------------------------
	public IEnumerator FlytoForwardAndDestroy() {		
    	// Waits for the whole flight, including an early exit, before destroying the object.
    	yield return StartCoroutine( FlytoForward() );
		
		Destroy (gameObject);		
	}
//--------------------------------------------------------------

//--------------------------------------------------------------
	public IEnumerator MoneyAttack (int iPower) {
    	// The money attack with iPower is applied only after the flight; the object is destroyed
    	// even if RunPGMainScript is missing.
    	yield return StartCoroutine( FlytoForward() );
		
		RunPGMainScript MainScript = (RunPGMainScript) Camera.mainCamera.GetComponent( "RunPGMainScript" );
		if( MainScript )
			MainScript.MoneyAttack( iPower );
		Destroy (gameObject);		
	}
//--------------------------------------------------------------

//--------------------------------------------------------------
	public IEnumerator WalktoForwardAndDestroy( float walkDistance ) {
		// Moves linearly along local forward without detaching or scaling; for example,
		// walkDistance 10 puts the item 5 units ahead at g_FlyTime 0.25.
		Vector3 startPos = transform.position;
		Vector3 forward  = transform.TransformDirection (Vector3.forward);
		
		g_FlyTime = Time.deltaTime;
		while( g_FlyTime < 0.5f ) {
			yield return null;
			
			float fWeight = g_FlyTime * 2;
			transform.position  = startPos + ComputeLinear( 0, walkDistance, fWeight ) * forward;
			
            g_FlyTime += Time.deltaTime;
        }
        transform.position = transform.position = new Vector3 (transform.position.x, -5000, transform.position.z);
		if( animation )
			animation.Stop();
		
		Destroy (gameObject);
	}
//--------------------------------------------------------------

	private float ComputeLinear( float pt1, float pt2, float fWeight ) {
		return pt1 + ( pt2 - pt1 ) * fWeight;
	}
	private float ComputeBezier( float pt1, float pt2, float pt3, float fWeight ) {
		// Quadratic Bezier (1-t)^2*pt1 + 2t(1-t)*pt2 + t^2*pt3: the curve starts at pt1, ends at
		// pt3 and bends toward pt2 without reaching it.
		float fWeight2 = fWeight * fWeight;
		return pt1 * (1.0f - 2.0f * fWeight + fWeight2) + 2.0f * fWeight * (1.0f - fWeight) * pt2 + fWeight2 * pt3;
	}
//--------------------------------------------------------------
	public void SetPosition( float fPosDiff, float fPosHigh ) {
		// Shifts the item along its local right and up axes and overwrites the stored offsets, so
		// heights added by earlier ChangeHigh calls leave g_posHigh, though not the position.
		Vector3 right = transform.TransformDirection (Vector3.right);
		Vector3 up    = transform.TransformDirection (Vector3.up);
		transform.position += right * fPosDiff + up * fPosHigh;
		g_posDiff = fPosDiff;
		g_posHigh = fPosHigh;
	}

	public void ChangeHigh( float fHigh ) {
		Vector3 up    = transform.TransformDirection (Vector3.up);
		transform.position += up * fHigh;
		g_posHigh += fHigh;
	}
	
}
