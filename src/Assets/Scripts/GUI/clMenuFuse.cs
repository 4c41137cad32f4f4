/*
 * Fires a list of actions, particle bursts or a clMenuScaler scale-in, after a timed delay and
 * optionally again on repeat. Start picks the first phase from startDelay and fuseDelay, and fires
 * at once when both are zero. Update then adds frame time through a delay phase and a burn phase,
 * running ExecuteAction when the burn ends. Time past each deadline is carried into the next
 * phase. Without loop, the component marks itself dead and disables itself.
 */
using UnityEngine;

public class clMenuFuse : MonoBehaviour 
{
    [Header("Particles")]
    public ParticleSystem particle;
    public int emmitCount = 1;

    [Header("Menu Scaler")]
    public clMenuScaler scalerComponent;

    [Header("Fuse Settings")]
    public eACTION[] fuseAction;
    public float fuseDelay = 1.0f;
    public float startDelay;
    public float loopDelay = 1.0f;
    public float randomDelayRange;
    public bool loop;

    [Header("State Variables")]
    public eSTATE currentState;
    public bool isPaused;
    public float elapsedTime;
    /// <summary>
    /// Time gathered in the current phase and the length that phase must reach; both are reset on
    /// every phase switch.
    /// </summary>
    public float targetTime;

    public enum eACTION
    {
        EMIT_PARTICLE           = 0,
        SCALE_IN_TRIGGER        = 1,
    };

    public enum eSTATE
    {
        STATE_DELAY             = 0,
        STATE_FUSE_BURN         = 1,
        STATE_DEAD              = 333,
    };

	// Use this for initialization
	void Start () 
    {
        // An empty list is only logged, and ExecuteAction then does nothing.
        if (fuseAction.Length == 0)
        {
            Debug.Log("ERROR: Fuse action list length is zero on object: " + gameObject.name);
        }

        // Example: with startDelay 0.5, fuseDelay 1, loopDelay 2 and loop on, the fuse fires at
        // 1.5 s and then every 3 s, since each loop waits loopDelay and then burns fuseDelay
        // again.
        if (startDelay == 0)
        {
            if (fuseDelay == 0)
            {
                ExecuteAction();

                if (!loop)
                {
                    currentState = eSTATE.STATE_DEAD;
                    enabled = false;
                }
                else
                {
                    // After the immediate first fire, the fuse waits loopDelay plus a random extra
                    // between 0 and randomDelayRange.
                    targetTime = loopDelay;

                    if (randomDelayRange != 0)
                    {
                        targetTime += Random.Range(0.0f, randomDelayRange);
                    }

                    currentState = eSTATE.STATE_DELAY;
                }
            }
            else
            {
                targetTime = fuseDelay;
                currentState = eSTATE.STATE_FUSE_BURN;
            }
        }
        else
        {
            targetTime = startDelay;
            currentState = eSTATE.STATE_DELAY;
        }

        elapsedTime = 0;
	}

    // Update is called once per frame
    void Update()
    {
        // Pausing freezes elapsedTime, so the countdown resumes where it stopped.
        if (isPaused)
        {
            return;
        }

        switch (currentState)
	    {
	        case eSTATE.STATE_DELAY:
	        {
	            elapsedTime += Time.deltaTime;

	            if (elapsedTime >= targetTime)
	            {
	                // Subtracting keeps the overrun: 1.02 s against a 1 s target starts the burn
	                // at 0.02 s, so frame length does not stretch the cycle.
	                elapsedTime -= targetTime;
	                targetTime = fuseDelay;
	                currentState = eSTATE.STATE_FUSE_BURN;
	            }

	            break;
	        }

	        case eSTATE.STATE_FUSE_BURN:
	        {
	            elapsedTime += Time.deltaTime;

	            if (elapsedTime >= targetTime)
	            {
	                ExecuteAction();

	                if (!loop)
	                {
	                    currentState = eSTATE.STATE_DEAD;
	                    enabled = false;
	                }
	                else
	                {
	                    elapsedTime -= targetTime;

	                    // With no loop wait at all, the fuse stays in the burn phase and fires
	                    // every fuseDelay.
	                    if (loopDelay == 0.0f && randomDelayRange == 0.0f)
	                    {
	                        targetTime = fuseDelay;
	                    }
	                    else
	                    {
	                        targetTime = loopDelay;

	                        if (randomDelayRange != 0.0f)
	                        {
	                            targetTime += Random.Range(0.0f, randomDelayRange);
	                        }

	                        currentState = eSTATE.STATE_DELAY;
	                    }
	                }
	            }

	            break;
	        }
	    }
	}

    public void ExecuteAction()
    {
        // Actions run in list order, and a repeated entry runs again.
        for (int i = 0; i < fuseAction.Length; ++i)
	    {
	        switch (fuseAction[i])
	        {
	            case eACTION.EMIT_PARTICLE:
	            {
                    particle.Emit(emmitCount);
                    break;
	            }

                case eACTION.SCALE_IN_TRIGGER:
                {
                    scalerComponent.ScaleIn(false);
                    break;
                }
	        }
        }
    }

    public void SetPause(bool value)
    {
        isPaused = value;
    }
}
