/*
 * Animates an object's localScale between scaledOutScale and scaledInScale, driven each frame by a
 * clInterpolator. ScaleIn and ScaleOut reset and start the interpolator and set the state. Update
 * then lerps the scale from the interpolator's current value. When process() returns DIR_CHANGED,
 * Update ends the leg according to the style: stop, chain the opposite leg forever, chain it once,
 * or run a two-leg overshoot. loopCount is the shared counter that tells a chained leg from a
 * first one, so chained calls pass true to keep it. SetScaledIn and SetScaledOut jump straight to
 * an end pose and go idle.
 */
using UnityEngine;
//Animating a menu Item in and out of the screen.

public class clMenuScaler : MonoBehaviour
{
	/// <summary>
	/// Only SCALE_IN and SCALE_OUT are handled in Update; IDLE and the OVERSHOT values leave the
	/// scale untouched.
	/// </summary>
	public enum STATE{
		STATE_SCALE_IN,
		STATE_IDLE,
		STATE_SCALE_OUT,
		
		STATE_OVERSHOT_IN,
		STATE_OVERSHOT_OUT,
	};
	
	/// <summary>
	/// Read when a leg finishes. For OVERSHOT it is also read while lerping and when ScaleOut picks
	/// its duration.
	/// </summary>
	public enum STYLE{
		STYLE_DEFAULT,
		STYLE_LOOP,
		/// <summary>
		/// ScaleIn gives in then out, and ScaleOut gives out then in. The first finish raises
		/// loopCount to 1 and chains; the second raises it to 2 and goes idle.
		/// </summary>
		STYLE_LOOP_ONCE,//Request once in, or once in and then once out.
		STYLE_OVERSHOT,

	};

	//Editor Requests
	public STATE initialState = STATE.STATE_IDLE;
	public STATE currentState;

	public STYLE style;
	public Vector3 scaledOutScale = Vector3.zero;
	public Vector3 scaledInScale = Vector3.one;

	public  GameObject scaleSprite;// OPTIONAL, auto set ifnullItself.
	
	//Basic Tween
	public float interpolationTime = 1.0f;
	/// <summary>
	/// Added to every axis of scaledInScale for the overshoot peak. With proportionalOvershotTime
	/// it also multiplies the ScaleOut leg's time and delay, e.g. 1s and 0.2 give a 0.2s leg.
	/// </summary>
	public float overshot;
	public bool proportionalOvershotTime;
	public float interpolationLoopDelay;
	clInterpolator interpolator;
	/// <summary>
	/// 0 on a first leg and set to 1 or 2 by chained legs; ScaleIn and ScaleOut clear it unless
	/// called with true.
	/// </summary>
	int loopCount;
	
	/// <summary>
	/// Editor toggles consumed by Update: each fires ScaleOut or ScaleIn once and clears itself.
	/// </summary>
	public bool DEBUG_SCALE_OUT_REQUEST;
	public bool DEBUG_SCALE_IN_REQUEST;
	
	void Awake()
	{
		currentState = initialState;
		// Falls back to this object, so scaleSprite is set for every later step.
		if (scaleSprite == null)
		{
			scaleSprite = gameObject;
		}
		
		interpolator = new clInterpolator(interpolationTime, 0, interpolationLoopDelay, false);
		loopCount = 0;
		
		// Places the object at the start pose of the initial animation: out scale before scaling
		// in, in scale before scaling out.
		switch(initialState)
		{
		case STATE.STATE_SCALE_IN:
			scaleSprite.transform.localScale = scaledOutScale;
			break;
		case STATE.STATE_SCALE_OUT:
			scaleSprite.transform.localScale = scaledInScale;
			break;
		default://IDLE or any overshot should stay as is.
			break;
		}
	}
	
	public void ScaleIn(bool bypassLoopCountReset = false)
	{
		if (bypassLoopCountReset == false)
		{
			loopCount = 0;
		}
		
		// Parameters are rewritten on each call because ScaleOut may have left the interpolator on
		// the shortened overshoot timing.
		interpolator.updateParameters(interpolationTime, 0, interpolationLoopDelay);
		interpolator.reset();
		interpolator.start();
		currentState = STATE.STATE_SCALE_IN;
	}
	
	public void ScaleOut(bool bypassLoopCountReset = false)
	{
		if (bypassLoopCountReset == false)
		{
			loopCount = 0;
		}

		// Only ScaleOut legs are shortened. In OVERSHOT style that is the swell starting a
		// ScaleOut, or the settle back to in that ends a ScaleIn.
		if (style == STYLE.STYLE_OVERSHOT && proportionalOvershotTime)
		{
			interpolator.updateParameters(interpolationTime * overshot, 0f, interpolationLoopDelay * overshot);
		}
		else
		{
			interpolator.updateParameters(interpolationTime, 0, interpolationLoopDelay);
		}
		interpolator.reset();
		interpolator.start();
		currentState = STATE.STATE_SCALE_OUT;
	}

	/// <summary>
	/// Sets the pose without touching the interpolator; the state change to IDLE stops any running
	/// leg or loop.
	/// </summary>
	public void SetScaledIn()
	{
		scaleSprite.transform.localScale = scaledInScale;
		currentState = STATE.STATE_IDLE;
	}
	
	public void SetScaledOut()
	{
		scaleSprite.transform.localScale = scaledOutScale;
		currentState = STATE.STATE_IDLE;
	}
	
