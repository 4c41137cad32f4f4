/*
 * Drives a hand that pulls and releases a slingshot through a per-frame state machine in
 * HandleState, which Update calls every frame. A downward drag that starts in the middle band of
 * the screen sets pullInterpolationValue between 0 and 1, and that value rotates the hand toward
 * pullRotation. Releasing at 0.75 or more starts a timed back-and-forward throw that launches the
 * jumper through MakeJumperFly, then points, resets the sub-animation and sets leavingScene. Once
 * leavingScene is set, Update waits half a second, slides the hand away and deactivates the
 * object. The helper object is shown only while the hand is showing and the pull is below the
 * threshold.
 */
using UnityEngine;

public class clHandManagerSlingshot : clHandManager
{
    /// <summary>
    /// State codes stored in currentState. HandleState moves through them in the order IDLE,
    /// PULLING, MOVE_BACK, MOVE_FORWARD, AFTER_THROW, WAIT_RECOIL, DONE, and PULLING falls back to
    /// IDLE when the pull is too short.
    /// </summary>
    public const int STATE_IDLE = 0;
    public const int STATE_PULLING = 1;
    public const int STATE_MOVE_BACK = 2;
    public const int STATE_MOVE_FORWARD = 3;
    public const int STATE_AFTER_THROW = 4;
    public const int STATE_WAIT_RECOIL = 5;
    public const int STATE_DONE = 333;

    /// <summary>
    /// Set by MakeJumperFly or at the end of WAIT_RECOIL. Update then counts leavingElapsedTime and
    /// moves the hand away.
    /// </summary>
    bool leavingScene;
    /// <summary>
    /// Shared timer for the two 0.2-second waits after the throw. It is reset to zero between them.
    /// </summary>
    float throwElapsedTime;
    float leavingElapsedTime;

    [Header("Animators")]
    public Animator subAnimator;

    [Header("Data")]
    public int currentState;
    public Quaternion defaultRotation;
    public Quaternion pullRotation;
    public Quaternion throwRotation;
    public Vector3 defaultPosition;
    public Vector3 throwPosition;
    /// <summary>
    /// Runs from 0 at rest to 1 at full pull. While pulling it blends defaultRotation to
    /// pullRotation, and in the forward swing it blends throwRotation to pullRotation.
    /// </summary>
    public float pullInterpolationValue;
    /// <summary>
    /// Runs from 0 at defaultPosition to 1 at throwPosition. MOVE_BACK raises it and MOVE_FORWARD
    /// lowers it.
    /// </summary>
    public float positionInterpolationValue;
    /// <summary>
    /// A release at or above this pull fires the throw, and a release below it cancels the pull.
    /// Above it the precision visuals are also switched on.
    /// </summary>
    const float cPULL_THRESHOLD = 0.75f;

    /// <summary>
    /// Last screen position written by HasInput. cursorOriginalPos keeps the position where the
    /// pull started.
    /// </summary>
    public Vector2 cursorPosition;
    public Vector2 cursorOriginalPos;
    public bool hadInputLastFrame;

    [Header("Helper")]
    public GameObject helperRoot;
    public bool helperState;

    /// <summary>
    /// Trigger hashes are computed once so that SetTrigger does not hash the strings on every call.
    /// </summary>
    int GrabStickFront = Animator.StringToHash("GrabStickFront");
    int Point = Animator.StringToHash("Point");

    void Start()
    {
        base.Start();

        subAnimator.SetTrigger(GrabStickFront);

        leavingScene = false;
        throwElapsedTime = 0;

        // The pose set in the scene becomes the rest pose, and the other poses are derived from
        // it. pullRotation turns 40 degrees further around Y, throwRotation turns 30 degrees the
        // other way, and throwPosition is one unit back along local Z.
        defaultRotation = transform.localRotation;
        pullRotation = Quaternion.Euler(defaultRotation.eulerAngles.x, defaultRotation.eulerAngles.y + 40, defaultRotation.eulerAngles.z);
        throwRotation = Quaternion.Euler(defaultRotation.eulerAngles.x, defaultRotation.eulerAngles.y - 30, defaultRotation.eulerAngles.z);

        defaultPosition = transform.localPosition;
        throwPosition = transform.localPosition + new Vector3(0, 0, -1f);

        clPrecision.initialVisualState = false;
        positionInterpolationValue = 0;
        pullInterpolationValue = 0;

        helperState = true;
        helperRoot.SetActive(true);
        // Reparenting the helper to the engine transform keeps it in place while the hand rotates
        // and slides away.
        helperRoot.transform.parent = clGameRefs.pEngine.pTransform;
        currentState = STATE_IDLE;
    }

    public override void ThrowStone()
    {
        throwed = true;
    }

    public override void FirePerfectStage1Particles()
    {
        mFireParticle(clGameDefs.cPARTICLE_PERFECT_STAGE_1, new Vector3(0, -0.8f, -0.5f), jumperAttachPoint);
    }

