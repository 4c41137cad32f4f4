/*
 * Moves a menu element between a showing and a hidden local position with a clSpring2D. Awake
 * picks a camera, builds working 2D positions from the inspector values, optionally scaling x by
 * the camera aspect, and snaps to the starting position. The snap and spring methods set the
 * spring's P0 target. Update copies the spring's p1 into localPosition each frame, taking z from
 * the target position, until the spring reports idle. Changing a position rebuilds the working
 * values but does not move the object until the next snap or spring.
 */
using UnityEngine;

[RequireComponent(typeof(clSpring2D))]
public class clMenuPositionComponent : MonoBehaviour {

    Camera pCamera;
    bool processingSpring;
    clSpring2D springComponent;

    public bool showSceneViewGizmos = true;

    public bool useGameCamera;
    public bool useWorldPosition;
    public bool isHidding;
    
    //according to my reference scene at least, these are the number to work with
    public Vector3 showingPosition;
    public Vector3 hiddenPosition;

    /// <summary>
    /// x values recorded from the inspector positions. The working positions are built from these,
    /// so RecalculateOriginalPositions must run before UpdateWorkingTimePositionVariables.
    /// </summary>
    float pOriginalShowingOffset;
    float pOriginalHiddingOffset;

    //These variables are the numbers we use at runtime
    //and will be updated if the position is relative to the screen
    Vector2 pWorkingShowingPosition;
    Vector2 pWorkingHiddenPosition;

    //Debug stuff
    public bool debugShow;
    public bool debugHide;

    /// <summary>
    /// Seconds Update waits before advancing the spring; springingToHidden picks which position's z
    /// is used.
    /// </summary>
    float springDelay;
    bool springingToHidden;

