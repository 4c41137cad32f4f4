/*
 * Drives the main-menu panel. Start prepares the one-time scene objects, the sound icon and the
 * optional water loop, and the notification handlers react to the panel's buttons. Three pivots
 * spring in and out together, and most handlers pass the work to shared managers through
 * clGameRefs. The static helpers check connectivity and open the rating page, and need no
 * instance.
 */
using UnityEngine;


public class clSubMain : clSubMenu
{
    public enum enDirection { Null = 0, Forward, Backward };

    [Header("Pivots")]
    public clMenuPositionComponent pMainPivot;

    public clMenuPositionComponent pTopPivot;

    // Top right button container
    // (shop, gear, states, etc;)
    public clMenuPositionComponent pTopRightPivot;

    [Header("Share")]
    public Texture2D         gameIconShare;

    [Header("Shop")]
    public clMenuScaler     shopScaler;

    [Header("Sound")]
    public SpriteRenderer    srSoundIcon;
    public Sprite            sprSoundOn;
    public Sprite            sprSoundOff;

    private bool     ballAvailableToUnlock;
    /// <summary>
    /// Counts sound-button presses, wrapping back to 0 on the tenth, so it stays within 0-9.
    /// </summary>
    private int      pCheatCount;

    [Header("Delayed Managers")]
    // prefab for the ocean manager which will be born only when the user first enters the main menu (and not on the loadscreen) 
    public GameObject oceanManagerPrefab;
    public GameObject shopAssetsPrefab;

	  public GameObject btnGameCenter;

