/*
 * Tunes the CurvedWorld bend controller to the main camera's aspect ratio and to the FlatWorld
 * test. Start applies the settings once. UpdateBendSettings is public and can be rerun after a
 * resolution change through the static instance that Awake registers.
 */
using UnityEngine;
using VacuumShaders.CurvedWorld;				// This is required to access CurvedWorld_Controller

public class clBendOverride : MonoBehaviour
{
	public CurvedWorld_Controller	bendController = null;
	
	static clBendOverride instance = null;
	
	///////////////////////////////////////////////////////////////
	// Constructor
	///////////////////////////////////////////////////////////////
	
	public void Awake()
	{
		clBendOverride.instance = this;
	}
	
	///////////////////////////////////////////////////////////////
	// ACCESSORS
	///////////////////////////////////////////////////////////////
	public static clBendOverride GetInstance()
	{
		return clBendOverride.instance;
	}
	
	///////////////////////////////////////////////////////////////
	// Start
	///////////////////////////////////////////////////////////////
	
	void Start()
	{
		UpdateBendSettings();
	}
	
	///////////////////////////////////////////////////////////////
	// Support resolution change.
	///////////////////////////////////////////////////////////////
	
	public void UpdateBendSettings()
	{
		float lAspect = Camera.main.aspect;
		// Camera aspect is width over height, so a 768x1024 screen gives 0.75 and falls inside
		// this band.
		if(lAspect >= 0.74f && lAspect <= 0.76f)			// iPad is 0.75, meaning 3:4 this is the only resolution change used 
		{
			if(clAbTests.FlatWorld())
			{
				bendController._V_CW_Bend_Size	= -0.5f;
				bendController._V_CW_Bias_Size	= 40.0f;				
			}
			else
			{
				bendController._V_CW_Bend_Size	= -1f;
				bendController._V_CW_Bias_Size	= 30.0f;				
			}
		}
		else
		{
			// Outside the band, only the FlatWorld variant writes values; otherwise the controller
			// keeps whatever it already had.
			if(clAbTests.FlatWorld())
			{
				bendController._V_CW_Bend_Size	= -0.4f;
				bendController._V_CW_Bias_Size	= 30.0f;
			}
		}
	}
}