	void Update()
	{
		if (DEBUG_SCALE_IN_REQUEST)
		{
			DEBUG_SCALE_IN_REQUEST = false;
			ScaleIn();
		}
		
		if (DEBUG_SCALE_OUT_REQUEST)
		{
			DEBUG_SCALE_OUT_REQUEST = false;
			ScaleOut();
		}
		
		switch ( currentState )
		{
		case STATE.STATE_SCALE_IN :
			int statusIn = interpolator.process();
			
			if (style != STYLE.STYLE_OVERSHOT)
			{
				scaleSprite.transform.localScale = new Vector3(Mathf.Lerp(scaledOutScale.x, scaledInScale.x, interpolator.currentIntepolationValue), 
			                                               	Mathf.Lerp(scaledOutScale.y, scaledInScale.y, interpolator.currentIntepolationValue),
			                                               	Mathf.Lerp(scaledOutScale.z, scaledInScale.z, interpolator.currentIntepolationValue));
			}
			else
			{
				// The first leg of an overshoot ScaleIn runs from out to past the target by
				// overshot. The chained leg (loopCount 1, reached from ScaleOut) shrinks from that
				// peak down to the out scale.
				if (loopCount == 0)
				{
					scaleSprite.transform.localScale = new Vector3(Mathf.Lerp(scaledOutScale.x, scaledInScale.x + overshot, interpolator.currentIntepolationValue), 
					                                               Mathf.Lerp(scaledOutScale.y, scaledInScale.y + overshot, interpolator.currentIntepolationValue),
					                                               Mathf.Lerp(scaledOutScale.z, scaledInScale.z + overshot, interpolator.currentIntepolationValue));
				}
				else
				{
					scaleSprite.transform.localScale = new Vector3(Mathf.Lerp(scaledInScale.x + overshot, scaledOutScale.x, interpolator.currentIntepolationValue), 
					                                               	Mathf.Lerp(scaledInScale.y + overshot, scaledOutScale.y, interpolator.currentIntepolationValue),
					                                               	Mathf.Lerp(scaledInScale.z + overshot, scaledOutScale.z, interpolator.currentIntepolationValue));
				}
			
			}
			
			// Decides what follows a finished in-leg; the out-leg switch below mirrors it with
			// directions swapped.
			if (statusIn == clInterpolator.DIR_CHANGED)
			{
				switch(style)
				{
				case STYLE.STYLE_DEFAULT:
					currentState = STATE.STATE_IDLE;
					break;
				
				case STYLE.STYLE_LOOP:
					// ScaleOut without true resets loopCount, so LOOP never counts and never stops
					// on its own.
					ScaleOut();
					break;
				
				case STYLE.STYLE_LOOP_ONCE:
					loopCount ++;
					if (loopCount > 1)
					{
						currentState = STATE.STATE_IDLE;
					}
					else
					{
						ScaleOut(true);
					}
					break;
				case STYLE.STYLE_OVERSHOT:
					if (loopCount == 0)
					{
						loopCount = 1;
						ScaleOut(true);
					}
					else
					{
						currentState = STATE.STATE_IDLE;
					}
				break;
				
				}
			}
			break;
		
		case STATE.STATE_SCALE_OUT :
			
			int statusOut = interpolator.process();
			
			if (style != STYLE.STYLE_OVERSHOT)
			{
				scaleSprite.transform.localScale = new Vector3(Mathf.Lerp(scaledInScale.x, scaledOutScale.x, interpolator.currentIntepolationValue), 
				                                               	Mathf.Lerp(scaledInScale.y, scaledOutScale.y, interpolator.currentIntepolationValue),
				                                               	Mathf.Lerp(scaledInScale.z, scaledOutScale.z, interpolator.currentIntepolationValue));
			}
			else
			{
				// loopCount 0 is the swell from in to in+overshot that starts a ScaleOut.
				// loopCount 1 is the settle back to scaledInScale that ends an overshoot ScaleIn.
				if (loopCount == 0)
				{
					scaleSprite.transform.localScale = new Vector3(Mathf.Lerp(scaledInScale.x, scaledInScale.x + overshot, interpolator.currentIntepolationValue), 
					                                               Mathf.Lerp(scaledInScale.y, scaledInScale.y + overshot, interpolator.currentIntepolationValue),
					                                               Mathf.Lerp(scaledInScale.z, scaledInScale.z + overshot, interpolator.currentIntepolationValue));
				}
				else
				{
					scaleSprite.transform.localScale = new Vector3(Mathf.Lerp(scaledInScale.x + overshot, scaledInScale.x, interpolator.currentIntepolationValue), 
					                                               	Mathf.Lerp(scaledInScale.y + overshot, scaledInScale.y, interpolator.currentIntepolationValue),
					                                               	Mathf.Lerp(scaledInScale.z + overshot, scaledInScale.z, interpolator.currentIntepolationValue));
				}
			}
			
			if (statusOut == clInterpolator.DIR_CHANGED)
			{
				switch(style)
				{
				case STYLE.STYLE_DEFAULT:
					currentState = STATE.STATE_IDLE;
					break;
					
				case STYLE.STYLE_LOOP:
					ScaleIn();
					break;
					
				case STYLE.STYLE_LOOP_ONCE:
					loopCount ++;
					if (loopCount > 1)
					{
						currentState = STATE.STATE_IDLE;
					}
					else
					{
						ScaleIn(true);
					}
					break;
				case STYLE.STYLE_OVERSHOT:
					if (loopCount == 0)
					{
						loopCount = 1;
						ScaleIn(true);
					}
					else
					{
						currentState = STATE.STATE_IDLE;
					}
					break;
				}
			}
			break;
		}
	}

	
	/// <summary>
	/// LOOP style reports busy even after SetScaledIn or SetScaledOut set IDLE.
	/// </summary>
	public bool IsIdle()
	{
		if (style == STYLE.STYLE_LOOP)
		{
			return false;
		}
		
		return (currentState == STATE.STATE_IDLE);
	}
}
