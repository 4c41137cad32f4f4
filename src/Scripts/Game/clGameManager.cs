/*
 * Runs the game's top-level flow as a per-frame state machine: Update dispatches on pPrgCtrl, and
 * each phase steps its own sub-state, usually advancing only when the screen fade call returns
 * false. Init waits for warm-up, sets up services and fades into the main menu. Playing builds the
 * HUD and engine, then enables the engine. A game-over event records stats and sets GameOver,
 * which starts a fade-out reset that tears down the HUD and engine and then jumps to pResetTarget.
 */
using UnityEngine;
using System;

public class clGameManager : MonoBehaviour
{
	#region Constants
	private const float cGAMEOVER_TIMEOUT_INTERSTITIAL = 8.0f;
	private const float cGAMEOVER_TIMEOUT_POPMSG = 2.0f;
	#endregion
	
	#region Enumerations
	/// <summary>
	/// Update has no case for Null, Idle or Play, so in those phases it waits for an event method
	/// to change the phase.
	/// </summary>
	private enum enPrgCtrl
	{
		Null = 0,
		Init,
		Idle,
		Start,
		MainMenu,
		Play,
		Reset,
		Victory,
		GameOver,
	}
	
	private enum enStartSeq
	{
		Null = 0,
		FadeIn,
		Enter,
		PlayerControl,
	}
	
	private enum enMenuCtrl
	{
		Null = 0,
		FadeIn,
		Idle,
		FadeOut,
	}
	
	/// <summary>
	/// FadeOut, ResetData and DestroyObjs run in that order on successive frames; the remaining
	/// values are destinations copied from pResetTarget.
	/// </summary>
	private enum enResetGame
	{
		Null = 0,
		FadeOut,
		ResetData,
		DestroyObjs,
		MainMenu,
		Shop,
		PlayLevel,
	}
	#endregion
	
	#region Variables
	private bool pEnabled;
	private enPrgCtrl pPrgCtrl;
	
	private enStartSeq pStartSeq;
	private enResetGame pResetGame;
	/// <summary>
	/// Set together with pResetGame by the three reset events, always to MainMenu, Shop or
	/// PlayLevel.
	/// </summary>
	private enResetGame pResetTarget;
	private enMenuCtrl pMainMenu;
	
	private int pPopUpInterID;
	private float pDelayCounter;
	private float pDeltaTime;
	
	private bool pTutorial;
	#endregion

	public void mBannerCallback()
	{
	}
	
	#region Scripts
	/// <summary>
	/// Unlike mCreateHUD, this does not check for an existing engine; during a reset, DestroyObjs
	/// clears the old one before PlayLevel reaches here.
	/// </summary>
	private void mCreateEngine()
	{
		GameObject lObject = Instantiate(Resources.Load("Game/Engine")) as GameObject;
		lObject.name = "Engine";
		
		clGameRefs.pEngine = new clGenericHolder<clEngine>();
		clGameRefs.pEngine.mAssign(ref lObject);
	}
	
	private void mCreateHUD()
	{
		if (clGameRefs.pHUD == null)
		{
			GameObject lObject = Instantiate(Resources.Load("HUD")) as GameObject;
			
			clGameRefs.pHUD = new clGenericHolder<clHUD>();
			clGameRefs.pHUD.mAssign(ref lObject);
		}
	}
	
	private void mCreateMainMenu()
	{
		clGameRefs.pMenuManager.RequestMenuIndex(clMenuManager.SUB_IDX_MAIN_MENU);
	}
	
	private void mHoldersEnabled(bool aEnable)
	{
		clGameRefs.pHUD.pScript.mEnabled(aEnable);
	}
	
	/// <summary>
	/// The null checks let this run when either object was never created; clearing pHUD makes the
	/// next mCreateHUD build a new HUD.
	/// </summary>
	private void mHoldersDestroy()
	{
		if (clGameRefs.pHUD != null)
		{
			Destroy(clGameRefs.pHUD.pObject);
			clGameRefs.pHUD = null;
		}
		
		if (clGameRefs.pEngine != null)
		{
			Destroy(clGameRefs.pEngine.pObject);
			clGameRefs.pEngine = null;
		}
	}
	
