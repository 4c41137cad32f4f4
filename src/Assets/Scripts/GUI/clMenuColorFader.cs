/*
 * Fades a sprite or TextMeshPro text between two colors over time, driven each frame by a
 * clInterpolator. Awake picks the render target, applies the starting color for the initial state
 * and creates the interpolator. FadeIn and FadeOut restart the interpolator and set currentState.
 * Update then writes the blended color until process() returns DIR_CHANGED, where the style
 * decides whether to stop, reverse forever or reverse once. By default only alpha moves while RGB
 * stays at fadedInColor; lerpRgb blends all four channels. SetFadedIn and SetFadedOut jump
 * straight to an end color without changing currentState.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class clMenuColorFader : MonoBehaviour {

    /// <summary>
    /// Phase the fader is in; Update animates only the two fade states, and STATE_IDLE leaves the
    /// color alone.
    /// </summary>
    public enum STATE : int
    {
        STATE_FADE_IN			= 0,
        STATE_IDLE				= 1,
        STATE_FADE_OUT			= 2,
    };

    /// <summary>
    /// What happens when a fade finishes: DEFAULT goes idle, LOOP reverses without end, and
    /// LOOP_ONCE reverses once and then goes idle.
    /// </summary>
    public enum STYLE : int
    {
        STYLE_DEFAULT			= 0,
        STYLE_LOOP              = 1,
        STYLE_LOOP_ONCE         = 2,
    };

    public STATE initialState;
    public STYLE style;

    /// <summary>
    /// In alpha-only mode the RGB of fadedOutColor is never read, because both fades take RGB from
    /// fadedInColor and blend only alpha.
    /// </summary>
    public Color fadedOutColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    public Color fadedInColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    /// <summary>
    /// previousState is set in Awake, in SetFadedIn and SetFadedOut, and when a DEFAULT-style fade
    /// ends.
    /// </summary>
    public STATE currentState;
    public STATE previousState;

    /// <summary>
    /// Read only in Awake to build the interpolator; changing it later has no effect unless
    /// UpdateInterpolationTime is called.
    /// </summary>
    public float interpolationTime = 1.0f;
    public SpriteRenderer fadeSprite;
    public TextMeshPro textObject;
    public bool lerpRgb = false;    //When enabled will lerp the 3 rgb components instead of just the alpha

    /// <summary>
    /// Decides whether every color write goes to fadeSprite or to textObject; it is fixed once in
    /// Awake.
    /// </summary>
    bool targetIsSprite = true;
    clInterpolator interpolator;

    //for ping pong style transitions
    int loopCount;

    //Debug stuff
    public bool DEBUG_FADE_OUT_REQUEST;
    public bool DEBUG_FADE_IN_REQUEST;

    /// <summary>
    /// A sprite assigned in the inspector or found on this object takes priority, and text is used
    /// only when no sprite is available.
    /// </summary>
    void Awake () 
    {
        previousState = currentState = initialState;

        //get the first spriteRenderer that we can
        if (fadeSprite == null)
        {
            fadeSprite = gameObject.GetComponent<SpriteRenderer>();  
        }

        if (fadeSprite != null)
        {
            targetIsSprite = true;
        }
        // If no spritte is found then search for a text object
        else if(textObject == null)
        {
            textObject = gameObject.GetComponent<TextMeshPro>();

            // If neither component exists, only an error is logged and targetIsSprite keeps its
            // default of true.
            if (textObject == null)
            {
                Debug.Log("ERROR: No sprite or Textmesh found!");
            }
            else
            {
                targetIsSprite = false;
            }
        }
        else
        {
            targetIsSprite = false;
        }

        // Built with the configured duration; the two zero arguments match those that
        // UpdateInterpolationTime passes again.
        interpolator = new clInterpolator(interpolationTime, 0.0f, 0.0f, false);
        loopCount = 0;

        // Sets the color the first fade starts from: a fade-in starts fully faded out and a
        // fade-out starts fully faded in. STATE_IDLE has no case and keeps whatever color the
        // renderer already has.
        switch (initialState)
        {
            case STATE.STATE_FADE_IN:
                {
                    if (targetIsSprite)
                    {
                        fadeSprite.color = fadedOutColor;
                    }
                    else
                    {
                        textObject.color = fadedOutColor;
                    }

                    previousState = STATE.STATE_FADE_IN;

                    break;
                }

            case STATE.STATE_FADE_OUT:
                {
                    if (targetIsSprite)
                    {
                        fadeSprite.color = fadedInColor;
                    }
                    else
                    {
                        textObject.color = fadedInColor;
                    }

                    previousState = STATE.STATE_FADE_OUT;

                    break;
                }
        }
    }

    /// <summary>
    /// Restarts the interpolator so Update drives the color from fadedOutColor toward fadedInColor.
    /// Loop-once reversals pass true so the pass counter survives, while outside calls reset it so
    /// a new run gets its full round trip.
    /// </summary>
    public void FadeIn(bool bypassLoopCountReset = false)
    {
        interpolator.reset();
        interpolator.start();
        currentState = STATE.STATE_FADE_IN;

        if (!bypassLoopCountReset)
            loopCount = 0;
    }

    /// <summary>
    /// Mirror of FadeIn, going from fadedInColor toward fadedOutColor, with the same loop counter
    /// rule.
    /// </summary>
    public void FadeOut(bool bypassLoopCountReset = false)
    {
        interpolator.reset();
        interpolator.start();
        currentState = STATE.STATE_FADE_OUT;

        if (!bypassLoopCountReset)
            loopCount = 0;
    }

    /// <summary>
    /// Writes all four channels at once. If a fade is still running, the next Update overwrites
    /// this color, because currentState is unchanged.
    /// </summary>
    public void SetFadedIn()
    {
        if (targetIsSprite)
        {
            fadeSprite.color = fadedInColor;
        }
        else
        {
            textObject.color = fadedInColor;
        }

        previousState = STATE.STATE_FADE_IN;
    }

    /// <summary>
    /// Same as SetFadedIn with fadedOutColor, and with the same caveat about a running fade.
    /// </summary>
    public void SetFadedOut()
    {
        if (targetIsSprite)
        {
            fadeSprite.color = fadedOutColor;
        }
        else
        {
            textObject.color = fadedOutColor;
        }

        previousState = STATE.STATE_FADE_OUT;
    }

    // Update is called once per frame
    void Update()
    {
        // Inspector toggles that Update clears as it starts the matching fade; if both are set in
        // one frame, the fade-out wins because it is handled second.
        if (DEBUG_FADE_IN_REQUEST)
        {
            DEBUG_FADE_IN_REQUEST = false;
            FadeIn();
        }

        if (DEBUG_FADE_OUT_REQUEST)
        {
            DEBUG_FADE_OUT_REQUEST = false;
            FadeOut();
        }

        switch (currentState)
	    {
	        case STATE.STATE_FADE_IN:
	        {
	            // t is currentIntepolationValue after process(). For example, with faded-out alpha
	            // 0, faded-in alpha 1 and t = 0.25, a fade-in gives alpha 0.25.
	            int status = interpolator.process();

	            // Alpha-only mode: RGB is pinned to fadedInColor and only alpha blends from the
	            // faded-out value to the faded-in value.
	            if (!lerpRgb)
	            {
	                if (targetIsSprite)
	                {
	                    fadeSprite.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b,
	                        Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
	                }
	                else
	                {
	                    textObject.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b,
	                        Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
	                }
	            }
	            else
	            {
	                //Lerp rgb components
	                if (targetIsSprite)
	                {
	                    fadeSprite.color = new Color(Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
	                }
	                else
	                {
	                    textObject.color = new Color(Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
	                }
	            }

				// If the interpolation is one we should do somthing
	            if (status == clInterpolator.DIR_CHANGED)
	            {
					// What style are we using for this fade. Should it loop? Should it not? How many times should it loop?
	                switch (style)
	                {
						// DEFAULT style. Make it fade in and do nothing
	                    case STYLE.STYLE_DEFAULT:
	                    {
	                        previousState = currentState;
	                        currentState = STATE.STATE_IDLE;
	                        break;
	                    }

						// Loop style. Fade in then fade out forever
	                    case STYLE.STYLE_LOOP:
	                        // FadeOut() resets loopCount, which LOOP never reads.
	                        FadeOut();
	                        break;

						// Loop Once style. Loop once then end.
	                    case STYLE.STYLE_LOOP_ONCE:
	                    {
	                        // loopCount is 0 after the FadeIn that started the run. This first end
	                        // raises it to 1 and reverses with the counter kept; the reverse end
	                        // raises it to 2 and stops, giving one fade each way.
	                        ++loopCount;
	                        if (loopCount > 1)
	                        {
	                            currentState = STATE.STATE_IDLE;
	                        }
	                        else
	                        {
	                            FadeOut(true);
	                        }

	                        break;
	                    }
	                }
	            }
                
                break;
            }

	        // Same as the fade-in branch with the lerp endpoints swapped, so t = 0 gives the
	        // faded-in color and t = 1 the faded-out one; t = 0.25 gives alpha 0.75 in the example
	        // above.
	        case STATE.STATE_FADE_OUT:
	        {
	            int status = interpolator.process();

	            if (!lerpRgb)
	            {
	                if (targetIsSprite)
	                {
	                    fadeSprite.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b,
	                        Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
	                }
	                else
	                {
	                    textObject.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b,
	                        Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
	                }
	            }
	            else
	            {
	                //Lerp rgb components
	                if (targetIsSprite)
	                {
	                    fadeSprite.color = new Color(Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
	                }
	                else
	                {
	                    textObject.color = new Color(Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentIntepolationValue),
							                         Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
	                }
	            }
                
                // The same style rules apply here. A LOOP_ONCE run started by FadeOut therefore
                // plays one fade-out followed by one fade-in.
                if (status == clInterpolator.DIR_CHANGED)
                {
                    switch (style)
                    {
                        case STYLE.STYLE_DEFAULT:
                        {
                            previousState = currentState;
                            currentState = STATE.STATE_IDLE;
                            break;
                        }

                        case STYLE.STYLE_LOOP:
                            FadeIn();
                            break;

                        case STYLE.STYLE_LOOP_ONCE:
                        {
                            ++loopCount;
                            if (loopCount > 1)
                            {
                                currentState = STATE.STATE_IDLE;
                            }
                            else
                            {
                                FadeIn(true);
                            }

                            break;
                        }
                    }
                }

                break;
            }
	    }
	}

    /// <summary>
    /// A LOOP fader never reports idle, whatever its state; the other styles are idle only after
    /// their last fade ends.
    /// </summary>
    public bool IsIdle()
    {
        if (style == STYLE.STYLE_LOOP)
        {
            return false;
        }

        return currentState == STATE.STATE_IDLE;
    }

    //Allows the alpha transition  time to be modified at runtime.
    //Updates the interpolator with t as the maximum time.
    public void UpdateInterpolationTime(float t)
    {
        // Retunes the existing interpolator instead of building a new one; the interpolationTime
        // field itself is left unchanged.
        interpolator.updateParameters(t, 0.0f, 0.0f);
    }
}
