/*
 * Runs the startup splash screen. On mobile it first waits in Login for an authentication callback
 * or five seconds, and then the Title state loads the game one stage per frame. mLoad creates the
 * manager prefabs through Resources and registers each one in clGameRefs, in a fixed order where
 * later stages use earlier ones. Each stage also writes a percentage to pText. Idle inserts a
 * frame between heavy stages; after the last stage, FadeOut fades the screen, sets
 * clMonoBase.pWarmUpDone and destroys this loader.
 */
using System;
using UnityEngine;

public class clLoader : MonoBehaviour
{
	// .. Constants
	#region Physics 2D
	private const int				cFONT_SIZE_DEFAULT					= 60;
	#endregion
	
    /// <summary>
    /// Number of outer load stages; progress shows pOuter*100/10, so the final stage, which leaves
    /// pOuter at 10, displays 100.
    /// </summary>
    private const int cLOAD_STEP_COUNT = 10;
	// .. Structures & Enumerations
	#region Program Control 
	private enum enPrgCtrl									{ Null, Login, Title, Logo }
	private enum enTitleCtrl								{ Null, FadeIn, Idle, Load, FadeOut }
	
	private enPrgCtrl										pPrgCtrl;
	private enTitleCtrl										pTitleCtrl;
	#endregion
	
	#region Idle
	public struct stIdle
	{
		public Single		pTime;
		public Single		pDelay;
	}
	
	private stIdle			pIdle;
	#endregion
	
	#region Load Step
	/// <summary>
	/// pOuter is the current stage of mLoad; pInner counts repeated calls to the audio stage and
	/// resets when that stage finishes.
	/// </summary>
	public struct stLoadStep
	{
		public Int32		pInner;
		public Int32		pOuter;
	}
	
	private stLoadStep		pLoadStep;
	#endregion
	
	// .. Members
	private Single			pLogoTime;
	/// <summary>
	/// Seconds spent in Login; once five have passed, loading starts without waiting for the
	/// authentication callback.
	/// </summary>
	private Single			pLoginTime;
	private Int32			pAR;
	
	// .. Gameobjects
	#region GameObject
    public GUITexture pSplashTitle;
	public GUIText			pText;
	#endregion
	
	/// <summary>
	/// Restarts the Idle timer; with a delay of 0, Idle hands control back to Load on the next
	/// frame, so that frame loads nothing.
	/// </summary>
	private void mSetIdleDelay(Single aDelay)
	{
		pIdle.pTime							= 0.0f;
		pIdle.pDelay						= aDelay;
	}
	
	private void mFireParticle(String aParticle)
	{
		// Empty names are skipped.
		if (aParticle.Length > 0)
		{         
			String							lName;
			GameObject						lObjectUnInst;
            
			lName														= clGameDefs.cPREFAB_PARTICLE_PATH + aParticle;
			// Each particle prefab is instantiated once at z -50 under the playfield's particle
			// folder, so the playfield must already exist.
			lObjectUnInst 												= Instantiate(Resources.Load(lName)) as GameObject;
			
			if (lObjectUnInst != null)
			{	
				lObjectUnInst.name										= aParticle;
				lObjectUnInst.transform.parent							= clGameRefs.pPlayfield.mGetParentFolder(clGameDefs.cGAME_ELEMENT_PARTICLE);
				lObjectUnInst.transform.position						= new Vector3(0.0f, 0.0f, -50.0f);
			}
		}	
	}

	private void mFireParticles()
	{
		mFireParticle(clGameDefs.cPARTICLE_SPLASH);
        mFireParticle(clGameDefs.cPARTICLE_SPLASH_FINAL);
        
        mFireParticle(clGameDefs.cPARTICLE_COLLECT_MONEY);
		mFireParticle(clGameDefs.cPARTICLE_SKIP_TAP);
		mFireParticle(clGameDefs.cPARTICLE_SKIP_BURST);
		mFireParticle(clGameDefs.cPARTICLE_PERFECT_SPEED_BURST);

        mFireParticle(clGameDefs.cPARTICLE_HIT_MUD);
	}

	private void mCreateSoundManager()
	{
		String							lName;
		GameObject						lClone;
		
		// Every mCreate method follows this pattern: load a prefab from Resources, instantiate it,
		// name it without Unity's (Clone) suffix and register its component in clGameRefs.
		lName															= "Managers/SoundManager";
		
		lClone	 														= ((GameObject) Instantiate(Resources.Load(lName)));
		
		lClone.name														= "SoundManager";
		
		clGameRefs.pSoundManager										= lClone.GetComponent<clSoundManager>();
	}
	
