/*
 * Holds the switches for the game's A/B test cohorts. Each static method answers whether one
 * feature variant is on. Most return a fixed value, and MissionSystem derives its answer from the
 * profile's shop purchases. A single component instance, registered in Awake, carries inspector
 * debug toggles. SetAllDebugCohortsState writes the static debug flag and every toggle together
 * through that instance, so Awake must have run before it or GetInstance is used. Other classes
 * read these answers: clBendOverride reads FlatWorld, and clMissionSystem reads MissionSystem and
 * debugCohortsAreActive.
 */
using UnityEngine;

public class clAbTests : MonoBehaviour
{
	/// <summary>
	/// Stays null until Awake runs, and SetAllDebugCohortsState dereferences it without a check; if
	/// several components exist, the last Awake wins.
	/// </summary>
	static clAbTests instance = null;
	
	///////////////////////////////////////////////////////////////////
	// DEBUG VARIABLES - ALWAYS ADD A DEBUG VARIABLE!
	///////////////////////////////////////////////////////////////////
	public static bool debugCohortsAreActive	= false;	// that will force debug variables to be active
	
	/// <summary>
	/// Awake clears every toggle, so values ticked in the inspector do not survive into play unless
	/// set again afterwards.
	/// </summary>
	[Header("V1.4")]
	[SerializeField] public		bool debug_cINITIAL_OBSTACLES;			// === DEBUG ACTIVATORS ===
	[SerializeField] public		bool debug_cMISSION_SYSTEM;				// === DEBUG ACTIVATORS ===
	[SerializeField] public		bool debug_cRADIAL_PRECISION;			// === DEBUG ACTIVATORS ===
	
	[Header("V1.5")]
	[SerializeField] public		bool debug_cBIG_AND_MORE_OBSTACLES;		// === DEBUG ACTIVATORS ===
	[SerializeField] public		bool debug_cFLAT_WORLD;					// === DEBUG ACTIVATORS ===
	[SerializeField] public		bool debug_cPOSITIVE_DEATH;				// === DEBUG ACTIVATORS ===
	[SerializeField] public		bool debug_cSOUND_LOOPS;				// === DEBUG ACTIVATORS ===
	[SerializeField] public		bool debug_cJUMP_BOOST;					// === DEBUG ACTIVATORS ===
	[SerializeField] public		bool debug_cSCREEN_SHAKE;				// === DEBUG ACTIVATORS ===
	[SerializeField] public		bool debug_cSCREEN_WATER_DROPLETS;		// === DEBUG ACTIVATORS ===

	[Header("V1.6")]
	[SerializeField] public		bool debug_cSTEER_TUTORIAL;				// === DEBUG ACTIVATORS ===

	// ===========================================	
	// TEST NAME CONSTANTS
	// ===========================================
	
	const string cINITIAL_OBSTACLES		= "InitialObstacles";
	const string cMISSION_SYSTEM		= "MissionSystem";
	const string cRADIAL_PRECISION		= "RadialCursor";
	
	const string cBIG_AND_MORE_OBSTACLES	= "BigAndMoreObstacles";
	const string cFLAT_WORLD				= "FlatWorld";
	const string cPOSITIVE_DEATH			= "PositiveDeath";
	const string cSOUND_LOOPS				= "SoundLoops";
	const string cJUMP_BOOST				= "JumpBoost";
	const string cSCREEN_SHAKE				= "ScreenShake";
	const string cSCREEN_WATER_DROPLETS		= "ScreenDroplets";
	
	const string cSTEER_TUTORIAL			= "SteerTutorial";
	
	///////////////////////////////////////////////////////////////////
	void Awake()
	{
		instance = this;
		// Starts every run with all debug cohorts off, including the static flag.
		SetAllDebugCohortsState(false);
	}
	///////////////////////////////////////////////////////////////////
	public static void SetAllDebugCohortsState(bool val)
	{
		// clMissionSystem.MoveToNextMission reads this flag to choose a lock time in minutes
		// instead of hours.
		debugCohortsAreActive					= val;
		instance.debug_cINITIAL_OBSTACLES		= val;
		instance.debug_cMISSION_SYSTEM			= val;
		instance.debug_cRADIAL_PRECISION		= val;
		
		instance.debug_cBIG_AND_MORE_OBSTACLES	= val;
		instance.debug_cFLAT_WORLD				= val;
		instance.debug_cPOSITIVE_DEATH			= val;
		instance.debug_cSOUND_LOOPS				= val;
		instance.debug_cJUMP_BOOST				= val;
		instance.debug_cSCREEN_SHAKE			= val;
		instance.debug_cSCREEN_WATER_DROPLETS	= val;
		
		instance.debug_cSTEER_TUTORIAL			= val;
	}
	
	///////////////////////////////////////////////////////////////////
	///
	///////////////////////////////////////////////////////////////////
	
	public static clAbTests GetInstance()
	{
		return instance;
	}
	
	///////////////////////////////////////////////////////////////////
	///
	///////////////////////////////////////////////////////////////////

	
	public static bool Slingshot()
	{
		// Fixed answers like this one ignore the debug toggles entirely.
		return true;
	}
	
	public static bool ImprovedPerfect()
	{
		return true;/////////// ENABLED! NO LONGER A COHORT
	}
	
	public static bool MissionSystem()
	{
		// Some user who owned a challenge stone in the past, never had it available since cohort
		// but does now, so ignore all cohorts.
		// should also exist for any purchase on shop!!
		for(int i=42;i<52;++i)
		{
			// Returns on the first purchased index. If only index 47 is owned, indices 42 to 47
			// are checked and true is returned with a log; with none of 42 to 51 owned, the result
			// is false. This needs clGameRefs.pProfileManager to be set at call time.
			if(clGameRefs.pProfileManager.mGetShopPurchaseState(i) == true)
			{
				Debug.Log("NOTE: Making challenge stones available for those who had it previously...");
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Each of these fixed false answers keeps its feature's default path in the callers.
	/// </summary>
	public static bool RadialPrecision()
	{
		return false;
	}
	
	public static bool InitialObstacles()
	{
		return false;
	}
	
	public static bool BigAndMoreObstacles()
	{
		return false;
	}
	
	public static bool FlatWorld()
	{
		return false;
	}
	
	public static bool PositiveDeath()
	{
		return false;
	}
	
	public static bool SoundLoops()
	{
		return false;
	}
	
	public static bool JumpBoost()
	{
		return false;
	}
	
	public static bool ScreenShake()
	{
		return false;
	}
	
	public static bool ScreenWaterDroplets()
	{
		return false;
	}
	
	public static bool SteerTutorial()
	{
		// Fixed true, so the steer tutorial variant is always taken.
		return true; // ENABLED
	}
}