	private void mCreateShop()
	{
		clGameRefs.pMenuManager.RequestMenuIndex(clMenuManager.SUB_IDX_SHOP);
	}
	#endregion
	
	#region GameReports
	private void mGameCenterPostScore()
	{
		long lBestScore = clGameRefs.pProfileManager.mGetScoreBest();
		string identifier = "SCORE";
		
		clGameCenterWrapper.pInstance.mReportScore(lBestScore, identifier);
	}
	#endregion
	
	#region Flow
	/// <summary>
	/// Resets the flags and sub-states and sets pPrgCtrl to Null; every caller in mGameReset
	/// overwrites the phase right afterwards.
	/// </summary>
	private void mInitiate()
	{
		pTutorial = false;
		pDelayCounter = 0.0f;
		
		pStartSeq = enStartSeq.Null;
		pResetGame = enResetGame.Null;
		pMainMenu = enMenuCtrl.Null;
		pPrgCtrl = enPrgCtrl.Null;
	}
	
	/// <summary>
	/// Idle has no case, so the menu waits there until mEventMainMenuBtPlay sets FadeOut; when that
	/// fade completes, the music stops and mPlayGame starts a run.
	/// </summary>
	private void mMainMenu()
	{
		switch (pMainMenu)
		{
		case enMenuCtrl.FadeIn:
			if (!clScreenFader.mFade(-10, Color.black, 1.0f, 0.0f, 1.0f, true)) pMainMenu = enMenuCtrl.Idle;
			break;
			
		case enMenuCtrl.FadeOut:
			if (!clScreenFader.mFade(-10, Color.black, 0.0f, 1.0f, 0.5f, false))
			{
				clGameRefs.pSoundManager.mStopMusic();
				
				pMainMenu = enMenuCtrl.Null;
				mPlayGame();
			}
			break;
		}
	}
	
	/// <summary>
	/// Picks the mode from the profile's tutorial flag and resets shared data, camera, ocean tiles
	/// and mission slots. It then builds the HUD and engine and hands over to mStartSequence, which
	/// enables the engine.
	/// </summary>
	private void mPlayGame()
	{
		pTutorial = clGameRefs.pProfileManager.mGetTutorial();
		
		clGameData.mReset();
		clGameData.pGame.pMode = (pTutorial) ? clGameData.enGameMode.Tutorial : clGameData.enGameMode.Normal;
		clGameData.pGame.pRunning = true;
		clGameRefs.pMainCamera.pScript.mReset();
		clOceanManager.instance.ResetTilesToDefaultPosition();

		if (clAuxFunctions.IsVoodooSdkAvailable())
		{
			VoodooSauce.OnGameStarted();
		}

		clMissionSystem.ResetMissionSlotsForNewRun();

		mCreateHUD();
		mCreateEngine();

		pStartSeq = enStartSeq.FadeIn;
		pPrgCtrl = enPrgCtrl.Start;
	}
	
	/// <summary>
	/// The engine is enabled on the frame after the fade-in finishes, and the phase becomes Play.
	/// </summary>
	private void mStartSequence()
	{
		switch (pStartSeq)
		{
		case enStartSeq.FadeIn:
			if (!clScreenFader.mFade(-10, Color.black, 1.0f, 0.0f, 1.0f, true)) pStartSeq = enStartSeq.PlayerControl;
			break;
			
		case enStartSeq.PlayerControl:
			clGameRefs.pEngine.pScript.mEnabled(true);
			pStartSeq = enStartSeq.Null;
			pPrgCtrl = enPrgCtrl.Play;
			break;
		}
	}
	
