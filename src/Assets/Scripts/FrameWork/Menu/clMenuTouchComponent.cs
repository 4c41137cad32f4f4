/*
 * Turns the first touch, and on desktop the Fire1 button, into press and release events for this
 * object's 2D collider. Each Update hit-tests the pointer with Physics2D.OverlapPoint. On the
 * first frame of a hit it enlarges the object, posts touchDownNotification and plays a sound. It
 * posts touchUpNotification when a touch ends over the object or, for the mouse, on the first
 * frame without a hit if the pointer is still over it. isRollOverStateOn carries the press between
 * frames so the touch-down work runs once per press. Input is skipped while the instance or static
 * switch is off or the swipe control holds a lock.
 */
using UnityEngine;
using System.Collections;

//Script for objects which need to handle touch and js events.
//requires a kinematic rigidbody and sphere/box collider component.

[RequireComponent(typeof(BoxCollider2D))]
public class clMenuTouchComponent : MonoBehaviour 
{
	
	public enum RollOverType
	{
		SCALE,
		TEXTURE,
	};
	
	public bool useGameCamera;
	public bool isInputEnabled = true;
	public bool rolloverEnabled = true;
	/// <summary>
	/// Static, so turning it off silences every instance at once without touching their colliders.
	/// </summary>
	public static bool globalInputEnabled = true;
	private Camera pCamera;
	private Vector3 pOriginalScale;
	private Vector3 pRolloverScale;
	
	private bool previousInputEnableState;
	public RollOverType rollOverType;
	private bool isRollOverStateOn;
	public bool touchEventsEnabled;
	public bool soundOnTouchDown = true;
	public string touchDownNotification;
	public string touchUpNotification;
	/// <summary>
	/// When non-empty, it and touchNotificationHash2 are posted in a Hashtable under HASHTABLE_STR
	/// and HASHTABLE_STR2. When empty, the notification goes out with no table, even if
	/// touchNotificationHash2 is set.
	/// </summary>
	public string touchNotificationHash;
	public string touchNotificationHash2;
	public int touchDownSoundID;//SOUND_PRESS
	public static string HASHTABLE_STR = "dataStr";
	public static string HASHTABLE_STR2 = "dataStr2";
	private bool requestWasByMouseClick;
	public bool debugTouchUp;
	Vector2 lastTouchPosition;
	
	void Awake()
	{
		if (useGameCamera == false)
		{
			// The menu camera is the default; useGameCamera is read only here, so it must be set
			// before Awake.
			pCamera = clMenuManager.GetInstance().pMenuCameraObject;
		}
		else
		{
			pCamera = Camera.main;
		}
		
		if (pCamera == null)
		{
			Debug.Log("ERROR: No Menu Camera Found!");
		}
		
		isRollOverStateOn = false;
		pOriginalScale = transform.localScale;
		// Rollover size is fixed at Awake, e.g. (2,2,1) becomes (2.2,2.2,1.1). Release restores
		// the Awake scale, overriding any scale change made meanwhile.
		pRolloverScale = pOriginalScale*1.1f;
		requestWasByMouseClick = false;
		
		lastTouchPosition = new Vector2(-5000, 5000);
		
		previousInputEnableState = isInputEnabled;

		// The collider follows the flag so a disabled button is not returned by OverlapPoint.
		GetComponent<Collider2D>().enabled = isInputEnabled;
	}
	
	void Update()
	{
		if (isInputEnabled == false || globalInputEnabled == false)
		{
			return;
		}

		if (clSwipeControl.SwipeControlHasInputLock() == true)
		{
			return;
		}

		bool detectedButtonPress = false;
		bool detectedButtonRelease = false;
		
		if (Input.touchCount > 0)
		{
			Touch t = Input.GetTouch(0);
			if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Ended)
			{
			
				Vector3 p = pCamera.ScreenToWorldPoint(t.position);
				Vector2 p2 = new Vector2(p.x, p.y);
			
				var col =  GetComponent<Collider2D>();
				// A hit counts only when OverlapPoint returns this collider; if it returns another
				// overlapping collider, this one ignores the touch.
				if(col== Physics2D.OverlapPoint(p2))
				{
					//Mouse Released Check.
					if (t.phase == TouchPhase.Ended)
					{
						detectedButtonRelease = true;
					}
					
					detectedButtonPress = true;
					lastTouchPosition = p2;
				}
			}
		}
		
