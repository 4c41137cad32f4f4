/*
 * A frame-driven ping-pong interpolator plus static easing helpers. Each process() call, normally
 * made once per frame, updates currentIntepolationValue. The value waits waveStartDelay seconds at
 * 0, rises to 1 over interpolationTime seconds, holds for waveDelay, falls back to 0, holds again,
 * and repeats. The state constants double as process() return codes that mark the top and bottom
 * of each sweep; pause() freezes the cycle, and reset() or updateParameters() restarts it.
 */
using UnityEngine;

public class clInterpolator
{
	// Constructor
	public clInterpolator(float interpolationTime_, float waveDelay_, float waveStartDelay_, bool useEngineScrollFactor = false)
	{
		usingEngineScrollFactor = useEngineScrollFactor;
		interpolationTime = interpolationTime_;
		internalInterpolationCurrentValue = 0;
		waveDirection = 1;
		waveDelay = waveDelay_;
		waveStartDelay = waveStartDelay_;
		waveState = INTERPOLATING;
		waveElapsedTime = 0.0f;
		currentState = STATE_RUNNING;
	}

	// 0 - no event, 1 - direction changed, 2 - completed
	public int process()
	{
		// Returns DIR_CHANGED on the call that reaches 1, COMPLETED on the call that reaches 0,
		// and INTERPOLATING otherwise, including every call made while paused.
		int ret = INTERPOLATING;
		
		if(currentState == STATE_PAUSED)
			return ret;
			
		float delta;
		if(!usingEngineScrollFactor)
			delta = Time.deltaTime;
		else
			delta = Time.deltaTime * clEngine.scrollFactor;
		
		// With the game time-scaled to zero, a fixed 0.016 s step keeps the interpolation moving.
		if(Time.timeScale == 0)
			delta = 0.016f;

		ret = INTERPOLATING;
		if(waveState == INTERPOLATING)
		{
			currentIntepolationValue = 0;
			waveElapsedTime += delta;
			if(waveElapsedTime >= waveStartDelay)
			{
				waveElapsedTime = 0;
				waveState = DIR_CHANGED;
			}
		}
		// Separate ifs let one call fall through states: the frame the start delay ends already
		// moves the value, and the frame an end is reached already starts the hold timer.
		if(waveState == DIR_CHANGED)
		{
			// The step is delta divided by interpolationTime, signed by direction; e.g.
			// interpolationTime 0.5 and delta 0.016 add 0.032 per frame, reaching 1 on the 32nd
			// moving frame (1.024, clamped).
			float delta_ = delta/interpolationTime*waveDirection;		
			internalInterpolationCurrentValue += delta_;
						
            if(internalInterpolationCurrentValue >= 1 && waveDirection == 1)
			{
				waveState = COMPLETED;
				internalInterpolationCurrentValue = 1;
				currentIntepolationValue = internalInterpolationCurrentValue;
				ret = DIR_CHANGED;
			}
			else
			if(internalInterpolationCurrentValue <= 0 && waveDirection == -1)
			{
				waveState = COMPLETED;
				internalInterpolationCurrentValue = 0;
				currentIntepolationValue = internalInterpolationCurrentValue;
				ret = COMPLETED;	
			}
			
			currentIntepolationValue = internalInterpolationCurrentValue;
		}
		if(waveState == COMPLETED)
		{
			if(waveDirection > 0)
				currentIntepolationValue = 1;
			else
				currentIntepolationValue = 0;
				
			waveElapsedTime += delta;
			if(waveElapsedTime >= waveDelay)
			{
				waveElapsedTime = 0;
				waveState = DIR_CHANGED;
				// Reversing the direction here makes the sweeps alternate between rising and
				// falling indefinitely.
				waveDirection = -waveDirection;	
			}
		}		
		return ret;
	}
	
	public void setWaveDirection(int newDir)
	{
		waveDirection = newDir;	
	}
		
	/// <summary>
	/// Leaves currentState alone, so a paused interpolator stays paused after a reset.
	/// </summary>
	public void reset()
	{
		internalInterpolationCurrentValue 		= 0.0f;
		currentIntepolationValue 				= 0.0f;
		waveDirection 							= 1;
		waveState								= INTERPOLATING;
		waveElapsedTime							= 0;		
	}
	