	/// <summary>
	/// Advances one step per frame. Example: Play Again sets the target to PlayLevel, giving
	/// FadeOut for as many frames as the fade takes, then ResetData, DestroyObjs and PlayLevel,
	/// which calls mPlayGame and lands in Start.
	/// </summary>
	private void mGameReset()
	{
		switch (pResetGame)
		{
		case enResetGame.FadeOut:
			if (!clScreenFader.mFade(-10, Color.black, 0.0f, 1.0f, 0.5f, false))
			{
				mHoldersEnabled(false);
				pResetGame = enResetGame.ResetData;
			}
			break;
			
		case enResetGame.ResetData:
			clGameData.mReset();
			clGameRefs.pSoundManager.mReset(true, true);
			clGameRefs.pMainCamera.pScript.mReset();
			clOceanManager.instance.ResetTilesToDefaultPosition();
			pResetGame = enResetGame.DestroyObjs;
			break;
			
		case enResetGame.DestroyObjs:
			mHoldersDestroy();				// Clear Engine and HUD
			
			GC.Collect();				// Collect unused objects
			pResetGame = pResetTarget;	// Move to target phase
			break;
			
		case enResetGame.MainMenu:
			mInitiate();					// Initiate parameters
			mCreateMainMenu(); 				// Create next game elements
			pMainMenu = enMenuCtrl.FadeIn;	// Move to next process
			pPrgCtrl = enPrgCtrl.MainMenu;			// Move to next process
			break;
			
		case enResetGame.Shop:
			mInitiate();					// Initiate parameters
			mCreateShop(); 					// Create next game elements
			pMainMenu = enMenuCtrl.FadeIn;	// Move to next process
			pPrgCtrl = enPrgCtrl.MainMenu;			// Move to next process
			break;
			
		case enResetGame.PlayLevel:
			mInitiate();					// Initiate parameters
			mPlayGame();					// Move to next process
			break;
		}
	}
	#endregion
	
	
	#region Actions
	private void mVictory()
	{		
		clGameRefs.pMenuManager.RequestMenuIndex(clMenuManager.SUB_IDX_GAME_OVER);	// Display Victory page
		
		pPrgCtrl = enPrgCtrl.Null;
	}
	
	/// <summary>
	/// Runs on the first Update in GameOver and starts a Play Again reset; that reset leaves
	/// GameOver, so this runs once per game over.
	/// </summary>
	private void mGameOver()
	{		
		mEventGameOverBtPlayAgain();
	}
	
	
	/// <summary>
	/// The id is cleared after dismissing so the same popup is not dismissed twice.
	/// </summary>
	private void mRequestGameOverMenu()
	{
		Debug.Log ("mRequestGameOverMenu");
		if (pPopUpInterID > 0) 
		{
			clGameRefs.pMenuManager.pPopupManager.RequestDismissPopUp(pPopUpInterID);
			pPopUpInterID = 0;
		}
		clGameRefs.pMenuManager.RequestMenuIndex(clMenuManager.SUB_IDX_GAME_OVER);	// Display Game Over page
		
		pPrgCtrl = enPrgCtrl.Null;
	}

	
	/// <summary>
	/// Requests the menu only when the flow is Idle, no run is active and the game-over menu is not
	/// already showing, so repeat calls do not ask again. It then logs every GameObject's name.
	/// </summary>
	public void mShowGameResults()
	{
		// if the game has finished and no popup has been requested then do it here.


		if (pPrgCtrl == enPrgCtrl.Idle && 
			clGameData.pGame.pRunning == false && 
			clGameRefs.pMenuManager.activeSubMenuIndex != clMenuManager.SUB_IDX_GAME_OVER) {
			
			mRequestGameOverMenu();
		}
		GameObject[] gos = FindObjectsOfType(typeof(GameObject)) as GameObject[];  
		foreach( var go in gos ) 
		{
			Debug.Log("展示控件name："+go.gameObject.name);
		}
	}
	#endregion
	
	
	#region Events
	public void mEventPlayerPoints()
	{
		clGameRefs.pHUD.pScript.mUpdateValues();
	}
	
	public void mEventPlayerTokens()
	{
		clGameData.pProperties.pTokens += 1;
		clGameRefs.pHUD.pScript.mUpdateValues();
	}
	
	public void mEventBtTutorial()
	{
		clGameRefs.pMenuManager.RequestMenuIndex(clMenuManager.SUB_IDX_TUTORIAL);
	}
	
	public void mEventMainMenuBtPlay()
	{
		clGameRefs.pMenuManager.RequestClearMenu();
		pMainMenu = enMenuCtrl.FadeOut;
	}
	
