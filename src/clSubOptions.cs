/*
 * Drives the options submenu: it shows the sound icon, reacts to settings and debug buttons, and
 * hands control back to the idle game or the main menu when closed. Buttons reach it through
 * clNotificationCenter, and each registered notification name has a public callback of the same
 * name here. The willExit flag, once set by the back button, makes the sound and tutorial
 * callbacks ignore further presses. pCheatCount is shared by the sound, tutorial and leaderboard
 * callbacks, and ten sound taps open a debug popup whose notifications adjust levels, tokens,
 * languages, cohorts and missions.
 */
using UnityEngine;

public class clSubOptions : clSubMenu
{
    /// <summary>
    /// Counts sound-button taps toward the debug popup; the tutorial reset also adds to it and the
    /// leaderboard button sets it back to zero.
    /// </summary>
    private int pCheatCount;

    public clMenuPositionComponent pMainPivot;

    [Header("Sound")]

    public SpriteRenderer srSoundIcon;
    public Sprite sprSoundOn;
    public Sprite sprSoundOff;

    public SpriteRenderer btnQuality;

    public TextMesh txtCopyright;

    public TextMesh txtLocTitle;
    public TextMesh txtLocRestorePurchases;
    public TextMesh txtLocLanguageButton;

    public GameObject btnNoAds;

    public GameObject btnPrivacy;

    public GameObject btnGameCenter;

    public GameObject btnRestore;
    
    //PRIVATE

    bool willExit = false;

//utility
	void mChangeAudioSetting()
	{
        // Sound and music are both switched on before the check, so the branch below follows
        // whatever the sound manager reports after that.
        clGameRefs.pSoundManager.mSetSoundCapabilities(true);
        clGameRefs.pSoundManager.mSetMusicCapabilities(true);

        if(clGameRefs.pSoundManager.mGetSoundCapabilities())
        {
			clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CLICK_TAP);

            // The water loop is started only when the A/B test enables loops and it is not already
            // playing, so repeated taps do not stack a second loop.
            if (clAbTests.SoundLoops() && !clGameRefs.pSoundManager.mIsSoundPlaying(clGameDefs.cSOUND_WATER_LOOP))
                clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_WATER_LOOP, true);
        }
        else
		{
			clGameRefs.pSoundManager.mStopSound();
		}
	}

    void mChangeTutorialSetting()
    {
        // This shares the sound-tap counter, so tutorial resets also bring the debug popup closer.
        pCheatCount++;
        
        clGameRefs.pProfileManager.mSetTutorial(true);
        // The tutorial flag is written to the profile at once, so it persists even if the menu
        // closes before any other save.
        clGameRefs.pProfileManager.mSaveData();
    }

    

    private void Start()
    {
        Debug.Log("into kd add clSubOptions Start ");
        // Each new options screen starts counting toward the ten taps from zero.
        pCheatCount = 0;

        txtCopyright.text = "";
        
        // The icon is synced with the current sound state before any button is pressed.
        UpdateSoundVisualState();
        SetQualityState();

        // The leaderboard and restore buttons are hidden on every start, whatever the platform.
        btnGameCenter.SetActive(false);

        btnRestore.SetActive(false);


        //Notificar al interface, que refresque el estatus de freeBtu
        clInterface.freeBtu = false;


        // Random.Range with int bounds excludes 10, so values 0 and 1 of the ten possible make the
        // Java static call run on about 2 in 10 starts.
        int rnd = Random.Range(0, 10);
        if (rnd < 2)
        {
            using (AndroidJavaClass javaClass = new AndroidJavaClass("org.roid.sharp.ILBridge"))
            {
                javaClass.CallStatic("mediaLoadNative");
            }
        }
    }

    void UpdateMenuLanguage()
    {
        // The interface is refreshed only when the engine script and its interface exist.
        if (clGameRefs.pEngine.pScript != null && clGameRefs.pEngine.pScript.theInterface != null)
        {
            clGameRefs.pEngine.pScript.theInterface.UpdateLanguage();
            clGameRefs.pEngine.pScript.theInterface.UpdateTopPivotData();
        }
    }


