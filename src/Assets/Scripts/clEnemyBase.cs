/*
 * Abstract base for pooled enemies. Start fetches the jumper and dispenser from the engine and
 * subscribes to the global pause and unpause notifications, which reach the subclass's
 * PauseAnimations and UnPauseAnimations; Finish removes those observers. Init stamps a new GUID
 * from the enemy factory. Kill hands the object back to the pool: it reports to the dispenser,
 * runs KillFX, marks the enemy available and sets limbo state.
 */
using UnityEngine;

public abstract class clEnemyBase : MonoBehaviour
{
	/// <summary>
	/// Sentinel state set by Kill; subclass states such as clCoin's 0, 1 and 100 stay clear of it.
	/// </summary>
	public const int STATE_LIMBO = -333;
	public int id;
	public int GUID; // check uniqueness
	/// <summary>
	/// True means free for reuse; Kill sets it true and clCoin.Init sets it false.
	/// </summary>
	public bool isAvailable = true;
	public bool isDoneWithPlayer;
	public int currentState;
	public int factoryType;
	
	public int enemyDifficultyLevel;

	public Transform pParticles;
	public clJumper jumper;
	public clEnemyDispenser enemyDispenser;
	
	public abstract void	StartEnemy(int maestroNode, int param);
	public abstract void	KillFX();
	
	public abstract void 	PauseAnimations();
	public abstract void 	UnPauseAnimations();
	
	public virtual void Start()
	{
		jumper = clGameRefs.pEngine.pScript.jumper;
		enemyDispenser = clGameRefs.pEngine.pScript.enemyDispenser;
		
		// The notification names match the public methods at the end of this class.
		clNotificationCenter.AddObserver(this, "NTF_GLB_PAUSE_ANIMATIONS");
		clNotificationCenter.AddObserver(this, "NTF_GLB_UNPAUSE_ANIMATIONS");


	}

	public virtual void Finish()
	{
		clNotificationCenter.RemoveObserver(this,"NTF_GLB_PAUSE_ANIMATIONS");
		clNotificationCenter.RemoveObserver(this,"NTF_GLB_UNPAUSE_ANIMATIONS");
	}
	

	public virtual void Init()
	{
		GUID = clGameRefs.pEngine.pScript.enemyFactory.GetNewGUID();
	}

	public virtual void Process()
	{
	}

	public virtual void GoUnder()
	{
		
	}

	public void Kill()
	{
		// The dispenser is told with the current id before the flags and state are reset.
		enemyDispenser.NotifyEnemyHasBeenKilled(id);
		KillFX();
		isAvailable = true;
		isDoneWithPlayer = false;
		currentState = STATE_LIMBO;
	}

	public virtual void Clear()
	{
		
	}

	public virtual void Lock()
	{
		
	}

	///////////////////////////////////////
	// The player has made a valid contact with this monster (valid being detected using player raycast collider)
	// override if need to act when player initiates contact.
	///////////////////////////////////////
	
	public virtual void NotifyPlayerContact()
	{
		
	}
	///////////////////////////////////////
	// The player has taken damge from a monster (won the contact due to bumper or owned item )
	// override if need to act when player gets damaged
	///////////////////////////////////////
	
	public virtual void NotifyTakeDamage(float damageVal)
	{
		
	}

	public bool IsAvailable()
	{
		return isAvailable;
	}

	public bool IsDoneWithThePlayer()
	{
		return isDoneWithPlayer;
	}


    protected void mFireParticle(string aParticle, Vector3 aPosition, bool aLocal)
    {
        // An empty name returns before any resource load; otherwise the path is the particle
        // prefix plus the name.
        if(aParticle.Length == 0)
        {
            return;
        }
        string lParticlePath = clGameDefs.cPREFAB_PARTICLE_PATH + aParticle;

        GameObject lParticle = Instantiate(Resources.Load(lParticlePath)) as GameObject;

        if(lParticle != null)
        {
            lParticle.name = aParticle;
            if(aLocal)
            {
                // Without a particles folder, the instance is still created but left unparented at
                // its spawn position.
                if(pParticles != null)
                {
                    lParticle.transform.parent = pParticles;
                    lParticle.transform.localPosition= aPosition;
                }
                else
                {
                    Debug.Log("Wanted local particles but no particles folder available. cretate one for object:" + gameObject.name);
                }
            }
            else
            {
                // World placement parents under the engine transform and sets the world position.
                lParticle.transform.parent = clGameRefs.pEngine.pTransform;
                lParticle.transform.position = aPosition;
            }
        }
    }	
    
	///////////////////////////
	/// notification message for Pause animations
	///////////////////////////
	public void NTF_GLB_PAUSE_ANIMATIONS()
	{
		PauseAnimations();
	}
    ///////////////////////////
	/// notification message for UnPause animations
	///////////////////////////
    public void NTF_GLB_UNPAUSE_ANIMATIONS()
    {
    	UnPauseAnimations();
    }
}