	public void pause()
	{
		currentState 							= STATE_PAUSED;
	}
	
	public void start()
	{
		currentState 							= STATE_RUNNING;
	}	
	
	public void updateParameters(float interpolationTime_, float waveDelay_, float waveStartDelay_)
	{
		interpolationTime 	= interpolationTime_;
		waveDelay 			= waveDelay_;
		waveStartDelay 		= waveStartDelay_;
		
		reset();
	}
	
	public void setElapsedTime(float elapsed)
	{
		waveElapsedTime = elapsed;
	}
	
	public float getElapsedTime()
	{
		return waveElapsedTime;
	}
	
	/// <summary>
	/// Only the internal value changes; currentIntepolationValue catches up on the next moving step
	/// of process().
	/// </summary>
	public void setInterpolationValue(float v)
	{
		internalInterpolationCurrentValue = v;
	}
	
	// member variables
	public float interpolationTime;
	
	private float internalInterpolationCurrentValue;
	
	private float waveDelay;
	private float waveStartDelay;
	private int waveState;
	private float waveElapsedTime;
	
	public const int INTERPOLATING					= 0;
	public const int DIR_CHANGED					= 1;
	public const int COMPLETED						= 2;

	public const int STATE_RUNNING					= 1; // currently interpolating
	public const int STATE_PAUSED					= 0; // interpolation temporarily paused	

	public int currentState;
	
	public float currentIntepolationValue;	//interpolation value
	public float waveDirection;
	public bool usingEngineScrollFactor;	
	
	//STATIC FUNCTIONS
	// static interpolation functions
	public static float LinearToSquareInterpolation(float linearValue)
	{
		// Hump curve: 0 and 1 map to 0, and 0.5 maps to 1.
		float t = (2 * linearValue - 1);	//(0,1) -> (-1,1)
		return (-(t*t)+1);
	}
	
	public static float LinearToSquareInvertedInterpolation(float linearValue)
	{
		// Valley curve: 0 and 1 map to 1, and 0.5 maps to 0.
		float t = (2 * linearValue - 1);	//(0,1) -> (-1,1)
		return (t*t);
	}
	
	public static float LinearToCosDoubleCycleInterpolation(float linearValue)
	{
		// Full cosine cycle: about 0 at both ends and 1 in the middle; 3.14 approximates pi.
		float input = linearValue*3.14f*2; 
		float ret = -Mathf.Cos(input) / 2 + 0.5f;
		return ret;
	}
	
	public static float LinearToCosInterpolation(float linearValue)
	{
		// Ease in and out, from 0 at 0 to about 1 at 1.
		float input = linearValue*3.14f; 
		float ret = (-Mathf.Cos(input) / 2) + 0.5f;
		return ret;
	}

	public static float LinearToCosInvertedInterpolation(float linearValue)
	{
		float input = linearValue*3.14f; 
		float ret = Mathf.Cos(input) / 2 + 0.5f;
		return ret;
	}

	public static Vector3 LerpEx(Vector3 a, Vector3 b, float t) 
	{
		// Unclamped, so a t outside 0..1 extrapolates beyond a or b.
		float newX = (1.0f - t) * a.x + t * b.x;
		float newY = (1.0f - t) * a.y + t * b.y;
		float newZ = (1.0f - t) * a.z + t * b.z;
		Vector3 ret = new Vector3(newX, newY, newZ);
		return ret;
	}
	
	public static Vector3 Lerp2DEx(Vector3 a, Vector3 b, float t) 
	{
		float newX = (1.0f - t) * a.x + t * b.x;
		float newY = (1.0f - t) * a.y + t * b.y;
		Vector3 ret = new Vector3(newX, newY, 0);
		return ret;
	}

	public static float LerpParabola(float a, float b, float t)
	{
		// Moves from a to b over the first half and back to a over the second; e.g. t = 0.75 gives
		// the midpoint.
		if(t <= 0.5f)
			return Mathf.Lerp(a, b, t*2);
		else // t > 0.5f
			return Mathf.Lerp(a, b, 2 - (t*2));
	}
		
	public static float GetInterpolationParameterForValue(float min, float max, float value)
	{
		// Inverse of a lerp: min 10, max 20 and value 15 give 0.5; equal min and max divide by
		// zero.
		float range = max - min;
		return (value - min) / range;
	}
}