#region Menu Component Animations
    public override void SpringInComponents()
    {
        pMainPivot.SpringToShowingPosition();
    }

    public override void SpringOutComponents()
    {
        pMainPivot.SpringToHiddenPosition();
    }
#endregion

#region Notification System
    /// <summary>
    /// Every name added here has a matching removal in UnRegisterObservers; a name added without a
    /// removal would stay registered.
    /// </summary>
    public override void RegisterObservers()
    {
        base.RegisterObservers();

        clNotificationCenter.AddObserver( this, "NTF_BTN_SOUND" );
        clNotificationCenter.AddObserver( this, "NTF_MUSIC_BTN" );
        clNotificationCenter.AddObserver( this, "NTF_BACK_BTN_PRESSED" );
        clNotificationCenter.AddObserver( this, "NTF_RESET_TUTORIAL_BTN" );
        clNotificationCenter.AddObserver( this, "NTF_QUALITY_BTN" );
        clNotificationCenter.AddObserver( this, "NTF_BTN_GAME_CENTER" );
        clNotificationCenter.AddObserver( this, "NTF_BTN_PRIVACY" );
        
        clNotificationCenter.AddObserver( this, "NTF_DBG_LVL_UP" );
        clNotificationCenter.AddObserver( this, "NTF_DBG_LVL_DN" );
        clNotificationCenter.AddObserver( this, "NTF_DBG_LVL_UP5" );
        clNotificationCenter.AddObserver( this, "NTF_DBG_LVL_DN5" );
        clNotificationCenter.AddObserver( this, "NTF_DBG_MONEY1000" );
        clNotificationCenter.AddObserver( this, "NTF_DBG_MONEY10K" );
        clNotificationCenter.AddObserver( this, "NTF_DBG_CHAR_UNLOCK" );
        clNotificationCenter.AddObserver( this, "NTF_DBG_LANG" );
        clNotificationCenter.AddObserver( this, "NTF_DBG_COHORTS" );
        clNotificationCenter.AddObserver( this, "NTF_DBG_NEXT_MISSION" );
    }

    public override void UnRegisterObservers()
    {
        base.UnRegisterObservers();

        clNotificationCenter.RemoveObserver( this, "NTF_BTN_SOUND" );
        clNotificationCenter.RemoveObserver( this, "NTF_MUSIC_BTN" );
        clNotificationCenter.RemoveObserver( this, "NTF_BACK_BTN_PRESSED" );
        clNotificationCenter.RemoveObserver( this, "NTF_RESET_TUTORIAL_BTN" );
        clNotificationCenter.RemoveObserver( this, "NTF_QUALITY_BTN" );
        clNotificationCenter.RemoveObserver( this, "NTF_BTN_GAME_CENTER" );
        clNotificationCenter.RemoveObserver( this, "NTF_BTN_PRIVACY" );
    
        clNotificationCenter.RemoveObserver( this, "NTF_DBG_LVL_UP" );
        clNotificationCenter.RemoveObserver( this, "NTF_DBG_LVL_DN" );
        clNotificationCenter.RemoveObserver( this, "NTF_DBG_LVL_UP5" );
        clNotificationCenter.RemoveObserver( this, "NTF_DBG_LVL_DN5" );
        clNotificationCenter.RemoveObserver( this, "NTF_DBG_MONEY1000" );
        clNotificationCenter.RemoveObserver( this, "NTF_DBG_MONEY10K" );
        clNotificationCenter.RemoveObserver( this, "NTF_DBG_CHAR_UNLOCK" );
        clNotificationCenter.RemoveObserver( this, "NTF_DBG_LANG" );
        clNotificationCenter.RemoveObserver( this, "NTF_DBG_COHORTS" );
        clNotificationCenter.RemoveObserver( this, "NTF_DBG_NEXT_MISSION" );
    }
