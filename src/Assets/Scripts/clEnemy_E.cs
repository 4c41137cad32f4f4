/*
 * Pooled enemy with no mesh variants: Init claims it, StartEnemy puts it at x 12 or -12 at the
 * given z, and Process kills it once it is more than 200 units behind the camera.
 */
using UnityEngine;

public class clEnemy_E : clEnemyBase {

	public const int 			STATE_IDLE=0;
	public const int 			STATE_DEAD=100;

	// Use this for initialization
	public override void Start () {
		
		
		base.Start();

		transform.localPosition = clEnemyFactory.cDEFAULT_ENEMY_POSITION;
		
	}
	
	public override void Finish()
	{
		
		base.Finish();
	}	
	
	public override void PauseAnimations()
	{
	}
	
	public override void UnPauseAnimations()
	{
	}

	public override void Init()
	{
		base.Init();

		isAvailable = false;
		currentState = STATE_IDLE;
	}

	public override void StartEnemy(int maestroNode, int param)
	{
		float fixedXpos = 0.0f;

		switch(Random.Range(0,2))
		{
			case 0: fixedXpos = 12.0f; break;
			case 1: fixedXpos = -12.0f; break;
		}
		

		transform.position = new Vector3(fixedXpos, .0f, maestroNode);
	}

	public override void Process () 
	{
		switch(currentState)
		{	
			case STATE_IDLE:

					if(transform.position.z < (clGameRefs.pMainCamera.pTransform.position.z - 200.0f))
						Kill();
			break;

			

		}


		
	}

	/// <summary>
	/// Returns the instance to the factory parking position with no rotation.
	/// </summary>
	public override void KillFX()
	{
		transform.localPosition = clEnemyFactory.cDEFAULT_ENEMY_POSITION;
		transform.rotation = Quaternion.identity;
	}

	public override void NotifyPlayerContact()
	{
		isDoneWithPlayer = true;
	}
	
	/// <summary>
	/// Any damage kills it outright; damageVal is not read.
	/// </summary>
	public override void NotifyTakeDamage(float damageVal)
	{
		currentState = STATE_DEAD;
		Kill();
	}

	public void GiveCollectorReward()
	{
	}
	
	public void NTF_ENEMY_HIT(clNotification n)
	{
	}
}