	// Use this for initialization
	void Awake () 
    {
        // The camera only supplies the aspect used when useWorldPosition is set.
        if (!useGameCamera)
        {
            pCamera = clMenuManager.GetInstance().pMenuCameraObject;
        }
        else
        {
            pCamera = Camera.main;
        }
        
        if (pCamera == null)
        {
            Debug.Log("ERROR: No menu Camera Found!");
        }
        else
        {
            RecalculateOriginalPositions();
        }
        
        UpdateWorkingTimePositionVariables();

        processingSpring = false;

        springComponent = GetComponent<clSpring2D>();

        if (springComponent == null)
        {
            Debug.Log("ERROR: No spring component attached!");
        }

        // isHidding picks the starting side, and the snap makes the spring and the transform agree
        // before the first Update.
        if (!isHidding)
        {   
            if (useWorldPosition)
            {
                transform.localPosition = new Vector3(pWorkingShowingPosition.x, pWorkingShowingPosition.y, showingPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(pWorkingShowingPosition.x, pWorkingShowingPosition.y, showingPosition.z);
            }

            SnapToShowingPosition();
        }
        else
        {
            if (useWorldPosition)
            {
                transform.localPosition = new Vector3(pWorkingHiddenPosition.x, pWorkingHiddenPosition.y, hiddenPosition.z);                
            }
            else
            {
                transform.localPosition = new Vector3(pWorkingHiddenPosition.x, pWorkingHiddenPosition.y, hiddenPosition.z);
            }

            SnapToHiddenPosition();

        }

	}

    void RecalculateOriginalPositions()
    {
        pOriginalShowingOffset = showingPosition.x;
        pOriginalHiddingOffset = hiddenPosition.x;
    }

    void UpdateWorkingTimePositionVariables()
    {
        if (useWorldPosition)
        {
            // Only x is scaled, by the camera aspect over clGameDefs.cASPECT_RATIO, and y is kept.
            // For example, a camera aspect twice that ratio turns x = 3 into 6.
            float scaledOffset = pOriginalShowingOffset * pCamera.aspect / clGameDefs.cASPECT_RATIO;

            pWorkingShowingPosition = new Vector2(scaledOffset, 
                                                  showingPosition.y);

            scaledOffset = pOriginalHiddingOffset * pCamera.aspect / clGameDefs.cASPECT_RATIO;

            pWorkingHiddenPosition = new Vector2(scaledOffset,
                                                 hiddenPosition.y);
        }
        else
        {
            pWorkingShowingPosition = new Vector2(pOriginalShowingOffset, showingPosition.y);
            pWorkingHiddenPosition = new Vector2(pOriginalHiddingOffset, hiddenPosition.y);
        }
    }

    // Update is called once per frame
    void Update()
    {
	    if (processingSpring)
	    {
            // When the countdown drops below zero, it is clamped and the spring advances in that
            // same frame. While it is still waiting, the early return also skips the debug
            // requests below.
            if (springDelay > 0)
            {
                springDelay -= Time.deltaTime;

                if (springDelay < 0)
                {
                    springDelay = 0;
                }
                else
                {
                    return;
                }
                
            }

	        // P0 works as the target and p1 as the point being moved: the snap methods set both,
	        // while the spring methods set only P0.
	        springComponent.Process();
	        
            if (useWorldPosition)
            {

                transform.localPosition = new Vector3(springComponent.p1.x, springComponent.p1.y, springingToHidden ? hiddenPosition.z : showingPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(springComponent.p1.x, springComponent.p1.y, springingToHidden ? hiddenPosition.z : showingPosition.z);
            }

	        
            // Once the spring is idle, Update stops writing the transform until the next snap or
            // spring call.
            if (springComponent.IsIdle())
            {
                processingSpring = false;
            }
        }

        // Inspector toggles consumed on the next Update; if both are set, hide runs first and show
        // then replaces its target.
        if (debugHide)
        {
            debugHide = false;

            SpringToHiddenPosition();
        }

        if (debugShow)
        {
            debugShow = false;

            SpringToShowingPosition();
        }
	}

    void OnDrawGizmosSelected()
    {
        if (!showSceneViewGizmos)
            return;

        // The markers use the raw inspector positions, not the aspect-scaled working ones: yellow
        // is showing, red is hidden and magenta is the current position.
        Vector3 wireCubSize = new Vector3(0.2f, 0.2f, 0.2f);
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(showingPosition, wireCubSize);

        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(hiddenPosition, wireCubSize);

        Gizmos.color = Color.magenta;
        Gizmos.DrawWireCube(gameObject.transform.position, wireCubSize);
    }

    /// <summary>
    /// Puts the spring and the transform at the hidden position at once. processingSpring is still
    /// set, so Update keeps processing until the spring reports idle.
    /// </summary>
    public void SnapToHiddenPosition()
    {
        springComponent.SetP0(pWorkingHiddenPosition);
        springComponent.SetP1(pWorkingHiddenPosition);

        processingSpring = true;
        springingToHidden = true;

        transform.localPosition = new Vector3(springComponent.p1.x, springComponent.p1.y, hiddenPosition.z);

    }

    public void SnapToShowingPosition()
    {
        springComponent.SetP0(pWorkingShowingPosition);
        springComponent.SetP1(pWorkingShowingPosition);

        processingSpring = true;
        springingToHidden = false;

        transform.localPosition = new Vector3(springComponent.p1.x, springComponent.p1.y, showingPosition.z);
    }

    /// <summary>
    /// Sets only the spring target, so movement starts from wherever p1 is, after springDelay_
    /// seconds.
    /// </summary>
    public void SpringToHiddenPosition(float springDelay_ = 0.0f)
    {
        springDelay = springDelay_;

        springComponent.SetP0(pWorkingHiddenPosition);

        processingSpring = true;
        springingToHidden = true;
    }

    public void SpringToShowingPosition(float springDelay_ = 0.0f)
    {
        springDelay = springDelay_;

        springComponent.SetP0(pWorkingShowingPosition);

        processingSpring = true;
        springingToHidden = false;
    }

    /// <summary>
    /// True once the spring has reported idle after the last snap or spring call.
    /// </summary>
    public bool IsIdle()
    {
        return !processingSpring;
    }

    public bool IsNearEnough()
    {
        return springComponent.IsInsideNearRadius();
    }

    /// <summary>
    /// Both offsets are recorded again and the working positions rebuilt, but the object stays
    /// where it is.
    /// </summary>
    public void ChangeShowingPosition (Vector3 newPos)
    {
        showingPosition = newPos;

        RecalculateOriginalPositions();
        UpdateWorkingTimePositionVariables();
    }

    public void ChangeHiddenPosition (Vector3 newPos)
    {
        hiddenPosition = newPos;

        RecalculateOriginalPositions();
        UpdateWorkingTimePositionVariables();
    }
}