    void Update()
    {
        if (leavingScene)
        {
            // After 0.5 seconds the hand moves each frame at 12 units per second along local -X
            // and 10 along local -Z. The object is disabled once its world Z drops below -10.
            // HandleState keeps running during this time.
            if (leavingElapsedTime > 0.5f)
            {
                handAndArm.transform.Translate(-12f * Time.deltaTime, 0, -10f * Time.deltaTime);

                if (handAndArm.transform.position.z < -10f)
                {
                    this.gameObject.SetActive(false);
                }
            }
            else
            {
                leavingElapsedTime += Time.deltaTime;
            }
        }

        HandleState();
    }

    /// <summary>
    /// Starts the jumper's flight and begins the hand's exit. In the throw, this runs on the frame
    /// the pull unwinds to zero.
    /// </summary>
    public void MakeJumperFly()
    {
        clGameRefs.pEngine.pScript.jumper.Fly();
        leavingScene = true;
    }

    public void PointAfterThrow()
    {
        subAnimator.SetTrigger(Point);
    }

    public void ResetHandSubAnimation()
    {
        subAnimator.SetTrigger(GrabStickFront);
    }

    public override bool IsIdle()
    {
        // A hidden hand counts as idle. A shown hand is idle only in STATE_IDLE, so a pull in
        // progress or a throw in flight is not idle.
        if(showing == false)
        {
            return true;
        }

        return currentState == STATE_IDLE;
    }

    void UpdatePullVisualState()
    {
        //Visual state
        if (pullInterpolationValue > cPULL_THRESHOLD)
        {
            clGameRefs.pEngine.pScript.precision.SetVisualsState(true);

            if (helperState == true)
            {
                helperState = false;
                helperRoot.SetActive(false);
            }
        }
        else
        {
            clGameRefs.pEngine.pScript.precision.SetVisualsState(false);

            if (helperState == false)
            {
                helperState = true;
                helperRoot.SetActive(true);
            }
        }
    }