	private void mCreateProfileManager()
	{
		String							lName;
		GameObject						lClone;
		
		lName															= "Managers/ProfileManager";
		
		lClone	 														= ((GameObject) Instantiate(Resources.Load(lName)));
		
		lClone.name														= "ProfileManager";
		
		clGameRefs.pProfileManager 										= lClone.GetComponent<clProfileManager>();
	}
	
	private void mCreateAdManager()
	{
		String							lName;
		GameObject						lClone;
		
		lName															= "Managers/AdManager";
		
		lClone	 														= ((GameObject) Instantiate(Resources.Load(lName)));
		
		lClone.name														= "AdManager";
		
		clGameRefs.pAdManager 											= lClone.GetComponent<clAdManager>();
	}
	
	private void mCreateGameManager()
	{
		String							lName;
		GameObject						lClone;

		lName															= "Managers/GameManager";
		
		lClone	 														= ((GameObject) Instantiate(Resources.Load(lName)));
		
		lClone.name														= "GameManager";
		
		clGameRefs.pGameManager 										= lClone.GetComponent<clGameManager>();
	}
	
	private void mCreatePlayfield()
	{
		String							lName;
		GameObject						lClone;
		
		lName															= "Playfield";
		
		lClone	 														= ((GameObject) Instantiate(Resources.Load(lName)));
		
		lClone.name														= "Playfield";
		
		clGameRefs.pPlayfield	 										= lClone.GetComponent<clPlayfield>();
	}
	
	private void mCreateNewsManager()
	{
		String							lName;
		GameObject						lClone;
		
		lName															= "Managers/NewsManager";
		
		lClone	 														= ((GameObject) Instantiate(Resources.Load(lName)));
		
		lClone.name														= "NewsManager";
		
		clGameRefs.pNewsManager	 										= lClone.GetComponent<clNewsManager>();
	}
	
	private void mLoad()
	{
		Int32							lPctInner;
		Int32							lPctOuter;

		lPctInner							= 0;        
		
        // Each call runs exactly one stage and, except for the audio stage, advances pOuter by
        // one.
        switch(pLoadStep.pOuter)
        {
            case 0:
                mCreateSoundManager();
                    pLoadStep.pOuter++;
                break;
            case 1:
                // This stage repeats until mLoadAudio reports done; the inner share is
                // pInner*10/cLOAD_AUDIO_STEP_COUNT in integer math, added to the outer 10%. For
                // example, with 4 audio steps, three calls show 10+7 = 17.
                Boolean lSoundDone = clGameRefs.pSoundManager.mLoadAudio();
                pLoadStep.pInner++;
                lPctInner							= pLoadStep.pInner * 10  / clSoundManager.cLOAD_AUDIO_STEP_COUNT;
                if (lSoundDone)
                {
                    pLoadStep.pOuter++;
                    pLoadStep.pInner = 0;
                    lPctInner							= 0;
                }
                    break;
            case 2:
			    mCreateProfileManager();
                // The playfield must exist before mFireParticles runs, because the particles are
                // parented to one of its folders.
                mCreatePlayfield();
                mFireParticles();
				pLoadStep.pOuter++;
                break;
            case 3:
                // .. data
			    clGameData.mInitiate();
                mCreateAdManager();
			    pLoadStep.pOuter++;
                // Switching to Idle after this stage leaves one frame without loading before stage
                // 4 runs.
                mSetIdleDelay(0.0f);
			    pTitleCtrl								= enTitleCtrl.Idle;
                break;
            case 4:
                mCreateNewsManager();
			    pLoadStep.pOuter++;

                mSetIdleDelay(0.0f);
                pTitleCtrl								= enTitleCtrl.Idle;
                break;
            // Stages 5 to 7 only advance the counter and load nothing.
            case 5:
                pLoadStep.pOuter++;
                break;
            case 6:
                pLoadStep.pOuter++;
			    break;
            case 7:
                pLoadStep.pOuter++;
                mSetIdleDelay(0.0f);
                pTitleCtrl								= enTitleCtrl.Idle;
                break;
            case 8:
                mCreateGameManager();
   			    pLoadStep.pOuter++;
                mSetIdleDelay(0.0f);
                pTitleCtrl								= enTitleCtrl.Idle;
                break;
            case 9:
                // Last stage: attaches the main camera script and starts the fade-out, leaving
                // pOuter at 10.
                Camera.main.gameObject.AddComponent<clMainCamera>();
                pTitleCtrl								= enTitleCtrl.FadeOut;
			    pLoadStep.pOuter++;
                break;
		}
        
        lPctOuter							= (pLoadStep.pOuter * 100) / cLOAD_STEP_COUNT;
        
		// The shown value is the outer percentage plus the audio share.
		pText.text							= (lPctOuter + lPctInner).ToString();
	}
	
