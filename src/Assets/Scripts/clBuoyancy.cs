using UnityEngine;

/// <summary>
/// Swings Z tilt and/or vertical dip back and forth around the pose captured at Start, eased
/// through clInterpolator.
/// </summary>
public class clBuoyancy : MonoBehaviour
{
	///////////////////////////////////////////////////////////
	// Settings
	///////////////////////////////////////////////////////////
	
	public bool axisTiltZ						= false;
	public float axisTiltRangeZ 				= 2.0f;
	public float axisTiltRandZ					= 0.2f;
	
	public bool dip								= false;
	public float dipRange						= 0.3f;
	public float dipRangeRand					= 0.1f;
	
	public float interpTime						= 1.0f;
	public float interpRandRange				= 0.5f;
	
	public bool useCamRange						= true;
	public float camActivationRangeZ			= 100.0f;
	
	///////////////////////////////////////////////////////////
	// Buffers
	///////////////////////////////////////////////////////////
	
	float finalTiltRangeZ;
	float finalDipRange;
	float finalInterpTime;
	float elapsedTime;
	float dir;
	float t;
	float origRotZ;
	float origPosY;
	bool getNewValues;
	
	///////////////////////////////////////////////////////////
	void Start()
	{
		getNewValues	= true;
		
		
		if(axisTiltZ)
		{
			// Adds a random extra of 0 to axisTiltRandZ. With the defaults 2.0 and 0.2, the swing
			// is 2.0 to 2.2 degrees each way.
			finalTiltRangeZ = axisTiltRangeZ + Random.Range(0,axisTiltRandZ);
		}
		
		if(dip)
		{
			finalDipRange = dipRange + Random.Range(0,dipRangeRand);
		}
		finalInterpTime = interpTime + Random.Range(0,interpRandRange);
		// Prevents division by zero in t = elapsedTime / finalInterpTime. Only an exact zero is
		// caught.
		if(finalInterpTime == 0)
		{
			Debug.Log("ERROR: interpolation time cannot be zero! overriding to 1.0f");
			finalInterpTime = 1.0f;
		}
		
		origRotZ	= transform.localRotation.eulerAngles.z;
		origPosY	= transform.localPosition.y;
		// Starts halfway through the swing, so t is 0.5 before easing.
		elapsedTime = finalInterpTime * 0.5f;
		dir			= 1.0f;
		t			= 0.0f;
	}
	
	///////////////////////////////////////////////////////////
	void Update()
	{
		/////////////////////////////////////////////////
		// Optimizations
		/////////////////////////////////////////////////
		
		if(useCamRange)
		{
			Vector3 lPos = transform.position;
			// Positive when the object is ahead of the camera along Z.
			float lCamRange	= lPos.z - Camera.main.transform.position.z;
			
			if(lCamRange > camActivationRangeZ)		// determined by platform range control
			{
				// While out of range the object is not animated. On return, the random ranges are
				// rolled again and the base pose is recaptured.
				getNewValues = true;				// when we return to range we should ask for new values
				return;
			}
			
			if(lCamRange < 0.0f)					// this can occur if we set the range to cover behind the camera (off screen), but it keeps colliding and we will want to kill the platform.
			{
				return;
			}
			
			if(getNewValues == true)				// Logic to overcome the platform optimization constraints.
			{
				getNewValues = false;				
				// get new (random) values for each platform
				if(axisTiltZ)
				{
					finalTiltRangeZ = axisTiltRangeZ + Random.Range(0,axisTiltRandZ);
				}
				if(dip)
				{
					finalDipRange = dipRange + Random.Range(0,dipRangeRand);
				}
				
				// reset all internal values
				origRotZ		= transform.localRotation.eulerAngles.z;
				origPosY		= transform.localPosition.y;
				elapsedTime 	= finalInterpTime * 0.5f;
			}
			
		}
		
		/////////////////////////////////////////////////
		// interpolation t counting
		/////////////////////////////////////////////////
		
		elapsedTime+= Time.deltaTime * dir;
		
		// elapsedTime bounces between 0 and finalInterpTime. One swing takes finalInterpTime
		// seconds, so 1.2 gives a 2.4 second round trip.
		if(elapsedTime >= finalInterpTime && dir > 0.0f)
		{
			elapsedTime = finalInterpTime;
			dir = -1.0f;
		}
		
		if(elapsedTime <= 0.0f && dir < 0.0f)
		{
			elapsedTime = 0.0f;
			dir = 1.0f;
		}
		t = elapsedTime/finalInterpTime;
		
		/////////////////////////////////////////////////
		// apply specific buoyancy effects
		/////////////////////////////////////////////////
		
		t = clInterpolator.LinearToCosInterpolation(t);
		
		if(axisTiltZ)
		{
			// Only Z is offset. X and Y are kept from the current rotation.
			transform.localRotation = Quaternion.Euler(transform.localRotation.eulerAngles.x,transform.localRotation.eulerAngles.y,origRotZ + Mathf.Lerp(-finalTiltRangeZ,finalTiltRangeZ,t));
		}
		
		if(dip)
		{
			transform.localPosition = new Vector3(transform.localPosition.x, origPosY + Mathf.Lerp(-finalDipRange,finalDipRange,t), transform.localPosition.z);
		}
	}
}