#endregion

    /// <summary>
    /// The icon reflects the sound setting only; music state is not shown.
    /// </summary>
    public void UpdateSoundVisualState()
    {
        if(clGameRefs.pSoundManager.mGetSoundCapabilities())
        {
            srSoundIcon.sprite = sprSoundOn;
        }
        else
        {
            srSoundIcon.sprite = sprSoundOff;
        }
    }

    public void SetQualityState()
    {
    }

#region Notification Callbacks
    public void NTF_BACK_BTN_PRESSED()
    {
        // After the first back press, repeated presses do nothing because willExit is never
        // cleared in this class.
        if(willExit)
        {
            return;
        }

        willExit = true;

        SpringOutComponents();
        // Without a running engine there is no idle scene to restore, so the main menu is
        // requested instead.
        if (clGameRefs.pEngine == null)
        {
            clMenuManager.GetInstance().RequestMenuIndex(clMenuManager.SUB_IDX_MAIN_MENU);
            return;
        }
        // The hand, precision display and idle interface are restored before the menu stack is
        // cleared.
        clGameRefs.pEngine.pScript.handManager.ShowHand();

        clGameRefs.pEngine.pScript.precision.IdleStateShow();

        //Se muestra la interfaz principal
        clGameRefs.pEngine.pScript.theInterface.ShowIdleInterface();

        clMenuManager.GetInstance().RequestClearMenu();
    }

    public void NTF_BTN_SOUND()
    {
        if(willExit)
        {
            return;
        }

        pCheatCount++;

        // On the tenth tap the counter returns to 0 and the debug popup opens; the tap still
        // toggles audio below.
        if(pCheatCount == 10)
        {
            pCheatCount = 0;

            clMenuManager.GetInstance().pPopupManager.RequestPopupOK( clPopupManager.POPUP_ID_DEBUG_FEATURES, string.Empty, "DEBUG", "CLOSE", string.Empty );
        }

        mChangeAudioSetting();
        UpdateSoundVisualState();
    }

    public void NTF_RESET_TUTORIAL_BTN()
    {
        if(willExit)
        {
            return;
        }

        mChangeTutorialSetting();
        // The message text is fixed, while the OK label is chosen by the current language index.
        clGameRefs.pMenuManager.pPopupManager.RequestPopupOK( clPopupManager.POPUP_ID_OK_A, string.Empty, "the tutorial will show\nnext time you play", clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], null);

    }

    public void NTF_DBG_LANG()
    {
        // The language index is set to the value named by cLANGUAGE_IDX_CN_T, saved to
        // preferences, and the menu text is then refreshed.
        clGameData.pLocalization.pLanguageIdx = clGameData.cLANGUAGE_IDX_CN_T;
        clGameRefs.pProfileManager.mSetPrefsLanguage(clGameData.pLocalization.pLanguageIdx);
        UpdateMenuLanguage();
    }

    public void NTF_QUALITY_BTN()
    {
        SetQualityState();
    }
    
    public void NTF_BTN_GAME_CENTER()
    {
        // Opening the leaderboard restarts the tap count toward the debug popup.
        pCheatCount = 0;

        clGameCenterWrapper.pInstance.mShowLeaderboard();
    }

    void DEBUG_BounceLevel( int val)
    {
        // Each level is clamped to 0..cMAX_LEVEL, so a level of 2 with val -5 ends at 0 rather
        // than -3.
        clIdleManager.GetInstance().strengthLevel = Mathf.Clamp(clIdleManager.GetInstance().strengthLevel + val, 0, clIdleManager.cMAX_LEVEL);
        clIdleManager.GetInstance().speedLevel = Mathf.Clamp(clIdleManager.GetInstance().speedLevel + val, 0, clIdleManager.cMAX_LEVEL);
        clIdleManager.GetInstance().skippingLevel =  Mathf.Clamp(clIdleManager.GetInstance().skippingLevel + val, 0, clIdleManager.cMAX_LEVEL);
        clIdleManager.GetInstance().offlineLevel =  Mathf.Clamp(clIdleManager.GetInstance().offlineLevel + val, 0, clIdleManager.cMAX_LEVEL);
        // Reusing the money event makes the interface redraw the new level values.
        clGameRefs.pEngine.pScript.theInterface.EventPlayerReceivedMoney();
    }
    
    public void NTF_DBG_LVL_DN()
    {
        DEBUG_BounceLevel(-1);
    }

    public void NTF_DBG_LVL_DN5()
    {
        DEBUG_BounceLevel(-5);
    }

    public void NTF_DBG_LVL_UP()
    {
        DEBUG_BounceLevel(1);
    }

    public void NTF_DBG_LVL_UP5()
    {
        DEBUG_BounceLevel(5);
    }

    public void NTF_DBG_MONEY1000()
    {
        // Tokens are added through the profile manager, then the interface is told to refresh its
        // money display.
        clGameRefs.pProfileManager.mAddShopTokens(1000);
        clGameRefs.pEngine.pScript.theInterface.EventPlayerReceivedMoney();
    }

    public void NTF_DBG_MONEY10K()
    {
        clGameRefs.pProfileManager.mAddShopTokens(10000);
        clGameRefs.pEngine.pScript.theInterface.EventPlayerReceivedMoney();
    }

    public void NTF_DBG_CHAR_UNLOCK()
    {
        clShopAssets.UnlockAllStones();
    }

    public void NTF_DBG_COHORTS()
    {
        // The cohort state is flipped, and the mission system follows the new value below.
        clAbTests.SetAllDebugCohortsState(!clAbTests.debugCohortsAreActive);

        // Missions turn back on only when cohorts became active and there is still a mission left;
        // otherwise they are disabled and their notifications ignored.
        if (clAbTests.debugCohortsAreActive && clMissionSystem.GetInstance().GetCurrentMissionID() < clMissionDefs.MISSION_COUNT)
        {
            clMissionSystem.disableSystem = false;
            clMissionSystem.ignoreMissionNotifications = false;
            // The fourth settings button is shown here; the else branch leaves it as it was.
            clGameRefs.pEngine.pScript.theInterface.tcSettingsButtons[3].gameObject.SetActive(true);
        }
        else
        {
            clMissionSystem.disableSystem = true;
            clMissionSystem.ignoreMissionNotifications = true;
        }

        // Bend settings are reapplied after the cohort change.
        clBendOverride.GetInstance().UpdateBendSettings();
    }

    public void NTF_DBG_NEXT_MISSION()
    {
        // Once every mission is done there is nothing to advance.
        if (clMissionSystem.GetInstance().GetCurrentMissionID() >= clMissionDefs.MISSION_COUNT)
            return;

        // Completed and unlocked missions advance, a locked one is unlocked, and any other state
        // changes nothing except the slot reload below.
        int slotState = clMissionSystem.GetInstance().GetMissionSystemSlotState();
        if (slotState == clMissionSystem.cMISSION_STATE_COMPLETED)
        {
            clMissionSystem.GetInstance().MoveToNextMission(true);
        }
        else if (slotState == clMissionSystem.cMISSION_STATE_LOCKED)
        {
            clMissionSystem.UnlockCurrentMission();
        }
        else if (slotState == clMissionSystem.cMISSION_STATE_UNLOCKED)
        {
            clMissionSystem.GetInstance().MoveToNextMission(true);
        }

        // The slot is reloaded in every case, so the display matches the new mission state.
        clMissionSystem.ReloadMissionSlot();
    }


    public void NTF_BTN_PRIVACY()
    {
    }

    public void onSettingsClosed()
    {
        Debug.Log("onSettingsClosed");
    }
#endregion
}