	private void mLogin()
	{
		pLoginTime										+= Time.deltaTime;
		
		// Fallback that starts loading once five seconds pass without the authentication callback.
		if (pLoginTime > 5.0f)
		{
			pText.enabled								= true;
			pTitleCtrl									= enTitleCtrl.Load;
			pPrgCtrl									= enPrgCtrl.Title;
		}
	}
	
	private void mTitle()
	{
		switch(pTitleCtrl)
		{
			case enTitleCtrl.FadeIn:
				// While mFade returns true, the state stays and mFade is called again next frame;
				// false moves on to Load.
				if (!clScreenFader.mFade(-10, Color.black, 1.0f, 0.0f, 0.5f, true))
				{
					pTitleCtrl								= enTitleCtrl.Load;
				}

				if (!pSplashTitle.enabled)
				{
					pSplashTitle.enabled					= true;
					pText.enabled							= true;
				}
				
				break;
				
			case enTitleCtrl.Idle:
				pIdle.pTime 									+= Time.deltaTime;
				if (pIdle.pTime >= pIdle.pDelay)
				{
					pIdle.pTime									= 0.0f;
					pTitleCtrl 									= enTitleCtrl.Load;
				}
				break;
				
			case enTitleCtrl.Load:
				mLoad();
				break;
				
			case enTitleCtrl.FadeOut:
				// When the fade-out ends, the splash and text are hidden, pWarmUpDone is set, and
				// the loader destroys its own GameObject, which ends these Update calls.
				if (!clScreenFader.mFade(-10, Color.black, 0.0f, 1.0f, 0.5f, false))
				{
					pText.enabled							= false;
					pSplashTitle.enabled					= false;
                    clMonoBase.pWarmUpDone = true;
					pTitleCtrl								= enTitleCtrl.Null;
					pPrgCtrl								= enPrgCtrl.Null;
					Destroy (this.gameObject);
				}
				break;
		}
	}
	
	public void mGameCenterAuthenticateCallback() {
        // Acts only while still in Login, so a callback that arrives after the five-second
        // fallback does not restart loading.
        if (pPrgCtrl == enPrgCtrl.Login) {
			pText.enabled = true;
			pTitleCtrl = enTitleCtrl.Load;
			pPrgCtrl = enPrgCtrl.Title;
		} 
	}
	
	// .. mono
	void Awake()
	{
	}
	
	void Start()
	{
        pSplashTitle.texture = Resources.Load("SplashScreens/Splash_iPhone6") as Texture2D;
		
		float fW, fH, ulfrac, adjulfrac;
		fW = Camera.main.aspect;
		fH = 1f;
		ulfrac = 0.5626374f;
		// The vertical splash scale is the camera aspect divided by a fixed ratio; e.g. aspect
		// 0.75 gives a y scale of about 1.333, while x stays 1.
		adjulfrac = fW * fH / ulfrac;
		pSplashTitle.transform.position = new Vector3(0.5f, 0.5f, 0);

        pSplashTitle.transform.localScale = new Vector3(1, adjulfrac, 0);


        pSplashTitle.enabled = true;

        pText.transform.position = new Vector3(0.90f, 0.05f, 1f);
		pText.transform.localScale = new Vector3(0.17f, 0.17f, 0);
		
		pLoadStep.pOuter									= 0;
		pLoadStep.pInner									= 0;
		
		// Mobile builds initialize the leaderboard wrapper and wait in Login with title control
		// set to Null; other platforms start loading immediately.
		if (clAuxFunctions.mIsMobile())
		{	
			clGameCenterWrapper.pInstance.mInitialize();
			pTitleCtrl									= enTitleCtrl.Null;
			pPrgCtrl									= enPrgCtrl.Login;
		}
		else
		{
			pText.enabled								= true;
			pTitleCtrl									= enTitleCtrl.Load;
			pPrgCtrl									= enPrgCtrl.Title;
		}	
	}
	
	void Update() 
	{
		switch(pPrgCtrl)
		{
			case enPrgCtrl.Login:
				mLogin();
				break;
				
			case enPrgCtrl.Title:
				mTitle();
				break;
		}
	}
}