		// Mouse handling runs even when a touch already hit, and only it sets
		// requestWasByMouseClick.
		if (SystemInfo.deviceType == DeviceType.Desktop)
		{
			if (Input.GetButton("Fire1"))
			{
				Vector3 p = pCamera.ScreenToWorldPoint(Input.mousePosition);
				Vector2 p2 = new Vector2(p.x, p.y);
				
				var col =  GetComponent<Collider2D>();
					if(col== Physics2D.OverlapPoint(p2))
				{
					detectedButtonPress = true;
					requestWasByMouseClick = true;
					lastTouchPosition = p2;
				}
			}
			
			
			if (debugTouchUp == true)
			{
				debugTouchUp = false;
				Hashtable table = new Hashtable();
				table.Add(HASHTABLE_STR, touchNotificationHash);
				table.Add(HASHTABLE_STR2, touchNotificationHash2);
				
				clNotificationCenter.PostNotification(this, touchUpNotification, table);
			}
		}
		
		// A press while rollover is off is a new press. While rollover is already on it is a held
		// press, where only a touch in the Ended phase posts touch up.
		if (detectedButtonPress == true)
		{
			if (isRollOverStateOn == false)
			{
				isRollOverStateOn = true;
			
				if (rolloverEnabled == true)
				{
					switch (rollOverType)
					{
					case RollOverType.SCALE:
						transform.localScale = pRolloverScale;
					break;
					
					case RollOverType.TEXTURE:
					break;
					}
				}
				
				if (touchEventsEnabled == true)
				{
					//Trigger Touch Down Notification. pDescription
					if (touchDownNotification != null && touchDownNotification != "")
					{
						if (string.IsNullOrEmpty(touchNotificationHash) == false)
						{
							Hashtable table = new Hashtable();
							table.Add(HASHTABLE_STR, touchNotificationHash);
							table.Add(HASHTABLE_STR2, touchNotificationHash2);
							clNotificationCenter.PostNotification(this, touchDownNotification, table);
						}
						else
						{
							clNotificationCenter.PostNotification(this, touchDownNotification);
						}
					}
					
					if (soundOnTouchDown == true)
					{
						clGameRefs.pSoundManager.mPlaySound(touchDownSoundID, false);
					}
				}
			}
			else
			{
				if (detectedButtonRelease == true && touchEventsEnabled == true && 
				    touchUpNotification != null && touchUpNotification != "")
				{
					if (string.IsNullOrEmpty(touchNotificationHash) == false)
					{
						Hashtable table = new Hashtable();
						table.Add(HASHTABLE_STR, touchNotificationHash);
						table.Add(HASHTABLE_STR2, touchNotificationHash2);
						clNotificationCenter.PostNotification(this, touchUpNotification, table);
					}
					else
					{
						clNotificationCenter.PostNotification(this, touchUpNotification);
					}
				}
			}
		}
		else
		{
			if (isRollOverStateOn == true)
			{
				isRollOverStateOn = false;
				
				if (rolloverEnabled == true)
				{
					switch (rollOverType)
					{
					case RollOverType.SCALE:
						transform.localScale = pOriginalScale;
					break;
					
					case RollOverType.TEXTURE:
					break;
					}
				}

				//Added to ensure that release notififcation is posted only if input down and up were registered on this object.
				if (requestWasByMouseClick == true)
				{
					requestWasByMouseClick = false;
					
					if (touchEventsEnabled == true && 
					    (GetComponent<Collider2D>()== Physics2D.OverlapPoint(pCamera.ScreenToWorldPoint(Input.mousePosition))))// <- check if the current up event was registred on this object.
					{
						if (string.IsNullOrEmpty(touchUpNotification) == false)
						{
							if (string.IsNullOrEmpty(touchNotificationHash) == false)
							{
								Hashtable table = new Hashtable();
								table.Add(HASHTABLE_STR, touchNotificationHash);
								table.Add(HASHTABLE_STR2, touchNotificationHash2);
								clNotificationCenter.PostNotification(this, touchUpNotification, table);
							}
							else
							{
								clNotificationCenter.PostNotification(this, touchUpNotification);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Keeps one level of history: two calls in a row overwrite it. For example, true followed by
	/// false twice restores false.
	/// </summary>
	public void SetInputEnabled(bool state)
	{
		previousInputEnableState = isInputEnabled;
		isInputEnabled = state;
		GetComponent<Collider2D>().enabled = isInputEnabled;
	}
	
	public void RestorePreviousInputState()
	{
		isInputEnabled = previousInputEnableState;
		GetComponent<Collider2D>().enabled = isInputEnabled;
	}
}
