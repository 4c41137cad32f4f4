/*
 * Hand controller driven by two animators. ThrowStone switches the root animator to its throw
 * state, and animation events then make the jumper fly and send the hand sliding off the scene.
 * Update also eases the hand's x rotation toward a target set by AdjustHandAngle.
 */
using UnityEngine;

public class clHandManagerOriginal : clHandManager {
	[Header ("Animators")]
	public Animator rootAnimator;
	public Animator subAnimator;
	
	private const string cANIM_STATE = "pAnimState";
	
	private const int cROOT_ANIM_IDLE = 0;
	private const int cROOT_ANIM_THROW = 1;
	
	private int GrabStickFront = Animator.StringToHash("GrabStickFront");
	private int Point = Animator.StringToHash("Point");
	
	private float targetAngle;
	private float currentAngle;
	
	private bool adjustingAngle;
	private bool leavingScene;
	
	private float throwElapsedTime;
	private float adjustAngleInterpolationValue;
	
	private void Start()
	{
		base.Start ();
		subAnimator.SetTrigger(GrabStickFront);
		rootAnimator.SetInteger(cANIM_STATE,cROOT_ANIM_IDLE);
		
		adjustingAngle = false;
		leavingScene = false;
		throwElapsedTime = 0;
		
		clPrecision.initialVisualState = true;
	}
	
	private void Update()
	{
		if(DEBUG_Throw)
		{
			DEBUG_Throw = false;
			ThrowStone();
		}
	
		// The interpolation advances 0.5 per second, so an adjustment takes two seconds; it lerps
		// from the angle captured at the call and clamps at 1 to stop.
		if(adjustingAngle){
			adjustAngleInterpolationValue += 0.5f * Time.deltaTime;
			
			if(adjustAngleInterpolationValue >= 1.0f){
				adjustingAngle = false;
				adjustAngleInterpolationValue = 1;
			}
			
			float newAngle = Mathf.Lerp(currentAngle, targetAngle, adjustAngleInterpolationValue);
			
			handAndArm.transform.localRotation = Quaternion.Euler(
				newAngle, 
				handAndArm.transform.localRotation.eulerAngles.y, 
				handAndArm.transform.localRotation.eulerAngles.z
			);
		}
		
		if(leavingScene)
		{
			// After a half-second wait, the hand moves in local space at 12 units per second along
			// x and 10 along negative z, and deactivates once its world z drops below -10.
			if(throwElapsedTime > 0.5f){
				handAndArm.transform.Translate(-12 * Time.deltaTime, 0, -10 * Time.deltaTime);
				if(handAndArm.transform.position.z < -10){
					gameObject.SetActive(false);
				}
			}else{
				throwElapsedTime += Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// The argument is an offset added to the current x euler angle, not an absolute angle.
	/// </summary>
	public void AdjustHandAngle(float targetAngle_){
		currentAngle = handAndArm.eulerAngles.x;
		targetAngle = currentAngle + targetAngle_;
		adjustAngleInterpolationValue = 0;
		adjustingAngle = true;
	}
	
	public override void ThrowStone()
	{
		int lSpeedLevel = clIdleManager.GetInstance().speedLevel;
		
		// Speed level 25 gives 0.5 and an animator speed of 0.9; level 50 and above caps at 1.0,
		// giving 1.0.
		float lSpeed = (float)lSpeedLevel / 50;
		
		if(lSpeed > 1){lSpeed = 1;}
		
		rootAnimator.speed = 0.8f + (0.2f * lSpeed);
		
		rootAnimator.SetInteger(cANIM_STATE,cROOT_ANIM_THROW);
		
		throwed = true;
	}
	
	public override void FirePerfectStage1Particles()
	{
		mFireParticle(clGameDefs.cPARTICLE_PERFECT_STAGE_1, new Vector3(0f, -0.8f, -0.5f), jumperAttachPoint);
	}
	
	/// <summary>
	/// Animation event that returns the root animator to idle, launches the jumper and starts the
	/// exit movement.
	/// </summary>
	public void ANIM_EVENT_THROW_STONE()
	{
		rootAnimator.SetInteger(cANIM_STATE, cROOT_ANIM_IDLE);
		
		clGameRefs.pEngine.pScript.jumper.Fly();
		
		leavingScene = true;
	}
	
	public void ANIM_EVENT_THROW_STONE_POINT()
	{
		subAnimator.SetTrigger(Point);
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_THROW_2);
	}
	
	public void ANIM_EVENT_RESET_IDLE_SUB_ANIM(){
		subAnimator.SetTrigger(GrabStickFront);
	}
	
	public override bool IsIdle()
	{
		return true;
	}
}
