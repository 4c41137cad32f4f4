/*
 * Drives the idle-menu interface: four upgrade tabs (strength, speed, skipping, offline), the
 * settings, shop, no-ads and mission buttons, the top panel with currency, best score and
 * objective, and the in-run distance gauge. Init registers observers with clNotificationCenter
 * under names that match the public NTF_ methods, and Finish removes the same names, so the two
 * must be called as a pair. ActivateTab is the central refresh: it writes the tab texts and
 * colours, decides the upgrade button's state and refreshes the warning tabs, and it runs again
 * after money changes, upgrades and button re-enables. The static videoUpgrade record outlives
 * instances: EvaluateFreeVideoUpgrade, run from Start, steps a small state machine that may offer
 * one tab a free upgrade through a rewarded video, and ActivateTab, UpdateWarningTabs and
 * NTF_BTN_UPGRADE all read it. SetupProgressPivotData resets the per-run gauge state, and
 * UpdateProgress then advances it with the player's distance.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class clInterface : MonoBehaviour
{
	// -----------------------------------------------
	public const int cTAB_STRENGTH = 0;
	public const int cTAB_SPEED = 1;
	public const int cTAB_SKIPPING = 2;
	public const int cTAB_OFFLINE = 3;
	/// <summary>
	/// The tab indices 0..3 index warningTabs and form the suffix of the "NTF_ACTIVATE_TAB_"
	/// notification names, so they must stay in step with NTF_ACTIVATE_TAB_0..3; TAB_COUNT bounds
	/// the search for an upgradable tab in EvaluateFreeVideoUpgrade.
	/// </summary>
	public const int TAB_COUNT = 4;
	/// <summary>
	/// Indexes into tcSettingsButtons; the mission index is used to hide that button and to place
	/// the daily-challenge flash particle.
	/// </summary>
	public const int cSETTINGS_BTN_SETTINGS = 0;
	public const int cSETTINGS_BTN_SHOP = 1;
	public const int cSETTINGS_BTN_NOADS = 2;
	public const int cSETTINGS_BTN_MISSION = 3;
	[Header("Color")]
	public Color colorTabStrenght;
	public Color colorTabSpeed;
	public Color colorTabSkipping;
	public Color colorTabOffline;
	public Color colorGreyButton;
	public Color colorGaugeTargetReached;
	[Header("Pivots")]
	public clMenuPositionComponent pivotBottom;
	public clMenuPositionComponent pivotTop;
	public clMenuPositionComponent pivotProgress;
	[Header("Tab Buttons")]
	public clMenuTouchComponent[] tcTabButtons;
	public clMenuTouchComponent tcBtnUpgrade;
	public clMenuTouchComponent[] tcSettingsButtons;
	[Header("Tab Sprites")]
	public SpriteRenderer srUpgradeButton;
	public SpriteRenderer srBaseBar;
	[Header("Tab Icons")]
	public GameObject icoUpgradeMoney;
	public GameObject icoUpgradeVideo;
	[Header("Tab Warnings")]
	public GameObject[] warningTabs;
	[Header("Tab Texts")]
	public TextMeshPro txtTabTitle;
	public TextMeshPro txtTabLevel;
	public TextMeshPro txtTabDesc;
	public TextMeshPro txtTabUpgradeCost;
	public TextMeshPro txtCurrency;
	public TextMeshPro txtBest;
	public TextMeshPro txtObjective;
	[Header("Progress")]
	public Transform transformBestLocator;
	public clMenuGauge gaugeProgress;
	public SpriteRenderer srGaugeSprite;
	public TextMeshPro txtProgressCurrent;
	public TextMeshPro txtProgressTarget;
	public Transform transformProgressMinPos;
	public Transform transformProgressMaxPos;
	/// <summary>
	/// Set the first time UpdateProgress reaches the target in a run, so the target sound and the
	/// gauge recolour happen once; SetupProgressPivotData clears it.
	/// </summary>
	public bool progressTargetReached;
	[Header("No Ads")]
	public GameObject noAdsRoot;
	public TextMeshPro txtNoAds;
	public GameObject bannersBase;
	[Header("Missions")]
	public GameObject missionWarningTab;
	// Internal Progress Params ----------------------
	private bool newHighScoreReached;
	/// <summary>
	/// Best score captured when the run's progress is set up, so mid-run comparisons use the
	/// pre-run best even if the profile changes during the run.
	/// </summary>
	private int bestScoreValue;
	/// <summary>
	/// Id of the spinner popup opened by FireLockPopup, kept so the video reward callback can
	/// dismiss that popup.
	/// </summary>
	private int pPopUpInterID;

	// static data
	public static int activeTab = clInterface.cTAB_STRENGTH;
	/// <summary>
	/// Starts with target tab -1, counter 0 and state 0 (counting); -1 matches no tab index, so no
	/// tab offers a free upgrade until the state machine picks one.
	/// </summary>
	public static stVideoUpgrade videoUpgrade = new stVideoUpgrade(-1,0,0);
	/// <summary>
	/// Consumed and cleared once in Init when the mission system is on.
	/// </summary>
	public static bool requestDailyRewardPopup = false;
	public static bool freeBtu;

	// -----------------------------------------------------------------------------------
	public struct stVideoUpgrade
	{
		/// <summary>
		/// State values for currentState; videoUpgradeTargetTab holds the offered tab index or -1,
		/// and the counter's meaning depends on the state.
		/// </summary>
		public const int cSTATE_COUNTING = 0;
		public const int cSTATE_SHOWING = 1;
		public const int cSTATE_DISABLED = -1;
		/// <summary>
		/// Games to count before an offer, and the minimum whole seconds since the ad manager's
		/// pTimeSpan before one is allowed.
		/// </summary>
		public const int cTARGET_GAMES_COUNT = 5;
		public const int cTARGET_VIDEO_INTERVAL = 15;
		public int videoUpgradeTargetTab;
		public int videoUpgradePlayedGamesCounter;
		public int currentState;

		public stVideoUpgrade(int _videoUpgradeTargetTab, int _videoUpgradePlayedGamesCounter, int _currentState)
		{
			videoUpgradeTargetTab = _videoUpgradeTargetTab;
			videoUpgradePlayedGamesCounter = _videoUpgradePlayedGamesCounter;
			currentState = _currentState;
		}
	}

	// -----------------------------------------------------------------------------------
	public void Start()
	{
		// Each Start advances the free-upgrade state machine once, so the counter counts interface
		// starts.
		UpdateLanguage();
		EvaluateFreeVideoUpgrade();
		// With the mission system switched off by the A/B test, the mission button and its warning
		// stay hidden for the lifetime of this object.
		if(!clAbTests.MissionSystem())
		{
			tcSettingsButtons[cSETTINGS_BTN_MISSION].gameObject.SetActive(false);
			missionWarningTab.SetActive(false);
		}
	}

	// -----------------------------------------------------------------------------------
	public void EvaluateFreeVideoUpgrade()
	{
		// Disabled returns at once and stays so until ResetFreeUpgrade. Showing counts calls since
		// the offer and withdraws it through ResetFreeUpgrade when the count passes 2 or no
		// rewarded video is loaded. Counting increments until the offer conditions hold.
		switch(videoUpgrade.currentState)
		{
			case stVideoUpgrade.cSTATE_DISABLED:
				return;
			case stVideoUpgrade.cSTATE_SHOWING:
				videoUpgrade.videoUpgradePlayedGamesCounter++;
				// Trace: the offer is made with the counter at 0; the next two calls give 1 and 2
				// and keep it; the third gives 3, which is greater than 2, and resets to counting.
				if(videoUpgrade.videoUpgradePlayedGamesCounter > 2 || !clGameRefs.pAdManager.mIsVideoRewardLoaded())
					ResetFreeUpgrade();
				break;
			case stVideoUpgrade.cSTATE_COUNTING:
				//Tracking if should fire free upgrade
				videoUpgrade.videoUpgradePlayedGamesCounter++;
				bool loaded =  clGameRefs.pAdManager.mIsVideoRewardLoaded();
				int seconds = (int)DateTime.Now.Subtract(clGameRefs.pAdManager.pTimeSpan).TotalSeconds;
				// All three must hold: at least 5 counted calls, a loaded video, and more than 15
				// seconds elapsed. Otherwise the counter keeps growing past 5, so the offer fires
				// on the first later call where the video and time checks pass.
				if(videoUpgrade.videoUpgradePlayedGamesCounter >= stVideoUpgrade.cTARGET_GAMES_COUNT && loaded && seconds > stVideoUpgrade.cTARGET_VIDEO_INTERVAL)
				{
					int upgradableTab = -1;
					// Picks the lowest-index tab still below max level, so strength is preferred;
					// with strength maxed and speed not, speed (1) is chosen.
					for(int t = 0; t < TAB_COUNT; t++)
					{
						if(CanUpgradeStat(t))
						{
							upgradableTab = t;
							break;
						}
					}
					// All four stats maxed: counting stops for good, since no tab could use the
					// offer.
					if(upgradableTab == -1)
					{
						DisableFreeUpgrade();
						break;
					}
					
					videoUpgrade.videoUpgradeTargetTab = upgradableTab;
					// Counter restarts from zero so the showing branch measures calls since this
					// offer.
					videoUpgrade.videoUpgradePlayedGamesCounter = 0;
					videoUpgrade.currentState = stVideoUpgrade.cSTATE_SHOWING;
				}
				break;
		}
	}

	/// <summary>
	/// Returns to counting from zero and clears the target, so no tab shows the free label; used
	/// when an offer expires and after a free upgrade is granted.
	/// </summary>
	public void ResetFreeUpgrade()
	{
		videoUpgrade.currentState = stVideoUpgrade.cSTATE_COUNTING;
		videoUpgrade.videoUpgradeTargetTab = -1;
		videoUpgrade.videoUpgradePlayedGamesCounter = 0;
	}
	
	/// <summary>
	/// Freezes the state machine: EvaluateFreeVideoUpgrade then does nothing until ResetFreeUpgrade
	/// puts it back into counting.
	/// </summary>
	public void DisableFreeUpgrade()
	{
		videoUpgrade.currentState = stVideoUpgrade.cSTATE_DISABLED;
		videoUpgrade.videoUpgradeTargetTab = -1;
		videoUpgrade.videoUpgradePlayedGamesCounter = 0;
	}
	

	// -----------------------------------------------------------------------------------
	public void FireLockPopup()
	{
		// A button-less spinner popup covers the wait for the rewarded video; its id is stored for
		// HasVideoRewardResultForFreeVideoUpgrade to dismiss.
		pPopUpInterID = clGameRefs.pMenuManager.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_JUST_SPINNER,string.Empty,string.Empty,string.Empty);

	}

	// ------------------------------------------------------------------------------
	public void UpdateLanguage()
	{
		// Only the no-ads label is set here; tab and top-panel texts get their language when
		// ActivateTab and UpdateTopPivotData write them.
		txtNoAds.text = clLocStrings.cLST_SUB_SHOP_BTN_NO_ADS[clGameData.pLocalization.pLanguageIdx];
	}

	// -----------------------------------------------------------------------------------
	public void Init()
	{
		// Register Notification Handling
		clNotificationCenter.AddObserver(this,"NTF_ACTIVATE_TAB_"+cTAB_STRENGTH.ToString());
		// Every name registered here is removed in Finish using the same string, so any name added
		// or renamed must change in both lists.
		clNotificationCenter.AddObserver(this,"NTF_ACTIVATE_TAB_"+cTAB_SPEED.ToString());
		clNotificationCenter.AddObserver(this,"NTF_ACTIVATE_TAB_"+cTAB_SKIPPING.ToString());
		clNotificationCenter.AddObserver(this,"NTF_ACTIVATE_TAB_"+cTAB_OFFLINE.ToString());

		clNotificationCenter.AddObserver(this,"NTF_BTN_UPGRADE");
		clNotificationCenter.AddObserver(this,"NTF_BTN_SHOP");
		clNotificationCenter.AddObserver(this,"NTF_BTN_SETTINGS");
		clNotificationCenter.AddObserver(this,"NTF_BTN_NOADS");
		clNotificationCenter.AddObserver(this,"NTF_BTN_RESTORE_PURCHASES");
		clNotificationCenter.AddObserver(this,"NTF_BTN_MISSIONS");
		clNotificationCenter.AddObserver(this,"NTF_FLASH_DAILY_CHALLENGE");
		// Restores the static last tab first, which also refreshes the upgrade button and warning
		// tabs, before the top and progress panels are filled.
		ActivateTab(activeTab);

		// Pivots
		UpdateTopPivotData();
		SetupProgressPivotData();
		// Control btn input
		if(clTutorial.instance != null && clTutorial.instance.activeStage == 0)
		{
			// At tutorial stage 0 every settings button is hidden rather than just disabled.
			for(int t=0;t<tcSettingsButtons.Length;t++)
				tcSettingsButtons[t].gameObject.SetActive(false);
		}

		EvaluateNoAds();

		// Mission warnings and daily challenges are evaluated only once the tutorial is disabled;
		// during the tutorial the warning is forced off.
		if(clAbTests.MissionSystem())
		{
			if(clTutorial.IsDisabled())
			{
				EvaluateMissionReadyToCollect();
				EvaluateNewDailyChallengeAvailable();
			}
			else
			{
				missionWarningTab.SetActive(false);
			}
			
			// The flag is cleared before the popup is requested, so a later Init does not show the
			// same popup again.
			if(requestDailyRewardPopup)
			{
				requestDailyRewardPopup = false;
				FireDailyRewardPopup();
			}
		}
	}
	//--------------------------------------------
	public void EvaluateNoAds()
	{
		// Only hides, never re-shows: banners go when no-ads is owned or there is no connection,
		// and the no-ads button goes when it is owned or in-app purchase is unavailable. Re-run
		// after a purchase or restore reports success.
		bool connection = clSubMain.VerifyInternetNoPopup();
		bool noAds = clGameRefs.pProfileManager.mGetNoAds();
		bool iapAvailable = clGameRefs.pIAPManager.mIsAvailable();
		if(noAds || !connection)
		{
			bannersBase.SetActive(false);
		}
		
		if(noAds || !iapAvailable)
		{
			noAdsRoot.gameObject.SetActive(false);
		}
	}

	//------------------------------------
	public void EvaluateNewDailyChallengeAvailable()
	{
		// Unlocks first, then shows the popup whose OK sends NTF_FLASH_DAILY_CHALLENGE, the
		// observer registered in Init, to flash the mission button.
		if(clMissionSystem.IsCurrentMissionReadyToUnlock())
		{
			clMissionSystem.UnlockCurrentMission();
			FireDailyRewardPopup();
		}
	}

	//------------------------------------
	private void FireDailyRewardPopup()
	{
		// The notification name argument is what makes the popup's confirmation trigger
		// NTF_FLASH_DAILY_CHALLENGE on this object.
		clMenuManager.GetInstance().pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_DAILY_CHALLENGE_UNLOCKED,string.Empty,string.Empty,string.Empty,"NTF_FLASH_DAILY_CHALLENGE",true);
	}

	private void EvaluateMissionReadyToCollect()
	{
		// The warning tab mirrors readiness both ways, and the mission button flashes only when a
		// mission is ready.
		bool isReady = clMissionSystem.IsCurrentMissionReadyToCollect();
		missionWarningTab.SetActive(isReady);
		if(isReady)
		{
			NTF_FLASH_DAILY_CHALLENGE();
		}
	}

	//-----------------------------------------
	public void DisableMissionWarning()
	{
		missionWarningTab.SetActive(false);
	}

	//------------------------------------------
	public void NTF_FLASH_DAILY_CHALLENGE()
	{
		// Passing false parents the particle to the engine transform and places it at the mission
		// button's world position.
		mFireParticle(clGameDefs.cPARTICLE_TAB_FLASH,tcSettingsButtons[cSETTINGS_BTN_MISSION].gameObject.transform.position,false);
	}

	public void HintEnableMissionWarning()
	{
		// Only re-evaluates while the top pivot is not hiding and is idle, so the warning does not
		// change while the panel is sliding.
		if(pivotTop.isHidding == false && pivotTop.IsIdle())
		{
			EvaluateMissionReadyToCollect();
		}
	}

	// -----------------------------------------------------------------------------------
	public void Finish()
	{
		// unregister notifications
		clNotificationCenter.RemoveObserver(this,"NTF_ACTIVATE_TAB_"+cTAB_STRENGTH.ToString());
		// Mirrors Init name for name; leaving one out would keep this object registered for that
		// notification.
		clNotificationCenter.RemoveObserver(this,"NTF_ACTIVATE_TAB_"+cTAB_SPEED.ToString());
		clNotificationCenter.RemoveObserver(this,"NTF_ACTIVATE_TAB_"+cTAB_SKIPPING.ToString());
		clNotificationCenter.RemoveObserver(this,"NTF_ACTIVATE_TAB_"+cTAB_OFFLINE.ToString());

		// The button notifications removed here are the same set Init adds, including the
		// daily-challenge flash.
		clNotificationCenter.RemoveObserver(this,"NTF_BTN_UPGRADE");
		clNotificationCenter.RemoveObserver(this,"NTF_BTN_SHOP");
		clNotificationCenter.RemoveObserver(this,"NTF_BTN_SETTINGS");
		clNotificationCenter.RemoveObserver(this,"NTF_BTN_NOADS");
		clNotificationCenter.RemoveObserver(this,"NTF_BTN_RESTORE_PURCHASES");
		clNotificationCenter.RemoveObserver(this,"NTF_BTN_MISSIONS");
		clNotificationCenter.RemoveObserver(this,"NTF_FLASH_DAILY_CHALLENGE");

	}

	// -----------------------------------------------------------------------------------
	public void NTF_BTN_SHOP()
	{
		// Navigation is ignored unless the precision component is idle; then it hides precision,
		// the hand and the idle interface (which disables every button) before the menu switch.
		// Settings and missions follow the same order.
		if(clGameRefs.pEngine.pScript.precision.IsIdle() == false)
			return;
		clGameRefs.pEngine.pScript.precision.IdleStateHide();
		clGameRefs.pEngine.pScript.handManager.HideHand();
		HideIdleInterface();
		clMenuManager.GetInstance().RequestMenuIndex(clMenuManager.SUB_IDX_SHOP);
	}

	// -----------------------------------------------------------------------------------
	public void NTF_BTN_SETTINGS()
	{
		if(clGameRefs.pEngine.pScript.precision.IsIdle() == false)
			return;
		clGameRefs.pEngine.pScript.precision.IdleStateHide();
		clGameRefs.pEngine.pScript.handManager.HideHand();
		HideIdleInterface();
		clMenuManager.GetInstance().RequestMenuIndex(clMenuManager.SUB_IDX_OPTIONS);
	}
	
	// -----------------------------------------------------------------------------------
	public void NTF_BTN_MISSIONS()
	{
		if(clGameRefs.pEngine.pScript.precision.IsIdle() == false)
			return;
		clGameRefs.pEngine.pScript.precision.IdleStateHide();
		clGameRefs.pEngine.pScript.handManager.HideHand();
		HideIdleInterface();
		clMenuManager.GetInstance().RequestMenuIndex(clMenuManager.SUB_IDX_MISSIONS);
	}

	// -----------------------------------------------------------------------------------
	public void NTF_BTN_NOADS()
	{
		// The purchase starts only while idle; the result arrives later in mBuyProductCallback.
		if(clGameRefs.pEngine.pScript.precision.IsIdle() == false)
			return;
		clGameRefs.pIAPManager.mPurchaseProduct("noadsStoneSkimming",mBuyProductCallback);
	}

	//----------------------------------------------------
	private void mBuyProductCallback(int aResult)
	{
		// Only result 1 is treated as success; any other value leaves the interface as it was.
		if(aResult != 1)
			return;
		EvaluateNoAds();
	}

	//----------------------------------------------------
	public void NTF_BTN_RESTORE_PURCHASES()
	{
		// Restoring needs a connection; the feedback variant shows a popup when there is none.
		if(!clSubMain.VerifyInternetWithFeedbackPopup())
			return;
		
		clGameRefs.pIAPManager.mRestoreTransactions(mRestorePurchasesCallback);
	}

	private void mRestorePurchasesCallback(int aResult)
	{
		if(aResult != 1)
			return;
		
		EvaluateNoAds();
	}

	// -----------------------------------------------------------------------------------
	public void EventPlayerReceivedMoney()
	{
		// Tokens changed, so the top texts and the active tab's affordability, button state and
		// warnings are all recomputed.
		UpdateTopPivotData();
		ActivateTab(activeTab);
	}

	// -----------------------------------------------------------------------------------
	public void UpdateTopPivotData()
	{

		// The top panel shows formatted tokens and best score; the objective is rebuilt from the
		// current target each call.
		txtCurrency.text = clAuxFunctions.mFormatValue(clGameRefs.pProfileManager.mGetShopTokens());
		Debug.Log ("dev add UpdateTopPivotData " + clAuxFunctions.mFormatValue (clGameRefs.pProfileManager.mGetShopTokens ()));
		txtBest.text = clAuxFunctions.mFormatValue(clGameRefs.pProfileManager.mGetScoreBest());
		int target = clIdleManager.GetInstance().GetCurrentTarget();
		// The unlock suffix is appended only when mGetNextProductAvailableForPurchase(0) returns
		// something other than -1.
		txtObjective.text = clLocStrings.cLST_REACH[clGameData.pLocalization.pLanguageIdx] + " " + target.ToString();
		if(clGameRefs.pProfileManager.mGetNextProductAvailableForPurchase(0) != -1)
			txtObjective.text += clLocStrings.cLST_TO_UNLOCK_A_NEW_ITEM[clGameData.pLocalization.pLanguageIdx];
	}

	// -----------------------------------------------------------------------------------
	public void SetupProgressPivotData()
	{
		// Captured here so UpdateProgress compares against the best score as it was before this
		// run.
		bestScoreValue = clGameRefs.pProfileManager.mGetScoreBest();

		gaugeProgress.SetValue(0.0f);
		int target = clIdleManager.GetInstance().GetCurrentTarget();

		txtProgressTarget.text = target.ToString();
		txtProgressCurrent.text = "0m";
		// Places the best-score marker at best/target along the min-max line; best 150 with target
		// 300 gives 0.5, the midpoint. Vector3.Lerp clamps t to 0..1, so a best above the target
		// sits at the max end.
		float localizer = bestScoreValue / (1.0f * target);
		transformBestLocator.position = Vector3.Lerp(transformProgressMinPos.position,transformProgressMaxPos.position,localizer);
		progressTargetReached = false;
		newHighScoreReached = false;
	}

	// -----------------------------------------------------------------------------------
	public void UpdateProgress(float playerZ)
	{
		int target = clIdleManager.GetInstance().GetCurrentTarget();
		// Fraction of the target covered; playerZ 450 with target 300 gives 1.5, clamped to 1 so
		// the gauge stays full.
		float percent = (playerZ / target);
		if(percent >= 1.0f)
		{
			percent = 1.0f;
			if(progressTargetReached == false)
			{
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_TARGET_REACHED);
				progressTargetReached = true;
				srGaugeSprite.color = colorGaugeTargetReached;
			}
		}
		gaugeProgress.SetValue(percent);
		// The label truncates toward zero and shows negative distances as 0; 12.9 becomes "12m".
		int progressInt = (int)playerZ;
		if(progressInt < 0)
			progressInt = 0;
		txtProgressCurrent.text = progressInt.ToString()+"m";
		// Fires once per run when the distance passes the pre-run best: sound and mission event
		// each time, but the "new best" text is skipped when the previous best was 0.
		if(newHighScoreReached == false && playerZ > bestScoreValue)
		{
			newHighScoreReached = true;
			clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_NEW_HIGHSCORE);
			clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_BEAT_BEST_SCORE,1,null);
			if(bestScoreValue != 0)
				FireTextParticleNewBest();
		}
	}

	// -----------------------------------------------------------------------------------
	public void EventEndRun(float playerZ)
	{
		
	}

	// -----------------------------------------------------------------------------------
	public void DisableInterfaceButtons()
	{
		// Disables input on all tab, settings and upgrade buttons; EnableInterfaceButtons
		// re-enables tabs and settings but leaves the upgrade button to ActivateTab, which enables
		// it only when an upgrade is possible.
		for(int t=0;t<tcTabButtons.Length;t++)
		{
			tcTabButtons[t].SetInputEnabled(false);
		}
		for(int t=0;t<tcSettingsButtons.Length;t++)
		{
			tcSettingsButtons[t].SetInputEnabled(false);
		}
		tcBtnUpgrade.SetInputEnabled(false);
	}

	// -----------------------------------------------------------------------------------
	public void EnableInterfaceButtons()
	{
		for(int t=0;t<tcTabButtons.Length;t++)
		{
			tcTabButtons[t].SetInputEnabled(true);
		}
		for(int t=0;t<tcSettingsButtons.Length;t++)
		{   
			tcSettingsButtons[t].SetInputEnabled(true);
		}
		Debug.Log ("into dev EnableInterfaceButtons ： "+clInterface.activeTab);
		// Calls a static method on an Android Java bridge class to hide the banner; the using
		// block disposes the AndroidJavaClass handle.
		using (AndroidJavaClass bridge = new AndroidJavaClass ("org.roid.sharp.ILBridge"))
		{
			bridge.CallStatic ("mediaHideBanner");
		}

			ActivateTab(activeTab);
		
	}

	// -----------------------------------------------------------------------------------
	public void TutorialSetTabButtonInputEnabled(bool state)
	{
		// The tutorial toggles only the settings buttons; tab and upgrade buttons keep their
		// state.
		for(int t=0;t<tcSettingsButtons.Length;t++)
		{
			tcSettingsButtons[t].SetInputEnabled(state);
		}
	}

	// -----------------------------------------------------------------------------------
	public void HideIdleInterface()
	{
		// The pivots spring to their hidden positions, and buttons are disabled at once rather
		// than after the slide ends; ShowIdleInterface reverses both.
		pivotBottom.SpringToHiddenPosition();
		pivotTop.SpringToHiddenPosition();
		DisableInterfaceButtons();
	}

	// -----------------------------------------------------------------------------------
	public void ShowIdleInterface()
	{
		pivotBottom.SpringToShowingPosition();
		pivotTop.SpringToShowingPosition();
		EnableInterfaceButtons();
	}

	// -----------------------------------------------------------------------------------
	public void ShowProgressInterface()
	{
		pivotProgress.SpringToShowingPosition();
	}

	// -----------------------------------------------------------------------------------
	public void HideProgressInterface()
	{
		pivotProgress.SpringToHiddenPosition();
	}

	// -----------------------------------------------------------------------------------
	public void UpdateWarningTabs()
	{
		// A tab's warning shows when its stat is below max and it is either affordable with
		// current tokens or the free-video target; warningTabs is indexed by the tab constants, so
		// it needs at least four entries.
		long tokens = clGameRefs.pProfileManager.mGetShopTokens();
		bool strengthAffordable = (clIdleManager.GetInstance().GetStrengthUpgradeCost() <= tokens || videoUpgrade.videoUpgradeTargetTab == cTAB_STRENGTH);
		bool speedAffordable = (clIdleManager.GetInstance().GetSpeedUpgradeCost() <= tokens || cTAB_SPEED == videoUpgrade.videoUpgradeTargetTab);
		bool skippingAffordable = (clIdleManager.GetInstance().GetSkippingUpgradeCost() <= tokens || cTAB_SKIPPING == videoUpgrade.videoUpgradeTargetTab);
		bool offlineAffordable = (clIdleManager.GetInstance().GetOfflineUpgradeCost() <= tokens || cTAB_OFFLINE == videoUpgrade.videoUpgradeTargetTab);
		
		warningTabs[0].SetActive(strengthAffordable && clIdleManager.GetInstance().strengthLevel < clIdleManager.cMAX_LEVEL);
		warningTabs[1].SetActive(speedAffordable && clIdleManager.GetInstance().speedLevel < clIdleManager.cMAX_LEVEL);
		warningTabs[2].SetActive(skippingAffordable && clIdleManager.GetInstance().skippingLevel < clIdleManager.cMAX_LEVEL);
		warningTabs[3].SetActive(offlineAffordable && clIdleManager.GetInstance().offlineLevel < clIdleManager.cMAX_LEVEL);

	}
	
	public bool CanUpgradeStat(int statIndex)
	{
		// Checks only that the level is below max, not the cost; an unknown index returns false.
		switch(statIndex)
		{
			case clInterface.cTAB_STRENGTH:
				return clIdleManager.GetInstance().strengthLevel < clIdleManager.cMAX_LEVEL;
			case clInterface.cTAB_SPEED:
				return clIdleManager.GetInstance().speedLevel < clIdleManager.cMAX_LEVEL;
			case clInterface.cTAB_SKIPPING:
				return clIdleManager.GetInstance().skippingLevel < clIdleManager.cMAX_LEVEL;
			case clInterface.cTAB_OFFLINE:
				return clIdleManager.GetInstance().offlineLevel < clIdleManager.cMAX_LEVEL;
			default:
				return false;
		}
	}

	// -----------------------------------------------------------------------------------
	public void ActivateTab(int idx)
	{
		Debug.Log (" dev add ActiivateTab " + idx);
		// Stored in the static activeTab, so the upgrade button and later refreshes act on this
		// tab.
		activeTab = idx;
		bool canUpgrade = false;

		switch(idx)
		{
		case cTAB_STRENGTH:
			// Every case sets the global language index to the simplified Chinese constant before
			// looking up strings, so the tab texts use that index whatever was selected, and the
			// value stays set for lookups made elsewhere afterwards.
			clGameData.pLocalization.pLanguageIdx = clGameData.cLANGUAGE_IDX_CN_S;
			// The chained assignment gives the title, base bar and upgrade button the tab's
			// colour; the button is greyed below if no upgrade is possible.
			txtTabTitle.color = srBaseBar.color = srUpgradeButton.color = colorTabStrenght;
			long nextCost = clIdleManager.GetInstance().GetStrengthUpgradeCost();
			// An upgrade is possible when the tab is the free-video target or the cost fits the
			// tokens, and the level is below max.
			if(idx == videoUpgrade.videoUpgradeTargetTab || nextCost <= clGameRefs.pProfileManager.mGetShopTokens())
			{
				if(clIdleManager.GetInstance().strengthLevel < clIdleManager.cMAX_LEVEL)
					canUpgrade = true;
			}
			//title
			txtTabTitle.text = clLocStrings.cLST_STRENGTH[clGameData.pLocalization.pLanguageIdx];
			txtTabDesc.text = clLocStrings.cLST_THROW[clGameData.pLocalization.pLanguageIdx] + " " + clIdleManager.GetInstance().GetStrengthPercentage() + clLocStrings.cLST_HARDER[clGameData.pLocalization.pLanguageIdx];
			if(clIdleManager.GetInstance().strengthLevel < clIdleManager.cMAX_LEVEL)
			{
				// The level is shown one-based: an internal level of 0 is displayed as level 1.
				txtTabLevel.text = clLocStrings.cLST_LV[clGameData.pLocalization.pLanguageIdx] + " " + (clIdleManager.GetInstance().strengthLevel + 1);
				txtTabUpgradeCost.text = clLocStrings.cLST_UPGRADE_FOR[clGameData.pLocalization.pLanguageIdx] + " " + clLocStrings.cLST_CURRENCY_PREFIX[clGameData.pLocalization.pLanguageIdx] + clAuxFunctions.mFormatValue(nextCost) + clLocStrings.cLST_CURRENCY_SUFFIX[clGameData.pLocalization.pLanguageIdx] + clLocStrings.cLST_UPGRADE_FOR_SUFFIX[clGameData.pLocalization.pLanguageIdx];
			}
			else
			{
				txtTabLevel.text = clLocStrings.cLST_MAX[clGameData.pLocalization.pLanguageIdx];
				txtTabUpgradeCost.text = String.Empty;
			}
			break;
		case cTAB_SPEED:
			clGameData.pLocalization.pLanguageIdx = clGameData.cLANGUAGE_IDX_CN_S;
			txtTabTitle.color = srBaseBar.color = srUpgradeButton.color = colorTabSpeed;
			nextCost = clIdleManager.GetInstance().GetSpeedUpgradeCost();
			if(idx == videoUpgrade.videoUpgradeTargetTab || nextCost <= clGameRefs.pProfileManager.mGetShopTokens())
			{
				if(clIdleManager.GetInstance().speedLevel < clIdleManager.cMAX_LEVEL)
					canUpgrade = true;
			}
			//title
			txtTabTitle.text = clLocStrings.cLST_SPEED[clGameData.pLocalization.pLanguageIdx];
			txtTabDesc.text = clLocStrings.cLST_STONES_GO[clGameData.pLocalization.pLanguageIdx] + " " + clIdleManager.GetInstance().GetSpeedPercentage() + clLocStrings.cLST_FASTER[clGameData.pLocalization.pLanguageIdx];
			if(clIdleManager.GetInstance().speedLevel < clIdleManager.cMAX_LEVEL)
			{
				txtTabLevel.text = clLocStrings.cLST_LV[clGameData.pLocalization.pLanguageIdx] + " " + (clIdleManager.GetInstance().speedLevel + 1);
				txtTabUpgradeCost.text = clLocStrings.cLST_UPGRADE_FOR[clGameData.pLocalization.pLanguageIdx] + " " + clLocStrings.cLST_CURRENCY_PREFIX[clGameData.pLocalization.pLanguageIdx] + clAuxFunctions.mFormatValue(nextCost) + clLocStrings.cLST_CURRENCY_SUFFIX[clGameData.pLocalization.pLanguageIdx] + clLocStrings.cLST_UPGRADE_FOR_SUFFIX[clGameData.pLocalization.pLanguageIdx];
			}
			else
			{
				txtTabLevel.text = clLocStrings.cLST_MAX[clGameData.pLocalization.pLanguageIdx];
				txtTabUpgradeCost.text = String.Empty;
			}
			break;
		case cTAB_SKIPPING:
			clGameData.pLocalization.pLanguageIdx = clGameData.cLANGUAGE_IDX_CN_S;
			txtTabTitle.color = srBaseBar.color = srUpgradeButton.color = colorTabSkipping;
			nextCost = clIdleManager.GetInstance().GetSkippingUpgradeCost();
			if(idx == videoUpgrade.videoUpgradeTargetTab || nextCost <= clGameRefs.pProfileManager.mGetShopTokens())
			{
				if(clIdleManager.GetInstance().skippingLevel < clIdleManager.cMAX_LEVEL)
					canUpgrade = true;
			}
			//title
			txtTabTitle.text = clLocStrings.cLST_SKIPPING[clGameData.pLocalization.pLanguageIdx];
			txtTabDesc.text = clLocStrings.cLST_STONES_SKIP[clGameData.pLocalization.pLanguageIdx] + " " + clIdleManager.GetInstance().GetSkippingPercentage() + clLocStrings.cLST_MORE[clGameData.pLocalization.pLanguageIdx];
			if(clIdleManager.GetInstance().skippingLevel < clIdleManager.cMAX_LEVEL)
			{
				txtTabLevel.text = clLocStrings.cLST_LV[clGameData.pLocalization.pLanguageIdx] + " " + (clIdleManager.GetInstance().skippingLevel + 1);
				txtTabUpgradeCost.text = clLocStrings.cLST_UPGRADE_FOR[clGameData.pLocalization.pLanguageIdx] + " " + clLocStrings.cLST_CURRENCY_PREFIX[clGameData.pLocalization.pLanguageIdx] + clAuxFunctions.mFormatValue(nextCost) + clLocStrings.cLST_CURRENCY_SUFFIX[clGameData.pLocalization.pLanguageIdx] + clLocStrings.cLST_UPGRADE_FOR_SUFFIX[clGameData.pLocalization.pLanguageIdx];
			}
			else
			{
				txtTabLevel.text = clLocStrings.cLST_MAX[clGameData.pLocalization.pLanguageIdx];
				txtTabUpgradeCost.text = String.Empty;
			}
			break;
		case cTAB_OFFLINE:
			clGameData.pLocalization.pLanguageIdx = clGameData.cLANGUAGE_IDX_CN_S;
			txtTabTitle.color = srBaseBar.color = srUpgradeButton.color = colorTabOffline;
			nextCost = clIdleManager.GetInstance().GetOfflineUpgradeCost();
			if(idx == videoUpgrade.videoUpgradeTargetTab || nextCost <= clGameRefs.pProfileManager.mGetShopTokens())
			{
				if(clIdleManager.GetInstance().offlineLevel < clIdleManager.cMAX_LEVEL)
					canUpgrade = true;
			}
			//title
			txtTabTitle.text = clLocStrings.cLST_OFFLINE[clGameData.pLocalization.pLanguageIdx];
			// The per-minute offline earnings times 60 give the hourly figure, formatted "N0" with
			// group separators and no decimals; 25 per minute shows as 1,500.
			txtTabDesc.text = clLocStrings.cLST_EARNING[clGameData.pLocalization.pLanguageIdx] + " " + clLocStrings.cLST_CURRENCY_PREFIX[clGameData.pLocalization.pLanguageIdx] + ((clIdleManager.GetInstance().GetOfflineEarningsPerMinute())*60).ToString("N0") + clLocStrings.cLST_CURRENCY_SUFFIX[clGameData.pLocalization.pLanguageIdx] + " " + clLocStrings.cLST_PER_HOUR[clGameData.pLocalization.pLanguageIdx];
			if(clIdleManager.GetInstance().offlineLevel < clIdleManager.cMAX_LEVEL)
			{
				txtTabLevel.text = clLocStrings.cLST_LV[clGameData.pLocalization.pLanguageIdx] + " " + (clIdleManager.GetInstance().offlineLevel + 1);
				txtTabUpgradeCost.text = clLocStrings.cLST_UPGRADE_FOR[clGameData.pLocalization.pLanguageIdx] + " " + clLocStrings.cLST_CURRENCY_PREFIX[clGameData.pLocalization.pLanguageIdx] + clAuxFunctions.mFormatValue(nextCost) + clLocStrings.cLST_CURRENCY_SUFFIX[clGameData.pLocalization.pLanguageIdx] + clLocStrings.cLST_UPGRADE_FOR_SUFFIX[clGameData.pLocalization.pLanguageIdx];
			}
			else
			{
				txtTabLevel.text = clLocStrings.cLST_MAX[clGameData.pLocalization.pLanguageIdx];
				txtTabUpgradeCost.text = String.Empty;
			}
			break;
		}
		// Not possible: grey button, input off, money icon. Possible: input on, and when this tab
		// is the free target the cost text becomes the free-upgrade label with the video icon.
		if(canUpgrade == false)
		{
			srUpgradeButton.color = colorGreyButton;
			tcBtnUpgrade.SetInputEnabled(false);
			icoUpgradeMoney.SetActive(true);
			icoUpgradeVideo.SetActive(false);
		}
		else
		{
			tcBtnUpgrade.SetInputEnabled(true);
			clGameData.pLocalization.pLanguageIdx = clGameData.cLANGUAGE_IDX_CN_S;
			if(idx == videoUpgrade.videoUpgradeTargetTab)
			{
				txtTabUpgradeCost.text = clLocStrings.cLST_FREE_UPGRADE[clGameData.pLocalization.pLanguageIdx];
				icoUpgradeMoney.SetActive(false);
				icoUpgradeVideo.SetActive(true);

			}
			else
			{
				icoUpgradeMoney.SetActive(true);
				icoUpgradeVideo.SetActive(false);
			}
		}
		// Run last so the warnings use the same token and target state as the tab just drawn.
		UpdateWarningTabs();

	}

	// -----------------------------------------------------------------------------------
	public void NTF_ACTIVATE_TAB_0()
	{
		// Each tab handler ignores input while not idle; after switching it calls the bridge's
		// native-ad load with a 2-in-10 chance, since Random.Range(0,10) yields 0..9 and only 0 or
		// 1 pass.
		if(clGameRefs.pEngine.pScript.precision.IsIdle() == false)
			return;
		
		Debug.Log ("into dev NTF_ACTIVATE_TAB_0");
		ActivateTab(cTAB_STRENGTH);
		if (UnityEngine.Random.Range (0, 10) < 2) {
			using (AndroidJavaClass bridge = new AndroidJavaClass ("org.roid.sharp.ILBridge"))
			{
				bridge.CallStatic ("mediaLoadNative");
			}
		}
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CLICK_TAP);
	}

	public void NTF_ACTIVATE_TAB_1()
	{
		if(clGameRefs.pEngine.pScript.precision.IsIdle() == false)
			return;
		Debug.Log ("into dev NTF_ACTIVATE_TAB_1"); 
		ActivateTab(cTAB_SPEED);
		if (UnityEngine.Random.Range (0, 10) < 2) {
			using (AndroidJavaClass bridge = new AndroidJavaClass ("org.roid.sharp.ILBridge"))
			{
				bridge.CallStatic ("mediaLoadNative");
			}
		}
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CLICK_TAP);
	}

	public void NTF_ACTIVATE_TAB_2()
	{
		if(clGameRefs.pEngine.pScript.precision.IsIdle() == false)
			return;
		Debug.Log ("into dev NTF_ACTIVATE_TAB_2");
		ActivateTab(cTAB_SKIPPING);
		if (UnityEngine.Random.Range (0, 10) < 2) {
			using (AndroidJavaClass bridge = new AndroidJavaClass ("org.roid.sharp.ILBridge"))
			{
				bridge.CallStatic ("mediaLoadNative");
			}
		}
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CLICK_TAP);
	}

	public void NTF_ACTIVATE_TAB_3()
	{
		if(clGameRefs.pEngine.pScript.precision.IsIdle() == false)
			return;
		Debug.Log ("into dev NTF_ACTIVATE_TAB_3");
		ActivateTab(cTAB_OFFLINE);
		if (UnityEngine.Random.Range (0, 10) < 2) {
			using (AndroidJavaClass bridge = new AndroidJavaClass ("org.roid.sharp.ILBridge"))
			{
				bridge.CallStatic ("mediaLoadNative");
			}
		}
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CLICK_TAP);
	}

	public void NTF_BTN_UPGRADE()
	{
		if(clGameRefs.pEngine.pScript.precision.IsIdle() == false)
			return;
		// On the free-target tab the spinner opens and a rewarded video is requested; otherwise a
		// paid upgrade runs. The paid path does no cost check here, because ActivateTab enables
		// the button's input only when the upgrade is affordable.
		if(activeTab == videoUpgrade.videoUpgradeTargetTab)
		{
			FireLockPopup();
			clGameRefs.pAdManager.mShowVideoReward(HasVideoRewardResultForFreeVideoUpgrade);
		}
		else
		{
			FinalizeUpgradeActiveTab(false);
		}
	}

	public void HasVideoRewardResultForFreeVideoUpgrade(bool completed)
	{

		// The spinner is dismissed whatever the outcome; only a completed video resets the state
		// machine, clearing the target before FinalizeUpgradeActiveTab so the refreshed tab shows
		// the normal cost.
		clGameRefs.pMenuManager.pPopupManager.RequestDismissPopUp(pPopUpInterID);
		if(completed)
		{
			ResetFreeUpgrade();
			FinalizeUpgradeActiveTab(true);
		}
	}
	//---------------------------------------------------
	public void FinalizeUpgradeActiveTab(bool freeUpgrade)
	{
		Debug.Log ("dev 四种不同的方式 method --");
		// Upgrades the stat of activeTab, passing freeUpgrade through; then the tab and top panel
		// are redrawn because the level and tokens changed, and a level-up mission event is sent.
		switch(activeTab)
		{
		case cTAB_STRENGTH:
			clIdleManager.GetInstance().UpgradeParameterStrength(freeUpgrade);
			break;
		case cTAB_SPEED:
			clIdleManager.GetInstance().UpgradeParameterSpeed(freeUpgrade);
			break;
		case cTAB_SKIPPING:
			clIdleManager.GetInstance().UpgradeParameterSkipping(freeUpgrade);
			break;
		case cTAB_OFFLINE:
			clIdleManager.GetInstance().UpgradeParameterOffline(freeUpgrade);
			break;
		}
		ActivateTab(activeTab); // flash the new value
		UpdateTopPivotData();
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_UPGRADE);
		clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_LEVEL_UP,1,null);
	}

	// -----------------------------------------------------------------------------------
	public void FireTextParticleNewBest()
	{
		// The text particle prefab is loaded from Resources and placed at the fixed world point
		// (0, 3.2, 0), not relative to any button.
		string textParticleText = clLocStrings.cLST_NEW_BEST[clGameData.pLocalization.pLanguageIdx];
		GameObject tp = UnityEngine.Object.Instantiate(Resources.Load("Particles/TextParticleNewBest"),new Vector3(0.0f,3.2f,0.0f),Quaternion.identity) as GameObject;
		tp.GetComponent<clTextParticle>().ActivateWithText(textParticleText);
	}

	// -----------------------------------------------------------------------------------
	protected void mFireParticle(string aParticle,Vector3 aPosition,bool aLocal)
	{
		// An empty name does nothing; otherwise the prefab is loaded from the particle path plus
		// the name. Non-local particles are parented to the engine transform at a world position,
		// and local ones to this object at a local offset.
		if(aParticle.Length > 0)
		{
			GameObject vGo = UnityEngine.Object.Instantiate(Resources.Load(clGameDefs.cPREFAB_PARTICLE_PATH+aParticle)) as GameObject;
			if(vGo != null)
			{
				vGo.name = aParticle;
				if(aLocal == false)
				{
					vGo.transform.parent = clGameRefs.pEngine.pTransform;
					vGo.transform.position = aPosition;
				}
				else
				{
					vGo.transform.parent = transform;
					vGo.transform.localPosition = aPosition;
				}
			}
		}
	}
	//----------------------
}
