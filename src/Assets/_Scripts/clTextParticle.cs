/*
 * Shows a TextMeshPro label that fades in when activated, starts fading out once fadeOutTime
 * seconds of active time have passed, and destroys its own GameObject at lifeTime seconds; until
 * Activate or ActivateWithText is called, it stays idle and counts no time.
 */
using UnityEngine;
using TMPro;

public class clTextParticle : MonoBehaviour 
{

	//
	// Const
	//

	private const int STATE_IDLE = 0;
	private const int STATE_ACTIVE = 1;
	private const int STATE_DEAD = 2;

	//
	// Members
	//

	public TextMeshPro		txtText;
	public clMenuColorFader colorFader;

	private float			elapsedTime;
	
	public float			lifeTime		= 2.5f;
	public float			fadeOutTime		= 2f;

	private int				currentState;

	private bool			hasfadedOut;

	//
	// Methods
	//

	private void Start () 
	{
		elapsedTime = 0f;
		hasfadedOut = false;
	}

	public void Activate()
	{
		currentState = STATE_ACTIVE;
		colorFader.FadeIn(false);
	}

	public void ActivateWithText(string theText)
	{
		txtText.text = theText;
		currentState = STATE_ACTIVE;
		colorFader.FadeIn(false);
	}
	
	void Update ()
	{

		switch(currentState)
		{
			case STATE_IDLE:
				break;
		
			case STATE_ACTIVE:
			
				elapsedTime += Time.deltaTime;

				// The flag makes FadeOut fire only once; with the defaults, fading starts at 2 s
				// and the object is removed at 2.5 s.
				if(hasfadedOut == false && elapsedTime >= fadeOutTime)
				{
					colorFader.FadeOut(false);
					hasfadedOut = true;
				}

				if(elapsedTime >= lifeTime)
				{
					currentState = STATE_DEAD;
					Destroy(gameObject);
				}
				break;
			
			case STATE_DEAD:
				break;
		
		}

	}
}
