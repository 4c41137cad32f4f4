/*
 * Plays one-shot screen effects and stores haptic roll settings through static methods that all go
 * through the single instance set in Awake, so none of them may be called before that Awake runs.
 * A positive death spawns its extra particles and applause at once, then Update counts down one
 * second before spawning the main particles and the fireworks sound.
 */
using UnityEngine;

public class clGameFx : MonoBehaviour {

	public static clGameFx instance;

	[Header("Particles")]
	public ParticleSystem parWaterDroplets;
	public GameObject parPositiveDeath;
	public GameObject parPositiveDeathExtra;
	
	[Header("Haptic Roll")]
	public eHapticRollMode hapticRollMode;
	public float hapticRollElapsedTime;
	public float hapticRollTargetTime;
	public int hapticRollCounter;
	public int hapticRollTargetCount;
	public bool hapticWithSound;
	private clIOSTools.ImpactFeedback hapticRollIntensity;

	[Header("State")]
	public bool processPositiveDeath;
	public float positiveDeathElapsedTime;
	
	/// <summary>
	/// DISABLED is the mode Awake starts in and the mode StopHapticRoll returns to.
	/// </summary>
	public enum eHapticRollMode
	{
		DISABLED = -1,
		ENDLESS = 0,		// Fires at given intervals until StopHapticRoll is called
		TARGET_COUNT = 1,	// Fires at given intervals until specified target is met
	}

	// Use this for initialization
	void Awake()
	{
		instance = this;
		this.hapticRollMode = eHapticRollMode.DISABLED;
	}

	// ------------------
	// PARTICLE EFFECTS
	// ------------------

	public static void FireScreenWaterDropletsParticles()
	{
		// Emits 15 droplets at once from the existing particle system instead of creating a new
		// object.
		instance.parWaterDroplets.Emit( 15 );
	}

	public static void FirePositiveDeathParticles()
	{
		instance.processPositiveDeath = true;
		// Arms the countdown that Update reads; calling again while it runs restarts it at one
		// second and spawns another extra effect.
		instance.positiveDeathElapsedTime = 1f;
		Instantiate( instance.parPositiveDeathExtra );
		clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_APLAUSE );
	}
	
	// ------------
	// HAPTIC ROLL
	// ------------
	public static void StartHapticRoll( eHapticRollMode mode, float interval, int theCount, clIOSTools.ImpactFeedback theIntensity, bool withSound )
	{
		instance.hapticRollMode = mode;
		instance.hapticRollTargetTime = interval;
		instance.hapticRollTargetCount = theCount;
		instance.hapticRollIntensity = theIntensity;
		instance.hapticWithSound = withSound;
		instance.hapticRollElapsedTime = 0f;
		// Elapsed time and counter restart at zero on every call, so a new roll replaces any roll
		// already set.
		instance.hapticRollCounter =0;
	}

	public static void StopHapticRoll()
	{
		instance.hapticRollMode = eHapticRollMode.DISABLED;
	}

	/// <summary>
	/// Changes only the intensity; mode, interval and counters stay as they are.
	/// </summary>
	public static void ChangeHapticRollIntensity( clIOSTools.ImpactFeedback theIntensity )
	{
		instance.hapticRollIntensity = theIntensity;
	}

	private void HapticSound( clIOSTools.ImpactFeedback feedback )
	{
		// Any intensity other than Light, Midium or Heavy plays no sound.
		switch( feedback )
		{
			case clIOSTools.ImpactFeedback.Light:
			{
				clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_HAPTIC_DBG_L );
			}
			break;
			
			case clIOSTools.ImpactFeedback.Midium:
			{
				clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_HAPTIC_DBG_M );
			}
			break;
			
			case clIOSTools.ImpactFeedback.Heavy:
			{
				clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_HAPTIC_DBG_H );
			}
			break;
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if( processPositiveDeath ) {
			// Counts down from the 1 set in FirePositiveDeathParticles; at 60 frames per second,
			// about 60 frames pass before the branch below runs.
			positiveDeathElapsedTime -= Time.deltaTime;
			if( positiveDeathElapsedTime <= 0f ) {
				Instantiate( instance.parPositiveDeath );
				clGameRefs.pSoundManager.mPlaySound( clGameDefs.cSOUND_FIREWORKS );
				// Clearing the flag makes the delayed effect fire only once per trigger.
				processPositiveDeath = false;
			}
		}
	}
}
