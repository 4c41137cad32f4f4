using UnityEngine;

/// <summary>
/// Pickup that reuses the enemy pipeline. Taking "damage" from the player collects it.
/// </summary>
public class clCoin : clEnemyBase
{
	// States		"states":{"idle":0, "die":1}
	///////////////////////////	
	/// States
	///////////////////////////
    public const int STATE_IDLE    		= 0;
    public const int STATE_DIE    		= 1;
    public const int STATE_DEAD			= 100;
	
    public const float cENEMY_DEATH_X   =   0.0f;
    public const float cENEMY_START_X   =   9.0f;
	
	
	public bool hasAttacked			= false;
	
	public SpriteRenderer		theSprite;
	public override void Start()
	{
		base.Start();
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
		// Stays unavailable until Kill hands it back by setting isAvailable to true.
		isAvailable = false;
		currentState = STATE_IDLE;
		hasAttacked = false;
	}

	///////////////////////////////////////
	/// indicates the end of this monster run through a virtual world line, should trigger a cleanup process, by default simply kills it
	///////////////////////////////////////
	public override void GoUnder()
	{
		base.GoUnder();
	}

	///////////////////////////////////////
	/// Start this enemy, must be called before Process, enemy must be moved out of limbo.
	///////////////////////////////////////
	public override void StartEnemy (int maestroNode, int param)
	{
		// Placed at the world origin. Both arguments are ignored.
		transform.position = Vector3.zero;
        currentState = STATE_IDLE;
	}
	
	///////////////////////////////////////
	/// Process this enemies state - IMPORTANT: Do not move the enemy here unless it's a fixed position enemy! use tweeners instead to manipulate state
	///////////////////////////////////////

    public override void Process ()
    {
    	switch(currentState)
    	{
            case STATE_IDLE:
            	// Dropping below y = 0 kills the coin without awarding a token.
            	if(transform.position.y < 0)
            	{
            		Kill();
            	}
            	break;
	        case STATE_DIE:
	            break;
	    }
    }


    public override void KillFX()
    {
		// The coin is not destroyed, only parked at the factory's default enemy position for
		// reuse.
		transform.localPosition = clEnemyFactory.cDEFAULT_ENEMY_POSITION;
    }
    
    public override void NotifyPlayerContact()
    {
		isDoneWithPlayer	 = true;
    }
	
    
	///////////////////////////////////////
	/// Take damage
	///////////////////////////////////////

    public override void NotifyTakeDamage(float damageVal)
    {
		// Each call adds exactly one token, whatever damageVal is, and the token is added before
		// Kill runs.
		clGameData.pProperties.pTokens++;
		Kill();
    }
    
    
    ////////////////////////////////////////////
    // Notification Callbacks
    ////////////////////////////////////////////
    
	public void NTF_ENEMY_HIT(clNotification n)
	{
	}
}
