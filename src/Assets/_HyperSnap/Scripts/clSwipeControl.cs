/*
 * Turns a drag of the first touch, or of Fire1 on desktop, over this object's 2D collider into
 * scrolling a row or column of blocks parented to a generated Cursor child, so only the cursor
 * moves. Each Update hit-tests the input and moves the cursor by the scaled drag delta while
 * building momentum. On release it picks the nearest block shifted by a momentum fling, then eases
 * the cursor there until it snaps, goes idle and sets activeIndex. While the cursor moves, blocks
 * are rescaled or hidden by their distance from a pivot. A static grip flag is shared by all
 * instances, and block offsets are recomputed whenever blocks are appended.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// SwipeControl component manages the physical input and abstracts it into a
/// selected block.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class clSwipeControl : MonoBehaviour 
{

	//
	// Enums
	//

	public enum SCALE_MODE
	{
		/// <summary>
		/// SCALE_DEFAULT shrinks blocks to half size toward scaleDownDistance and to nothing at
		/// scaleInvisibleDistance; SCALE_BORDER keeps full size until scaleDownDistance, then
		/// shrinks to nothing; SCALE_NONE only toggles visibility.
		/// </summary>
		SCALE_DEFAULT = 0,
		SCALE_BORDER,
		SCALE_NONE
	};

	//
	// Members
	//

	// Shared !
	private static clSwipeControl		lastKnownInstance = null;
	/// <summary>
	/// Static, so once one instance gains the grip, the hit tests of every instance are limited to
	/// the SwipeControl layer; any instance that sees no input clears it for all of them.
	/// </summary>
	private static bool					swipeControlHasGrip = false;
	/// <summary>
	/// Bit mask for the SwipeControl layer, built in Awake from the layer index.
	/// </summary>
	private int 						layerMaskSwipeControl = 0;

	public bool		isInputEnabled = true;
	private Camera	pCamera;

	/// <summary>
	/// How far, in cursor local units, a drag may pull the cursor past cursorMax or cursorMin
	/// before it is clamped.
	/// </summary>
	public float 	overSwipeTolerance 						= 1f;
	/// <summary>
	/// Scaled once in Awake by 768/Screen.height, so a 1536-pixel-tall screen halves it and a drag
	/// over the same fraction of screen height moves the cursor the same distance.
	/// </summary>
	public float 	screenToSwipeRatio 						= 0.01f;
	/// <summary>
	/// Multiplies momentum once per dragged frame, after the new drag speed has been added.
	/// </summary>
	public float 	momentumDecay 							= 0.85f;
	/// <summary>
	/// Converts drag speed (delta per second) into momentum; at the default, a delta of 20 over a
	/// 1/60 s frame adds 1200 × 0.0001 = 0.12.
	/// </summary>
	public float 	momentumAcc 							= 0.0001f;
	/// <summary>
	/// Blocks skipped on release = round(|momentum| × 10 × this); with 0.005, a momentum of 12
	/// gives round(0.6) = 1.
	/// </summary>
	public float 	momentumIndexFlingMultiplier 			= 0.005f;
	/// <summary>
	/// Starting speed of the auto-travel easing: each frame the cursor covers speed × deltaTime of
	/// its remaining distance.
	/// </summary>
	public float 	autoControlMaxSpeed 					= 7f;
	/// <summary>
	/// Added to the easing speed for each second of travel, so the approach quickens the longer it
	/// lasts.
	/// </summary>
	public float 	autoControlAccelFactor 					= 0.5f;
	/// <summary>
	/// Remaining distance below which auto-travel jumps onto the target and goes idle.
	/// </summary>
	public float 	autoControlSnapDistance 				= 0.008f;

	/// <summary>
	/// Selects the y axis instead of x for layout, dragging, scaling and nearest-block search.
	/// </summary>
	public bool		verticalControl;

	/// <summary>
	/// When set, touchDownNotification is posted on the first frame of a grip and
	/// touchUpNotification when a gripped touch ends; empty names post nothing.
	/// </summary>
	public bool 	touchEventsEnabled;
	public string	touchDownNotification;
	public string	touchUpNotification;

	public Vector2 	blockSize;
	public Vector2 	blockSpacing;
	/// <summary>
	/// Offset from this object's position to the point from which block distances are measured for
	/// scaling.
	/// </summary>
	public Vector2 	scalePivotOffset 						= Vector2.zero;
	public float	scaleDownDistance 						= 4f;
	public float	scaleInvisibleDistance 					= 5f;

	public SCALE_MODE 					scaleMode;

	/// <summary>
	/// Generated child that all blocks are parented to; scrolling moves only this object, and its
	/// local position is the negative of the focused block's offset.
	/// </summary>
	private GameObject					cursor;

	/// <summary>
	/// A nonzero hintMinIndex or a positive hintMaxIndex narrows the cursor range computed in
	/// UpdateBlockOffsets, and TravelToBlockIndex then clamps targets to that range.
	/// </summary>
	public int 							hintMinIndex;
	public int							hintMaxIndex;

	/// <summary>
	/// True while a gripped drag is in progress; the first frame it is false again runs the release
	/// logic in Update.
	/// </summary>
	private bool						isRollOverStateOn;
	/// <summary>
	/// True while the cursor eases toward cursorTargetPosition instead of following a drag; cleared
	/// when a grip starts and by SnapToBlockIndex.
	/// </summary>
	private bool						cursorAutoControl;

	/// <summary>
	/// False while the cursor moves; block scaling and pooled activeIndex updates run only then.
	/// </summary>
	public bool							isIdle;

	/// <summary>
	/// Cursor range along the axis. Horizontally, cursorMax is the upper x bound (0 without hints)
	/// and cursorMin the lower; vertically the roles flip and cursorMax is the lower y bound.
	/// </summary>
	private float						cursorMax;
	private float						cursorMin;

	private Vector2						lastScreenTouchPosition;
	/// <summary>
	/// Signed drag velocity built while dragging; its sign picks the fling direction on release,
	/// and clamping at a bound zeroes it.
	/// </summary>
	private float						momentum;
	private Vector3 					cursorTargetPosition;
	private Vector3 					cursorTargetVelocity;
	private float						smoothDampVelocity;

	private float						autoControlCurrentSpeed;

	public bool							showSceneViewGizmos		= true;

	public List<clSwipeControlBlock>	blocks;

	/// <summary>
	/// Seconds since activeIndex was last refreshed while poolActiveIndex is set.
	/// </summary>
	private float 						poolActiveIndexIntervalAcc;

	public int 							activeIndex;
	/// <summary>
	/// When set, activeIndex is refreshed about every 0.05 s during movement instead of only when
	/// travel settles.
	/// </summary>
	public bool 						poolActiveIndex;

	//
	// Methods
	//

	/// <summary>
	/// Determines whether this swipe control is allowed to be interacted.
	/// </summary>
	public static bool SwipeControlHasInputLock()
	{
		// Unity's overloaded equality makes a destroyed instance compare equal to null, so the
		// shared grip is dropped once the most recently awakened instance is gone.
		if(lastKnownInstance == null)
		{
			swipeControlHasGrip = false;
		}
		return swipeControlHasGrip;
	}

	private void Awake()
	{
		// Needs clMenuManager to exist before this Awake; the camera converts screen input to
		// world points for the hit tests.
		pCamera = clMenuManager.GetInstance().pMenuCameraObject;
		if(pCamera == null)
		{
			Debug.Log("ERROR: No Menu Camera Found!");
		}

		isRollOverStateOn = false;
		cursorAutoControl = false;
		isIdle = true;

		// Blocks are reparented under this child so that moving it scrolls all of them together.
		cursor = new GameObject("Cursor");
		cursor.transform.parent = gameObject.transform;
		cursor.transform.localPosition = Vector3.zero;

		screenToSwipeRatio *= 768f/Screen.height;

		int index = 0;
		foreach(clSwipeControlBlock block in blocks)
		{
			// Indexes follow list order, and every block takes the control's blockSize,
			// overwriting its own.
			block.blockSize = blockSize;
			block.index = index++;
			block.transform.parent = cursor.transform;
		}

		// Runs after reparenting so that the offsets are set in the cursor's local space.
		UpdateBlockOffsets();

		activeIndex = 0;
		poolActiveIndexIntervalAcc = 0f;

		int swipeControlLayer = LayerMask.NameToLayer("SwipeControl");
		gameObject.layer = swipeControlLayer;
		layerMaskSwipeControl = 1 << swipeControlLayer;

		// Only the instance that ran Awake most recently is tracked for SwipeControlHasInputLock.
		lastKnownInstance = this;
	}

	/// <summary>
	/// Lays blocks out from the cursor origin one step apart, where a step is block size plus
	/// spacing (rightward in x, downward in y), stores each as originalPosition, then derives
	/// cursorMax and cursorMin. Example: three horizontal blocks of width 2 with spacing 0.5 sit at
	/// 0, 2.5 and 5; curOffsetX ends at 7.5, so cursorMin = -(7.5 - 2.5) = -5 and cursorMax = 0.
	/// </summary>
	private void UpdateBlockOffsets()
	{
		float curOffsetX = 0f;
		float curOffsetY = 0f;
		
		float bOffsetX = 0f;
		float bOffsetY = 0f;
		
		foreach(clSwipeControlBlock block in blocks)
		{

			bOffsetX = verticalControl == false ? block.blockSize.x + blockSpacing.x : 0f;
			bOffsetY = verticalControl == false ? 0f : block.blockSize.y + blockSpacing.y;

			// Each block keeps its own z.
			Vector3 blockOffset = new Vector3(curOffsetX, curOffsetY, block.transform.localPosition.z);

			block.transform.localPosition = blockOffset;

			block.originalPosition = blockOffset;

			curOffsetX += bOffsetX;
			curOffsetY -= bOffsetY;
		}

		cursorMax = 0f;
		// bOffsetX and bOffsetY still hold the last block's step, which is applied to the whole
		// range; horizontally, with hintMinIndex 2 and a step of 2.5, cursorMax becomes -5. The
		// index is capped at Count-1.
		if(hintMinIndex != 0)
		{
			if(verticalControl == false)
			{
				cursorMax = -bOffsetX * (hintMinIndex < blocks.Count-1 ? hintMinIndex : blocks.Count-1);
			}
			else
			{
				cursorMax = bOffsetY * (hintMinIndex < blocks.Count-1 ? hintMinIndex : blocks.Count-1);
			}
		}

		if(blocks.Count > 0)
		{
			// With hints, the run length minus hintMaxIndex+1 steps (capped at Count) sets the
			// bound; for six horizontal blocks with step 2 and hintMaxIndex 2, cursorMin = -(12 -
			// 2 × 3) = -6.
			if(hintMaxIndex > 0)
			{
				if(verticalControl == true)
				{
					cursorMin = -(curOffsetY + bOffsetY * (hintMaxIndex < blocks.Count-1 ? hintMaxIndex + 1 : blocks.Count) );
				}
				else
				{
					cursorMin = -(curOffsetX - bOffsetX * (hintMaxIndex < blocks.Count-1 ? hintMaxIndex + 1 : blocks.Count) );
				}
			}
			else
			{
				// Vertically curOffsetY is negative: three blocks with step 2.5 give curOffsetY =
				// -7.5 and cursorMin = -(-7.5 + 2.5) = 5, a positive y bound.
				cursorMin = verticalControl == false ? -(curOffsetX - bOffsetX)  : -(curOffsetY + bOffsetY) ;
			}
		}
		else
		{
			cursorMin = 0f;
		}
	}

	/// <summary>
	/// Measures each block's world distance along the axis from this object's position plus
	/// scalePivotOffset, then deactivates, shrinks or restores the block per scaleMode. In
	/// SCALE_DEFAULT with distances 4 and 5, a distance of 2 gives amount 0.5 and scale 0.75, and a
	/// distance of 4.5 gives amount 0.5 between 0 and 0.5, so scale 0.25.
	/// </summary>
	private void UpdateBlockScales()
	{
		foreach(clSwipeControlBlock block in blocks)
		{
			float blockDistance = 0f;

			if(verticalControl == false)
			{
				blockDistance = Mathf.Abs(scalePivotOffset.x + transform.position.x - block.transform.position.x);
			}
			else
			{
				blockDistance = Mathf.Abs(scalePivotOffset.y + transform.position.y - block.transform.position.y);
			}

			// Invisible
		
			if(blockDistance > scaleInvisibleDistance)
			{
				block.gameObject.SetActive(false);
			}
			else
			{

				// Reactivating here lets blocks that scroll back inside scaleInvisibleDistance
				// reappear.
				block.gameObject.SetActive(true);

				// Default

				if(scaleMode == SCALE_MODE.SCALE_DEFAULT)
				{
					// Down
			
					if( blockDistance > scaleDownDistance )
					{
						// The 0.0001 fallback guards the division when both distances are equal.
						float amount = 1f-(blockDistance-scaleDownDistance)/(scaleInvisibleDistance-scaleDownDistance != 0f ? scaleInvisibleDistance-scaleDownDistance: 0.0001f);
				
						block.transform.localScale = Vector3.Lerp(Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f), amount);

						continue;
					}
					else
					{
						float amount = 1f-(blockDistance)/(scaleDownDistance != 0f ? scaleDownDistance : (0.0001f));

						block.transform.localScale = Vector3.Lerp(new Vector3(0.5f, 0.5f, 0.5f), Vector3.one, amount);
					}
				}

				// Border
				
				if(scaleMode == SCALE_MODE.SCALE_BORDER)
				{
					// Down
					
					if(blockDistance > scaleDownDistance )
					{
						float amount = 1f-(blockDistance-scaleDownDistance)/(scaleInvisibleDistance-scaleDownDistance != 0f ? scaleInvisibleDistance-scaleDownDistance: 0.0001f);
						
						block.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, amount);
						
					}
					else
					{
						block.transform.localScale = Vector3.one;					
					}
				}
		
			}
		}
	}

	/// <summary>
	/// Detects input, then runs at most one of three branches: easing toward the target, following
	/// a drag, or choosing a target right after release. With input disabled, all of it stops,
	/// easing included.
	/// </summary>
	private void Update () 
	{

		if(isInputEnabled == false)
		{
			return;
		}

		bool detectedInteraction = false;
		bool wentUp = false;
		Vector2 accScreenPos = Vector2.zero;

		if(Input.touchCount > 0)
		{
			// Only the first touch is read; its pixel position is kept for drag deltas, and its
			// world point is used for the hit test.
			Touch t = Input.GetTouch(0);
			accScreenPos = t.position;
			Vector3 touchPos = pCamera.ScreenToWorldPoint(t.position);
			Vector2 v = new Vector2(touchPos.x, touchPos.y);
			// While any instance holds the grip, the test ignores colliders off the SwipeControl
			// layer, so a drag sliding over other colliders keeps going; without the grip, this
			// collider must be the one found at the point with no filter.
			if(swipeControlHasGrip == true)
			{
				Collider2D c = Physics2D.OverlapPoint(v, layerMaskSwipeControl);
				if(c == GetComponent<Collider2D>())
				{
					if(t.phase == TouchPhase.Ended)
					{
						wentUp = true;
					}
					detectedInteraction = true;
				}
			}
			else
			{
				Collider2D c = Physics2D.OverlapPoint(v);
				if(c == GetComponent<Collider2D>())
				{
					if(t.phase == TouchPhase.Ended)
					{
						wentUp = true;
					}
					detectedInteraction = true;
				}
			}
		}
		// On desktop a held Fire1 is checked after touches and overrides accScreenPos; it never
		// sets wentUp, so touchUpNotification is posted only for touches.
		if(SystemInfo.deviceType == DeviceType.Desktop && Input.GetButton("Fire1"))
		{
			// Simulate for desktop
			accScreenPos = Input.mousePosition;
			Vector3 mousePos = pCamera.ScreenToWorldPoint(Input.mousePosition);
			Vector2 v = new Vector2(mousePos.x, mousePos.y);
			if(swipeControlHasGrip == true)
			{
				Collider2D c = Physics2D.OverlapPoint(v, layerMaskSwipeControl);
				if(c == GetComponent<Collider2D>())
				{	
					detectedInteraction = true;
				}
			}
			else
			{
				Collider2D c = Physics2D.OverlapPoint(v);
				if(c == GetComponent<Collider2D>())
				{
					detectedInteraction = true;
				}
			}
		}

		// The pixel position is mapped into the cursor's local space, and drag deltas below are
		// differences of two such mapped positions.
		accScreenPos = cursor.transform.InverseTransformPoint(accScreenPos);

		if(detectedInteraction == true)
		{
			swipeControlHasGrip = true;
			// First gripped frame: cancels auto-travel and seeds lastScreenTouchPosition so that
			// the first delta is zero.
			if(isRollOverStateOn == false)
			{

				isRollOverStateOn = true;
				cursorAutoControl = false;
				isIdle = false;

				lastScreenTouchPosition = accScreenPos;
				
				if(touchEventsEnabled == true)
				{
					if(string.IsNullOrEmpty(touchDownNotification) == false)
					{
						clNotificationCenter.PostNotification(this, touchDownNotification);
					}
				}

			}
			else
			{
				// Up is reported only after at least one earlier gripped frame; a touch that
				// begins and ends within the first frame posts only down.
				if(wentUp)
				{
					if(touchEventsEnabled == true)
					{
						if(string.IsNullOrEmpty(touchUpNotification) == false)
						{
							clNotificationCenter.PostNotification(this, touchUpNotification);
						}
					}
				}
			}	
		}
		else
		{
			if(isRollOverStateOn == true)
			{
				isRollOverStateOn = false;
			}
			// Clears the shared flag for all instances.
			swipeControlHasGrip = false;
		}
		
		
		if(cursorAutoControl == true)
		{
			if(isIdle == false)
			{
				Vector2 cursorPos = cursor.transform.localPosition;
				
				if(verticalControl == false)
				{
					// Moves by speed × deltaTime of the remaining gap each frame; at speed 7 and
					// 60 fps that is about 11.7% per frame, and the speed then grows by
					// autoControlAccelFactor per second.
					cursorPos.x = cursorPos.x + (cursorTargetPosition.x - cursorPos.x) * autoControlCurrentSpeed * Time.deltaTime;
					
					if(Mathf.Abs(cursorTargetPosition.x - cursorPos.x) < autoControlSnapDistance)
					{
						cursorPos.x = cursorTargetPosition.x;
						
						isIdle = true;
						// activeIndex changes only when travel settles, or periodically when
						// poolActiveIndex is set.
						activeIndex = GetNearestIndex();
					}
				}
				else
				{
					cursorPos.y = cursorPos.y + (cursorTargetPosition.y - cursorPos.y) * autoControlCurrentSpeed * Time.deltaTime;

					if(Mathf.Abs(cursorTargetPosition.y - cursorPos.y) < autoControlSnapDistance)
					{
						cursorPos.y = cursorTargetPosition.y;
						
						isIdle = true;
						activeIndex = GetNearestIndex();
					}
				}
				
				CapCursorPositionVector(ref cursorPos);
				
				autoControlCurrentSpeed += autoControlAccelFactor * Time.deltaTime;

				cursor.transform.localPosition = cursorPos;

			}
		}
		else
		{
			if(isRollOverStateOn == true)
			{
				Vector2 touchDelta = accScreenPos - lastScreenTouchPosition;
				
				if(verticalControl == true)
				{
					// Zeroing the off-axis component keeps both the movement and the momentum on
					// one axis.
					touchDelta.x = 0f;
				}
				else
				{
					touchDelta.y = 0f;
				}
				
				Vector2 cursorPos = cursor.transform.localPosition;
				
				cursorPos += touchDelta * screenToSwipeRatio;
				
				// Adds drag speed (delta divided by frame time, with 0.0001 s used for a zero
				// frame time) times momentumAcc, then decays, so momentum mostly reflects the last
				// few frames of the drag.
				momentum += (touchDelta.x + touchDelta.y) / (Time.deltaTime == 0f ? 0.0001f : Time.deltaTime) * momentumAcc;
				
				momentum *= momentumDecay;
				
				CapCursorPositionVector(ref cursorPos);

				cursor.transform.localPosition = cursorPos;

				lastScreenTouchPosition = accScreenPos;
			}
			else
			{
				// Reached on the first frame after a drag ends, and also after Awake or
				// SnapToBlockIndex, since both leave cursorAutoControl false; it sets a target
				// once and then hands over to easing.
				Vector2 cursorPos = cursor.transform.localPosition;
				
				if(verticalControl == false)
				{
					// A release past a bound returns to the first or last block instead of
					// applying momentum.
					if(cursorPos.x > cursorMax)
					{
						TravelToBlockIndex(0);
					}
					else if(cursorPos.x < cursorMin)
					{
						TravelToBlockIndex(blocks.Count - 1);
					}
					else
					{
						int idx = GetNearestIndex();

						float absMom = Mathf.Abs(momentum);
						// Example: a momentum of -12 with the default multiplier gives round(12 ×
						// 10 × 0.005) = round(0.6) = 1, so a leftward drag advances one block to a
						// higher index.
						int imom = Mathf.RoundToInt(absMom*10f*momentumIndexFlingMultiplier);
						if(momentum < 0f)
						{
							idx += imom;
						}
						else
						{
							idx -= imom;
						}

						// Clamping keeps the fling inside the list; with no blocks, idx ends at -1
						// and TravelToBlockIndex ignores it.
						if(idx < 0)
						{
							idx = 0;
						}
						if(idx >= blocks.Count)
						{
							idx = blocks.Count -1;
						}

						TravelToBlockIndex(idx);
					}	
				}
				else
				{
					if(cursorPos.y < cursorMax)
					{
						TravelToBlockIndex(0);
					}
					else if(cursorPos.y > cursorMin)
					{
						TravelToBlockIndex(blocks.Count - 1);
					}
					else
					{
						int idx = GetNearestIndex();
						
						float absMom = Mathf.Abs(momentum);
						int imom = Mathf.RoundToInt(absMom*10f*momentumIndexFlingMultiplier);
						
						// Vertically, positive momentum (an upward drag) moves toward higher
						// indices, the opposite sign from the horizontal case.
						if(momentum > 0f)
						{
							idx += imom;
						}
						else
						{
							idx -= imom;
						}
						
						if(idx < 0)
						{
							idx = 0;
						}
						if(idx >= blocks.Count)
						{
							idx = blocks.Count -1;
						}
						
						TravelToBlockIndex(idx);
					}
				}

				cursorAutoControl = true;
			}
		}

		if(poolActiveIndex == true && isIdle == false)
		{
			poolActiveIndexIntervalAcc += Time.deltaTime;

			if(poolActiveIndexIntervalAcc > 0.05f)
			{
				poolActiveIndexIntervalAcc = 0f;

				activeIndex = GetNearestIndex();
			}
		}

		// Scales are frozen once the cursor is idle and keep what the last moving frame set.
		if(isIdle == false)
		{
			UpdateBlockScales();
		}
	}

	/// <summary>
	/// Lets the cursor overshoot its range by overSwipeTolerance, then clamps it and zeroes
	/// momentum so a drag held against a bound adds no fling. The vertical checks are reversed
	/// because cursorMax is the lower y bound there.
	/// </summary>
	private void CapCursorPositionVector(ref Vector2 cursorPos)
	{
		if(verticalControl == false)
		{
			if(cursorPos.x > cursorMax + overSwipeTolerance)
			{
				cursorPos.x = cursorMax + overSwipeTolerance;
				momentum = 0f;
			}
			
			if(cursorPos.x < cursorMin - overSwipeTolerance)
			{
				cursorPos.x = cursorMin - overSwipeTolerance;
				momentum = 0f;
			}
		}
		else
		{
			if(cursorPos.y < cursorMax - overSwipeTolerance)
			{
				cursorPos.y = cursorMax - overSwipeTolerance;
				momentum = 0f;
			}
			
			if(cursorPos.y > cursorMin + overSwipeTolerance)
			{
				cursorPos.y = cursorMin + overSwipeTolerance;
				momentum = 0f;
			}
		}
	}

	/// <summary>
	/// Compares world positions of this object and each block along the axis and returns the
	/// closest; ties keep the lower index, and an empty list gives -1.
	/// </summary>
	private int GetNearestIndex()
	{
		if(blocks.Count <= 0)
		{
			return -1;
		}
		
		float minDistance = 1e+09f;
		int index = -1;
		
		for(int i = 0; i < blocks.Count; i ++)
		{
			
			if(verticalControl == false)
			{
				float dist = Mathf.Abs(transform.position.x - blocks[i].transform.position.x);
				if(dist < minDistance)
				{
					minDistance = dist;
					index = i;
				}
			}
			else
			{
				float dist = Mathf.Abs(transform.position.y - blocks[i].transform.position.y);
				if(dist < minDistance)
				{
					minDistance = dist;
					index = i;
				}
			}
		}
		
		return index;
	}

	/// <summary>
	/// In the Scene view, draws the scale pivot, the square extents of scaleDownDistance and
	/// scaleInvisibleDistance, and the block size and block pitch at this object, plus the cursor
	/// and spheres at cursorMax and cursorMin used as raw world coordinates on the active axis.
	/// </summary>
	private void OnDrawGizmosSelected()
	{
		if(showSceneViewGizmos == false)
		{
			return;
		}
		
		Vector2 position = transform.position;
		
		Vector3 l = new Vector3(0.2f, 0.2f, 0.2f);
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireCube(position + scalePivotOffset, l);
		Gizmos.DrawWireCube(position + scalePivotOffset, new Vector3(scaleDownDistance * 2f, scaleDownDistance * 2f, 0f));
		Gizmos.DrawWireCube(position + scalePivotOffset, new Vector3(scaleInvisibleDistance * 2f, scaleInvisibleDistance * 2f, 0f));
		
		Gizmos.color = Color.magenta;
		
		Gizmos.DrawWireCube(position, blockSize);

		Gizmos.color = Color.white;

		Gizmos.DrawWireCube(position, new Vector2(blockSize.x + blockSpacing.x, blockSize.y + blockSpacing.y));

		if(cursor != null)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawWireCube(cursor.transform.position, l);
			
			Gizmos.DrawWireSphere(new Vector3(verticalControl == false ? cursorMax : 0f, verticalControl == false ? 0f : cursorMax, cursor.transform.position.z), 0.5f);
			Gizmos.DrawWireSphere(new Vector3(verticalControl == false ? cursorMin : 0f, verticalControl == false ? 0f : cursorMin, cursor.transform.position.z), 0.5f);
		}
	}

	/// <summary>
	/// Sets a target that puts block idx at the cursor's parent origin (cursor local position =
	/// minus the block's offset), clamps it to the cursor range only when a hint index is set, and
	/// starts easing at autoControlMaxSpeed; out-of-range indexes are ignored.
	/// </summary>
	public void TravelToBlockIndex(int idx)
	{
		if(idx < 0 || idx >= blocks.Count)
		{
			return;
		}
		
		cursorTargetPosition = -blocks[idx].originalPosition;
		
		if(hintMaxIndex != 0 || hintMinIndex != 0)
		{
			if(verticalControl == false)
			{
				if(cursorTargetPosition.x > cursorMax)
				{
					cursorTargetPosition.x = cursorMax;
					momentum = 0f;
				}
				
				if(cursorTargetPosition.x < cursorMin)
				{
					cursorTargetPosition.x = cursorMin;
					momentum = 0f;
				}
			}
			else
			{
				if(cursorTargetPosition.y < cursorMax)
				{
					cursorTargetPosition.y = cursorMax;
					momentum = 0f;
				}
				
				if(cursorTargetPosition.y > cursorMin)
				{
					cursorTargetPosition.y = cursorMin;
					momentum = 0f;
				}
			}
		}

		cursorAutoControl = true;
		isIdle = false;
		
		autoControlCurrentSpeed = autoControlMaxSpeed;
	}

	/// <summary>
	/// Jumps the cursor to block idx at once, with no hint clamp and zero momentum. Because
	/// cursorAutoControl becomes false, the next Update without a drag runs the release branch,
	/// which targets the nearest block (normally this one) and settles it and activeIndex through
	/// normal travel.
	/// </summary>
	public void SnapToBlockIndex(int idx)
	{
		if(idx < 0 || idx >= blocks.Count)
		{
			return;
		}
		
		cursorTargetPosition = -blocks[idx].originalPosition;
		cursor.transform.localPosition = cursorTargetPosition;
		cursorAutoControl = false;
		momentum = 0f;
	}

	/// <summary>
	/// Creates an empty block object under the cursor, appends it with the next index, and lays out
	/// every block again; relies on the cursor that Awake creates.
	/// </summary>
	public clSwipeControlBlock AppendBlock()
	{
		int count = blocks.Count;
		
		GameObject go = new GameObject("SwipeBlock" + count);
		clSwipeControlBlock block = go.AddComponent<clSwipeControlBlock>();
		
		if(block == null)
		{
			Debug.Log("ERROR: Unable to attach swipe control block script do block: " + go.name);
			return null;
		}
		
		block.blockSize = blockSize;
		block.index = blocks.Count;
		
		go.transform.parent = cursor.transform;
		
		blocks.Add(block);
		
		UpdateBlockOffsets();
		
		return block;
	}

	/// <summary>
	/// Like AppendBlock, but adopts an existing object that must already carry clSwipeControlBlock;
	/// a null object or one without the component is logged and rejected with null.
	/// </summary>
	public clSwipeControlBlock AppendCustomBlock(GameObject vGo)
	{
		int count = blocks.Count;
		if(vGo == null)
		{
			Debug.Log("ERROR: Cannot add a null object to the swipe control!");
			return null;
		}
		
		clSwipeControlBlock block = vGo.GetComponent<clSwipeControlBlock>();
		
		if(block == null)
		{
			Debug.Log("ERROR: Unable to get swipe control block script from object: " + vGo.name);
			return null;
		}
		
		block.blockSize = blockSize;
		block.index = blocks.Count;
		
		vGo.transform.parent = cursor.transform;
		
		blocks.Add(block);
		
		UpdateBlockOffsets();
		
		return block;
	}

	/// <summary>
	/// Returns the block chosen when travel last settled, or the pooled nearest block while moving
	/// with poolActiveIndex on.
	/// </summary>
	public int GetActiveIndex()
	{
		return activeIndex;
	}

}