    /// <summary>
    /// Cleared when play is pressed and set back to true each time this menu's Start runs.
    /// </summary>
    public static bool      allowShowNewsfeed;
    /// <summary>
    /// Static, so it keeps its value across scene reloads. The camera component and the two delayed
    /// prefabs are created only on the first Start in a run, and the flag is set before they are
    /// created.
    /// </summary>
    public static bool 		addedScriptToMainCamera;
    void Start()
    {
        // this has to be here because clMain issues a SetActive(true) call on this game object
        // as soon as the  level has ended.
        btnGameCenter.SetActive(false);
        
        clIdleManager.GetInstance().LoadData();
        
      if(pMainPivot == null)
      {
        Debug.Log("ERROR: Main Pivot is null");
      }

      allowShowNewsfeed = true;

      // Sets the icon to match the sound manager's current capability before any button press.
      UpdateSoundVisualState();
      
      // add the main camera component, if not yet present
      if(!addedScriptToMainCamera)
      {
		  addedScriptToMainCamera = true;

      	Camera.main.gameObject.AddComponent<clMainCamera>();

      	Instantiate(oceanManagerPrefab);
        Instantiate(shopAssetsPrefab);    	
      }

      // The water loop starts, looping, only when the A/B test enables it.
      if(clAbTests.SoundLoops())
      {
	      clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_WATER_LOOP, true);         	
      }

    }        
    
    void Update()
    {    
    }      
    
    public override void SpringInComponents()
    {
      // All three pivots move with zero delay, so the main block, top bar and top-right buttons
      // travel together.
      pMainPivot.SpringToShowingPosition(0);      
      pTopPivot.SpringToShowingPosition(0);      
      pTopRightPivot.SpringToShowingPosition(0);      
    }
    
    public override void SpringOutComponents() 
    {
      pMainPivot.SpringToHiddenPosition(0);                
      pTopPivot.SpringToHiddenPosition(0);                
      pTopRightPivot.SpringToHiddenPosition(0);                
    }    
    
    public override void RegisterObservers()
    {   
	    // call the base class version
	    base.RegisterObservers();	     
	     
      // UnRegisterObservers removes the same twelve names; keep the two lists paired.
      clNotificationCenter.AddObserver(this, "NTF_BTN_PLAY");        

		  clNotificationCenter.AddObserver(this, "NTF_BTN_LIKE");		  
		  clNotificationCenter.AddObserver(this, "NTF_BTN_TUTORIAL");		  
		  clNotificationCenter.AddObserver(this, "NTF_BTN_RATE_APP");		  
		  clNotificationCenter.AddObserver(this, "NTF_BTN_SHOP");		  
		  clNotificationCenter.AddObserver(this, "NTF_BTN_GAME_CENTER");		  
		  clNotificationCenter.AddObserver(this, "NTF_BTN_SOUND");		        
		  clNotificationCenter.AddObserver(this, "NTF_SUB_MAIN_STATS");		        		  

		  clNotificationCenter.AddObserver(this, "NTF_PUSH_NOTIFICATION_POPUP");		  		  
		  
		  clNotificationCenter.AddObserver(this, "NTF_BTN_SETTINGS");		  		  
      clNotificationCenter.AddObserver(this, "NTF_DBG_HEYZAP_SUITE");		  
      clNotificationCenter.AddObserver(this, "NTF_DBG_PUSH_NOTIFICATION");		  		  
    }
    
    public override void UnRegisterObservers()
    {
	    // call the base class version
	    base.UnRegisterObservers();	     
	     
      clNotificationCenter.RemoveObserver(this, "NTF_BTN_PLAY");
		  clNotificationCenter.RemoveObserver(this, "NTF_BTN_LIKE");
		  clNotificationCenter.RemoveObserver(this, "NTF_BTN_TUTORIAL");
		  clNotificationCenter.RemoveObserver(this, "NTF_BTN_RATE_APP");
		  clNotificationCenter.RemoveObserver(this, "NTF_BTN_SHOP");
		  clNotificationCenter.RemoveObserver(this, "NTF_BTN_GAME_CENTER");
		  clNotificationCenter.RemoveObserver(this, "NTF_BTN_SOUND");
		  clNotificationCenter.RemoveObserver(this, "NTF_SUB_MAIN_STATS");		
		  		  
		  clNotificationCenter.RemoveObserver(this, "NTF_PUSH_NOTIFICATION_POPUP");

		  clNotificationCenter.RemoveObserver(this, "NTF_BTN_SETTINGS");		  		  

      clNotificationCenter.RemoveObserver(this, "NTF_DBG_HEYZAP_SUITE");		  
      clNotificationCenter.RemoveObserver(this, "NTF_DBG_PUSH_NOTIFICATION");		  
    }

    public void NTF_DBG_HEYZAP_SUITE()
    {
    }
    
    public void NTF_BTN_SOUND()
    {       
      // CHEAT CODE -----------------------
      pCheatCount++;

      if(pCheatCount >= 10)
      {
        pCheatCount = 0;        
      }
      //-----------------------------------    
      mChangeAudioSetting();

      // Refreshed after the change so the icon matches the capability the sound manager now
      // reports.
      UpdateSoundVisualState();      
    }

    private void mChangeAudioSetting()
    {
      // Both sound and music are switched on. The sound capability is then read back to choose
      // between a click plus the water loop, or stopping sound.
      clGameRefs.pSoundManager.mSetSoundCapabilities(true);
      clGameRefs.pSoundManager.mSetMusicCapabilities(true);
      
      // play a nice sound if sound was turned on
      if(clGameRefs.pSoundManager.mGetSoundCapabilities() == true)
      {
        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CLICK_TAP);            
      	// The loop is started only if the A/B test allows it and it is not already playing, so a
      	// running loop is not started again.
      	if(clAbTests.SoundLoops() && !clGameRefs.pSoundManager.mIsSoundPlaying(clGameDefs.cSOUND_WATER_LOOP))
      	{
      		
	      	clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_WATER_LOOP, true);
	    }
      }
      else
      { 
        clGameRefs.pSoundManager.mStopSound();        
      }
    }

    public void NTF_BTN_GAME_CENTER()
    {    
    	clGameCenterWrapper.pInstance.mShowLeaderboard();
    }       
    
    public void NTF_BTN_PLAY()
    {
      // Stays false until this menu's Start runs again.
      allowShowNewsfeed = false;    
    	clGameRefs.pGameManager.mEventMainMenuBtPlay();    		
    }       
    
    public void NTF_BTN_LIKE()
    {
      // verify internet - show popup if none
      if(VerifyInternetWithFeedbackPopup())
      {	    
		    clAndroidTools.mCallFacebook();
	    }
    }    
    
    public static bool GetIsNewRateSystem()
    {
    	return false;
    }

    public static void ExecuteRateApp()
    {
      // Opens the rating URL and stores a rate value of 1 in the profile. Being static, it can be
      // called without a menu instance.
      Application.OpenURL(clGameDefs.cRATE_APP_URL_ADR);

      clGameRefs.pProfileManager.mSetRate(1);
    }

    public void NTF_BTN_RATE_APP()
    {
    	ExecuteRateApp();    	    
    }

    public void NTF_BTN_TUTORIAL()
    {        
    }
    
    // act as a wrapper for launching the particles while combining the launch transform
    protected void mFireParticle(string aParticle, Vector3 aPosition, Transform theParent)
    {
      // Empty names are skipped. Otherwise the prefab is loaded from the particle resource path
      // plus the name. The position is set as localPosition after parenting, so it is relative to
      // theParent.
      if(aParticle.Length > 0)
      {
        string pFileParticleLoadString = clGameDefs.cPREFAB_PARTICLE_PATH + aParticle;

        GameObject pCreatedParticle = Instantiate((Resources.Load(pFileParticleLoadString))) as GameObject;
  
        if(pCreatedParticle != null)
        {
	        // rename it for debugging sanity
	        pCreatedParticle.name = aParticle;
	      
          pCreatedParticle.transform.parent        = theParent;
          pCreatedParticle.transform.localPosition = aPosition;
        }
      }
    }        

    public void NTF_BTN_SETTINGS()
    {
       clGameRefs.pMenuManager.RequestMenuIndex(clMenuManager.SUB_IDX_OPTIONS);
    }

    public static bool VerifyInternetWithFeedbackPopup()
    {
      // When clAndroidTools reports no connection, shows an OK popup with localized error texts
      // and returns false. VerifyInternetNoPopup below makes the same check without the popup.
      if(clAndroidTools.mIsConnected() == false)
      {
        clGameRefs.pMenuManager.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_OK_A,
                                       clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx],
                                       clLocStrings.cLST_POPUP_MSG_NO_INTERNET[clGameData.pLocalization.pLanguageIdx],
                                       clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx],
                                       string.Empty, true);                                       
 
        return false;
      }
      
      return true;
    }

    public static bool VerifyInternetNoPopup()
    {
      if(clAndroidTools.mIsConnected() == false)
      {
        return false;
      }
      
      return true;
    }

    public void UpdateSoundVisualState()
    {
      // +--------------------------------------+
      // |               SOUND STATUS SPRITE SET|
      // +--------------------------------------+                
      bool pSoundStatus = clGameRefs.pSoundManager.mGetSoundCapabilities();
      
      if(pSoundStatus == true)
      {
        srSoundIcon.sprite = sprSoundOn;
      }
      else 
      {
        srSoundIcon.sprite = sprSoundOff;        
      }

    }    
}