    public void HandleState()
    {
        // While the hand is hidden the helper is hidden too and no state advances, so a throw in
        // progress stays paused where it is.
        if (showing == false)
        {
            if (helperState == true)
            {
                helperState = false;
                helperRoot.SetActive(false);
            }

            return;
        }

        //Disabled tutorial inner scripting if scripted actions are still waiting to execute
        if(clTutorial.IsDisabled() == false)
        {
            return;
        }

        //Ignore input while popup is up
        if(clGameRefs.pMenuManager.pPopupManager.GetPopupCount() != 0)
        {
            return;
        }

        // HasInput is read only after the guards above, so cursorPosition does not update while
        // the hand is hidden, while tutorial scripting runs or while a popup is up.
        bool hasInput = HasInput();

        switch (currentState)
        {
            case STATE_IDLE:

                if (hasInput == true)
                {
                    // A pull starts only if the touch lies between 32% and 80% of the screen
                    // height. On a 1000-pixel-tall screen that is y from 320 to 800, measured from
                    // the bottom.
                    if (cursorPosition.y > Screen.height * 0.32f && cursorPosition.y < Screen.height * 0.8f)
                    {
                        cursorOriginalPos = cursorPosition;
                        currentState = STATE_PULLING;
                    }
                }

                //Back to default state
                if(pullInterpolationValue > 0)
                {
                    // An abandoned pull unwinds at 3 per second, so a pull of 0.6 returns to rest
                    // in 0.2 seconds.
                    pullInterpolationValue -= 3.0f * Time.deltaTime;
                }

                if(pullInterpolationValue < 0)
                {
                    pullInterpolationValue = 0;
                }

                transform.localRotation = Quaternion.Lerp(defaultRotation, pullRotation, pullInterpolationValue);
                UpdatePullVisualState();
                break;

            case STATE_PULLING:

                if (hasInput == true)
                {
                    // Only downward drags count, because Unity screen Y grows upward. A finger
                    // moving from y 500 to 420 gives 80, which is clamped to 0..100 pixels and
                    // divided by 100 for a pull of 0.8. Dragging upward clamps to 0.
                    Vector2 distance = cursorOriginalPos - cursorPosition;
                    float clamp = 100;
                    float yClamped = Mathf.Clamp(distance.y, 0f, clamp);
                    pullInterpolationValue = yClamped / clamp;
                }
                else
                {
                    // On release, a pull of 0.6 returns to IDLE. A pull of 0.8 notifies the
                    // precision component and starts MOVE_BACK.
                    if (pullInterpolationValue < cPULL_THRESHOLD)
                    {
                        currentState = STATE_IDLE;
                    }
                    else
                    {
                        clGameRefs.pEngine.pScript.precision.ExternalTouchDown();
                        currentState = STATE_MOVE_BACK;
                    }
                }

                transform.localRotation = Quaternion.Lerp(defaultRotation, pullRotation, pullInterpolationValue);
                UpdatePullVisualState();

                break;

            case STATE_MOVE_BACK:

                // The pull-back takes one second normally. It takes two seconds when the precision
                // perfect counter is positive and ImprovedPerfect returns true. Rotation is not
                // written in this state, so the hand keeps the angle of the last pulling frame.
                if (clGameRefs.pEngine.pScript.precision.perfectCounter > 0 && clAbTests.ImprovedPerfect() == true)
                {
                    positionInterpolationValue += 0.5f * Time.deltaTime;
                }
                else
                {
                    positionInterpolationValue += 1.0f * Time.deltaTime;
                }
                
                if (positionInterpolationValue >= 1)
                {
                    positionInterpolationValue = 1;
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_THROW_2);
                    currentState = STATE_MOVE_FORWARD;
                }

                //Keep pull remained while moving back
                if (pullInterpolationValue < 1)
                {
                    // The pull is topped up to 1 at 3 per second, so the forward swing starts from
                    // a full pull. From 0.75 this takes about 0.08 seconds.
                    pullInterpolationValue += 3.0f * Time.deltaTime;
                    if (pullInterpolationValue > 1)
                    {
                        pullInterpolationValue = 1;
                    }
                }

                transform.localPosition = Vector3.Lerp(defaultPosition, throwPosition, positionInterpolationValue);

                break;

            case STATE_MOVE_FORWARD:

                // The forward swing returns the position at 2 per second (0.5 s) and unwinds the
                // pull at 5 per second (0.2 s). Once a value is clamped to zero the != 0 checks
                // skip it, so MakeJumperFly runs once, about 0.2 seconds into the swing.
                if (positionInterpolationValue != 0)
                {
                    positionInterpolationValue -= 2.0f * Time.deltaTime;
                    if (positionInterpolationValue < 0)
                    {
                        positionInterpolationValue = 0;
                    }
                }

                if (pullInterpolationValue != 0)
                {
                    pullInterpolationValue -= 5.0f * Time.deltaTime;
                    if (pullInterpolationValue <= 0)
                    {
                        pullInterpolationValue = 0;
                        MakeJumperFly();
                    }
                }

                transform.localPosition = Vector3.Lerp(defaultPosition, throwPosition, positionInterpolationValue);
                // Rotation now runs from pullRotation at pull 1 to throwRotation at pull 0, so the
                // hand swings past its rest angle and stays at the throw angle.
                transform.localRotation = Quaternion.Lerp(throwRotation, pullRotation, pullInterpolationValue);

                // The state advances only when both values are zero. The position gets there last.
                if (positionInterpolationValue == 0 && pullInterpolationValue == 0)
                {
                    currentState = STATE_AFTER_THROW;
                }

                break;

            case STATE_AFTER_THROW:

                // Waits 0.2 seconds and fires the pointing trigger, then WAIT_RECOIL waits another
                // 0.2 seconds before resetting the sub-animation and leaving. leavingScene may
                // already be set by MakeJumperFly.
                throwElapsedTime += Time.deltaTime;

                if (throwElapsedTime > 0.2f)
                {
                    throwElapsedTime = 0f;
                    PointAfterThrow();
                    currentState = STATE_WAIT_RECOIL;
                }

                break;

            case STATE_WAIT_RECOIL:

                throwElapsedTime += Time.deltaTime;

                if (throwElapsedTime > 0.2f)
                {
                    throwElapsedTime = 0f;
                    ResetHandSubAnimation();
                    leavingScene = true;
                    currentState = STATE_DONE;
                }

                break;

            case STATE_DONE:
                // do nothing - Hand is done
                break;
        }
    }

    bool VerifyNoInput()
    {
        bool result = false;

        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
            if (Input.GetButton("Fire1") == false)
            {
                result = true;
            }
        }
        else
        {
            if (Input.touchCount == 0)
            {
                result = true;
            }
        }

        return result;
    }

    bool HasInput()
    {
        bool result = false;
        Vector2 pos = Vector2.zero;

        // The touch position is read first, and the desktop mouse button overrides it when both
        // are present. Tutorial mode suppresses both. hadInputLastFrame records the result of each
        // call.
        if (Input.touchCount > 0 && clEngine.tutorialModeActive == false)
        {
            pos = Input.touches[0].position;
            result = true;
        }

        if (SystemInfo.deviceType == DeviceType.Desktop && Input.GetButton("Fire1") && clEngine.tutorialModeActive == false)
        {
            pos = Input.mousePosition;
            result = true;
        }

        if (result == true)
        {
            cursorPosition = pos;
            hadInputLastFrame = true;
        }
        else
        {
            hadInputLastFrame = false;
        }

        return result;
    }

}