	/// <summary>
	/// Saves the profile only when the incremented games-played count is exactly 10 or 100, sending
	/// a milestone event with it; other counts, such as 11, neither send nor save here. The run is
	/// then stopped, the HUD hidden and the phase set to GameOver, so the next Update starts the
	/// replay reset.
	/// </summary>
	public void mEventPlayerGameOver()
	{
		Debug.Log ("mEventPlayerGameOver ");
		clGameRefs.pProfileManager.mIncGamesPlayed ();
		long gameCount = clGameRefs.pProfileManager.mGetGamesPlayed ();

		if (gameCount == 10) {
			VoodooSauce.TrackTenjinCustomEvent ("10_games_played");
			clGameRefs.pProfileManager.mSaveData ();

		} else if (gameCount == 100) {
			VoodooSauce.TrackTenjinCustomEvent ("100_games_played");
			clGameRefs.pProfileManager.mSaveData ();
		}
		
		clGameData.pGame.pRunning = false;
		clGameRefs.pHUD.pScript.mHide();
		
		// Game Center
		mGameCenterPostScore();
		
		// Voodoo Event
		if (clAuxFunctions.IsVoodooSdkAvailable())
		{
			VoodooSauce.OnGameFinished(clGameData.pProperties.pPoints);
		}

		pDelayCounter = 0.0f;
		pPrgCtrl = enPrgCtrl.GameOver;

		// Can now activate idle missions for the new game
		clIdleManager.GetInstance().ResetForNewRun();
		
		// Evaluate mission slots completion (at end of match and after
		// idle slots mission are activated for the NEXT run)
		clMissionSystem.EvaluateMissionSlotsCompletion();

	}
	
	/// <summary>
	/// The three reset events differ only in pResetTarget; this one ends by rebuilding the main
	/// menu, which mMainMenu then fades in.
	/// </summary>
	public void mEventGameOverBtMainMenu()
	{
		Debug.Log ("mEventGameOverBtMainMenu ");

		pResetGame = enResetGame.FadeOut;
		pResetTarget = enResetGame.MainMenu;
		pPrgCtrl = enPrgCtrl.Reset;
	}
	
	public void mEventBtShop()
	{
		pResetGame = enResetGame.FadeOut;
		pResetTarget = enResetGame.Shop;
		pPrgCtrl = enPrgCtrl.Reset;
	}
	
	public void mEventGameOverBtPlayAgain()
	{
		Debug.Log ("mEventGameOverBtPlayAgain ");
		pResetGame = enResetGame.FadeOut;
		pResetTarget = enResetGame.PlayLevel;
		pPrgCtrl = enPrgCtrl.Reset;
	}
	#endregion
	
	#region Unity Functions
	/// <summary>
	/// Registered in Awake so the holder exists before Start methods that read it, such as
	/// clHUD.Start.
	/// </summary>
	private void Awake()
	{
		clGameRefs.pMainCamera = new clGenericHolder<clMainCamera>();
		
		GameObject lObject = Camera.main.gameObject;
		clGameRefs.pMainCamera.mAssign(ref lObject);
	}

	void Start()
	{
		clGameRefs.pGameManager = transform.GetComponent<clGameManager>();
		
		pEnabled = true;
		pPrgCtrl = enPrgCtrl.Init;
	}
	
	private void Update()
	{
		if (pEnabled)
		{
			pDeltaTime = Time.deltaTime;
			
			switch (pPrgCtrl)
			{
			// Init is set only in Start, so this setup runs once, on the first frame after warm-up
			// is done.
			case enPrgCtrl.Init:
				if (!clMonoBase.pWarmUpDone) break;
				clGameRefs.pAdManager.mShowBanner(mBannerCallback);
				clGameRefs.pMenuManager.Initialize();
				clGameRefs.pSoundManager.mLoadInitAudio();

				clGameCenterWrapper.pInstance.mInitialize();
				pMainMenu = enMenuCtrl.FadeIn;
				pPrgCtrl = enPrgCtrl.MainMenu;
				break;
				
			case enPrgCtrl.MainMenu: mMainMenu(); break;
			case enPrgCtrl.Start: mStartSequence(); break;
			case enPrgCtrl.Reset: mGameReset(); break;
			case enPrgCtrl.Victory: mVictory(); break;
			case enPrgCtrl.GameOver: 
				mGameOver();
				break;
			}
		}

	}
	#endregion
	
}
