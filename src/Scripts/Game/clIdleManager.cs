/*
 * Keeps the player's idle-upgrade levels, prices the upgrades, and pays coins for finished runs
 * and for time away from the app. The four parameters share one cost curve: exponential below
 * level 19, then linear with multipliers looked up in cLINEAR_UPGRADE_DATA. EventEndRun may show
 * an unlock popup before the collect popup. The popup's answer arrives by notification, may pass
 * through a rewarded video, and ends in CollectRunMoney. Offline earnings measure the time since
 * the lastSession stamp written by SaveData, and a blocked evaluation is postponed until
 * EvaluateDelayedOfflineEarnings.
 */
using System;
using UnityEngine;

public class clIdleManager : MonoBehaviour
{
    public const int cCOST_BASE_STRENGTH = 200;
    public const int cCOST_BASE_SPEED = 200;
    public const int cCOST_BASE_SKIPPING = 200;
    public const int cCOST_BASE_OFFLINE = 200;

    public const float cPROGRESSION_POWER_STRENGTH = 1.16f;
    public const float cPROGRESSION_POWER_SPEED = 1.16f;
    public const float cPROGRESSION_POWER_SKIPPING = 1.16f;
    public const float cPROGRESSION_POWER_OFFLINE = 1.16f;

    /// <summary>
    /// Levels below this use 200 * 1.16^level, and levels at or above it use the linear table.
    /// Level 18 costs about 200 * 14.46 = 2892, and level 19 costs 200 * 19 * 1.03 - 1000 = 2914,
    /// so the switch is nearly seamless.
    /// </summary>
    public const int cSWITCH_TO_LINEAR_COST_AT_LEVEL = 19;

    public struct stLinearUpgrade
    {
        public stLinearUpgrade(int level, int offset, float multiplier)
        {
            this.level = level;
            this.offset = offset;
            this.multiplier = multiplier;
        }
        public int level;
        public int offset;
        public float multiplier;
    }

    /// <summary>
    /// Rows must stay in ascending level order, because the cost lookup keeps the last row whose
    /// level is at or below the current level. Level 100 picks the 1.15 row for 200 * 100 * 1.15 =
    /// 23000, and level 199 picks the 3.0 row.
    /// </summary>
    public static stLinearUpgrade[] cLINEAR_UPGRADE_DATA = new stLinearUpgrade[]
    {
        new stLinearUpgrade(19,-1000, 1.03f), //Off the charts, after five hours of play not even a humble million will be feasible..will switch to linear at five hours to balance it
        new stLinearUpgrade(80,         0,       1.1f),
        new stLinearUpgrade(100,        0,      1.15f),
        new stLinearUpgrade(120,        0,      1.25f),
        new stLinearUpgrade(130,        0,      1.35f),
        new stLinearUpgrade(140,        0,       1.5f),
        new stLinearUpgrade(150,        0,      1.75f),
        new stLinearUpgrade(190,        0,         2f),
        new stLinearUpgrade(198,        0,         3f)
    };

    public const int cMAX_LEVEL = 200; //Above 200 = base cost could overflow the value  (200 * ((1.16^201) * 1.75) = 10^17 = 100,000,000,000,000,000 = > max 64bit value is 9,223,372,036,854,775,807 = < 10^19

    public const float cOFFLINE_UPGRADES_PER_HOUR = 1f; //For every hour played, an offline level is earned
    /// <summary>
    /// Offline periods shorter than this many whole minutes earn nothing.
    /// </summary>
    public const int cOFFLINE_MINIMUM_MINUTES_TO_EARN = 2;
    /// <summary>
    /// Each target level adds this amount: level 0 needs 500 and level 2 needs 1500.
    /// </summary>
    public const int cUNLOCK_TARGET_BASE = 500;

    [Header("Idle Data")]
    public int strengthLevel;
    public int speedLevel;
    public int skippingLevel;
    public int offlineLevel;
    public int targetLevel;

    [Header("State")]
    public bool runHasEnded;
    public int runScore;

    public bool triggerGameOver;
    public bool delayedIdleEarningsEvaluationRequest;
    /// <summary>
    /// Number of frames to wait after warm-up before the startup offline evaluation. Awake sets it
    /// to 10 and Update counts it down.
    /// </summary>
    public int delayedApplicationStartupEvaluation;
    /// <summary>
    /// Static, and set only by LoadData. Until it is set, pause and resume skip both saving and
    /// evaluating, so unloaded zero levels are never written over the profile.
    /// </summary>
    static bool idleSystemInitialized = false;

    [Header("Debug")]
    public bool DEBUG_Verbose;
    public int DEBUG_OfflineMinutes;
    public bool DEBUG_GetOfflineEarnings;
    public bool DEBUG_ShowOffLinePopup;
    /// <summary>
    /// Tells HasVideoRewardResult which payout to complete. It is set just before the video is
    /// shown.
    /// </summary>
    int videoRewardTarget = -1;
    static clIdleManager instance;
    Vector3 vectorParticleCollect = new Vector3(0f, 0f, -4f);

    public const int cVIDEO_REWARD_TARGET_COLLECT_END_RUN = 0;
    public const int cVIDEO_REWARD_TARGET_COLLECT_OFFLINE = 1;
    /// <summary>
    /// Id of the spinner popup shown during a rewarded video, kept so HasVideoRewardResult can
    /// dismiss it.
    /// </summary>
    int pPopUpInterID = -1;
    /// <summary>
    /// True from the moment the offline popup is requested until CollectOfflineMoney. While true,
    /// no evaluation can open a second popup.
    /// </summary>
    public bool collectingOfflinePopupActive;
    /// <summary>
    /// Idle data captured when an evaluation is postponed. The later evaluation then measures from
    /// the lastSession stamp of that moment, even if a SaveData in between has restamped the
    /// profile.
    /// </summary>
    clProfileManagerDefs.stIdleData delayedData;

    void Update()
    {
        if (DEBUG_GetOfflineEarnings == true)
        {
            GetOfflineEarningsForMinutes(DEBUG_OfflineMinutes);
            DEBUG_GetOfflineEarnings = false;
        }

        if(DEBUG_ShowOffLinePopup == true)
        {
            DEBUG_ShowOffLinePopup = false;
            clPopupOfflineEarnings.offlineEarningsBaseAmount = 10;
            clGameRefs.pMenuManager.pPopupManager.RequestPopupYesNo(clPopupManager.POPUP_ID_OFFLINE_EARNINGS, string.Empty, string.Empty, string.Empty, string.Empty, "NTF_BTN_COLLECT_OFFLINE", true);
        }

        //Frame delayed startup evaluation
        if(delayedApplicationStartupEvaluation > 0 && clMonoBase.pWarmUpDone)
        {
            // Counting starts only after warm-up is done, and the evaluation fires once, on the
            // frame the counter reaches zero.
            delayedApplicationStartupEvaluation--;

            if(delayedApplicationStartupEvaluation == 0)
            {
                Debug.Log("App startup frame delayed offline earnings evaluation");
                EvaluateOfflineEarnings(false);
            }
        }
    }

    void Awake()
    {
        // GetInstance returns this. If several instances exist, the last one to run Awake wins.
        instance = this;

        runHasEnded = false;
        triggerGameOver = false;

        delayedApplicationStartupEvaluation = 10;
    }

    void Start()
    {
        // The observed names match the public NTF_ methods below, which receive the popup and
        // unlock notifications.
        clNotificationCenter.AddObserver(this, "NTF_BTN_COLLECT_RUN");
        clNotificationCenter.AddObserver(this, "NTF_BTN_COLLECT_OFFLINE");
        clNotificationCenter.AddObserver(this, "NTF_FIRE_COLLECT_RUN_MONEY_POPUP");
    }

    public static clIdleManager GetInstance()
    {
        return instance;
    }

    public void LoadData()
    {
        clProfileManagerDefs.stIdleData data = clGameRefs.pProfileManager.mGetIdleData();
        strengthLevel = data.strengthLevel;
        speedLevel = data.speedLevel;
        skippingLevel = data.skippingLevel;
        offlineLevel = data.offlineLevel;
        targetLevel = data.targetLevel;
        idleSystemInitialized = true;
    }

    void SaveData()
    {
        clProfileManagerDefs.stIdleData data;
        data.strengthLevel = this.strengthLevel;
        data.speedLevel = this.speedLevel;
        data.skippingLevel = this.skippingLevel;
        data.offlineLevel = this.offlineLevel;
        data.targetLevel = this.targetLevel;
        // Every save stamps lastSession with local time. Offline evaluation measures from this
        // stamp, so any save restarts the offline clock.
        data.lastSession = System.DateTime.Now;
        clGameRefs.pProfileManager.mSetIdleData(data);
        clGameRefs.pProfileManager.mSaveData();
    }

    public float GetStrengthForCurrentLevel()
    {
        float baseValue = 10;
        // 10 plus 10% per level, so level 5 yields 15. Speed uses the same rule.
        return baseValue + (baseValue * (strengthLevel * 0.1f));
    }

    public float GetSpeedForCurrentLevel()
    {
        float baseValue = 10;
        return baseValue + (baseValue * (speedLevel * 0.1f));
    }

    public float GetSkippingForCurrentLevel()
    {
        float baseValue = 1;
        // 1 plus 0.1 per level, so level 5 gives 1.5.
        return baseValue + (baseValue * (skippingLevel * 0.1f));
    }

    public int GetOfflineForCurrentLevel()
    {
        float baseValue = 1;
        // Truncated to an int, so the value steps up only every ten levels: level 15 gives 2.
        return (int)(baseValue + (baseValue * (offlineLevel * 0.1f)));
    }

    public int GetStrengthPercentage()
    {
        float baseValue = 10;
        // 10 plus 10 per level, so level 5 gives 60. The other percentage getters follow the same
        // rule.
        return (int)(baseValue + (100 * (strengthLevel * 0.1f)));
    }

    public long GetStrengthUpgradeCost()
    {
        if (strengthLevel < cSWITCH_TO_LINEAR_COST_AT_LEVEL)
        {
            // For example, level 10 costs 200 * 1.16^10 ≈ 882.
            return (long)(cCOST_BASE_STRENGTH * Mathf.Pow(cPROGRESSION_POWER_STRENGTH, strengthLevel));
        }
        else
        {
            // This branch needs level 19 or more, and the first row is level 19, so a row always
            // matches.
            int foundMultiplierIndex = 0;
            for (int i = 0; i < cLINEAR_UPGRADE_DATA.Length; i++)
            {
                if (cLINEAR_UPGRADE_DATA[i].level <= strengthLevel)
                {
                    foundMultiplierIndex = i;
                }
            }

            // For example, level 80 picks the 1.1 row: 200 * 80 * 1.1 + 0 = 17600.
            return (long)((cCOST_BASE_STRENGTH * strengthLevel * cLINEAR_UPGRADE_DATA[foundMultiplierIndex].multiplier) + cLINEAR_UPGRADE_DATA[foundMultiplierIndex].offset);
        }
    }

    public int GetSpeedPercentage()
    {
        float baseValue = 10;
        return (int)(baseValue + (100 * (speedLevel * 0.1f)));
    }

    public long GetSpeedUpgradeCost()
    {
        //Return exponential progressin if level is below switching
        if (speedLevel < cSWITCH_TO_LINEAR_COST_AT_LEVEL)
        {
            return (long)(cCOST_BASE_SPEED * Mathf.Pow(cPROGRESSION_POWER_SPEED, speedLevel));
        }
        else
        {
            int foundMultiplierIndex = 0;
            for (int i = 0; i < cLINEAR_UPGRADE_DATA.Length; i++)
            {
                if (cLINEAR_UPGRADE_DATA[i].level <= speedLevel)
                {
                    foundMultiplierIndex = i;
                }
            }

            return (long)((cCOST_BASE_SPEED * speedLevel * cLINEAR_UPGRADE_DATA[foundMultiplierIndex].multiplier) + cLINEAR_UPGRADE_DATA[foundMultiplierIndex].offset);
        }
    }

    public int GetSkippingPercentage()
    {
        float baseValue = 10;
        return (int)(baseValue + (100 * (skippingLevel * 0.1f)));
    }

    public long GetSkippingUpgradeCost()
    {
        //Return exponential progressin if level is below switching
        if (skippingLevel < cSWITCH_TO_LINEAR_COST_AT_LEVEL)
        {
            return (long)(cCOST_BASE_SKIPPING * Mathf.Pow(cPROGRESSION_POWER_SKIPPING, skippingLevel));
        }
        else
        {
            int foundMultiplierIndex = 0;
            for (int i = 0; i < cLINEAR_UPGRADE_DATA.Length; i++)
            {
                if (cLINEAR_UPGRADE_DATA[i].level <= skippingLevel)
                {
                    foundMultiplierIndex = i;
                }
            }

            return (long)((cCOST_BASE_SPEED * skippingLevel * cLINEAR_UPGRADE_DATA[foundMultiplierIndex].multiplier) + cLINEAR_UPGRADE_DATA[foundMultiplierIndex].offset);
        }
    }

    public int GetOfflinePercentage()
    {
        float baseValue = 10;
        return (int)(baseValue + (100 * (offlineLevel * 0.1f)));
    }

    public long GetOfflineUpgradeCost()
    {
        //Return exponential progressin if level is below switching
        if (offlineLevel < cSWITCH_TO_LINEAR_COST_AT_LEVEL)
        {
            return (long)(cCOST_BASE_OFFLINE * Mathf.Pow(cPROGRESSION_POWER_OFFLINE, offlineLevel));
        }
        else
        {
            int foundMultiplierIndex = 0;
            for (int i = 0; i < cLINEAR_UPGRADE_DATA.Length; i++)
            {
                if (cLINEAR_UPGRADE_DATA[i].level <= offlineLevel)
                {
                    foundMultiplierIndex = i;
                }
            }

            return (long)((cCOST_BASE_OFFLINE * offlineLevel * cLINEAR_UPGRADE_DATA[foundMultiplierIndex].multiplier) + cLINEAR_UPGRADE_DATA[foundMultiplierIndex].offset);
        }
    }

    public long GetOfflineEarningsPerMinute()
    {
        long baseCost = GetOfflineUpgradeCost();
        // The rate per minute is the current offline upgrade cost spread over an hour and
        // truncated, so a cost of 200 gives 3 per minute.
        return (long)(baseCost / 60f);
    }

    public long GetOfflineEarningsForMinutes(long minutes)
    {
        // At 3 per minute, 1 minute pays 0 and 60 minutes pay 180. Two days are capped at 1440
        // minutes, which pays 4320. A negative count, as from a clock set back, is below the
        // minimum and pays 0.
        if(minutes >= cOFFLINE_MINIMUM_MINUTES_TO_EARN)
        {
            if (minutes > (1440)) //Cap offline calculations to 24 hours (1440)
            {
                minutes = 1440;
            }

            long earningsPerMinute = GetOfflineEarningsPerMinute();
            long calculatedEarnings = earningsPerMinute * minutes;

            if (DEBUG_GetOfflineEarnings == true)
            {
                Debug.Log("OFFLINE EARNINGS DEBUG");
                Debug.Log("Upgrade cost: " + GetOfflineUpgradeCost());
                Debug.Log("Earnings per minute: " + earningsPerMinute);
                Debug.Log("minutes: " + minutes + "  | Total Earning: " + calculatedEarnings.ToString("N"));
            }

            return calculatedEarnings;
        }

        return 0;
    }

    public int GetCurrentTarget()
    {
        return cUNLOCK_TARGET_BASE + (targetLevel * cUNLOCK_TARGET_BASE);
    }

    public int GetNewTarget(int bestTarget)
    {
        // Raises targetLevel until the target exceeds bestTarget, then returns that target. With
        // targetLevel 0 and best 1200, the loop checks 500, 1000 and 1500 and stops at level 2.
        // The new level stays in memory until the next SaveData.
        int valueCheck = GetCurrentTarget();
        while (valueCheck <= bestTarget)
        {
            targetLevel++;
            valueCheck = GetCurrentTarget();
        }

        return valueCheck;
    }

    public void UpgradeParameterStrength(bool forFree)
    {
        if (!forFree)
        {
            // The cost is read before the level increments, so the player pays the price of the
            // current level. forFree skips the deduction but still raises the level and saves it.
            // The other three upgrade methods work the same way.
            long cost = GetStrengthUpgradeCost();
            clGameRefs.pProfileManager.mDecShopTokens(cost);
        }

        strengthLevel++;
        SaveData();
    }

    public void UpgradeParameterSpeed(bool forFree)
    {
        if (!forFree)
        {
            long cost = GetSpeedUpgradeCost();
            clGameRefs.pProfileManager.mDecShopTokens(cost);
        }

        speedLevel++;
        SaveData();
    }

    public void UpgradeParameterSkipping(bool forFree)
    {
        if (!forFree)
        {
            long cost = GetSkippingUpgradeCost();
            clGameRefs.pProfileManager.mDecShopTokens(cost);
        }

        skippingLevel++;
        SaveData();
    }

    public void UpgradeParameterOffline(bool forFree)
    {
        if (!forFree)
        {
            long cost = GetOfflineUpgradeCost();
            clGameRefs.pProfileManager.mDecShopTokens(cost);
        }

        offlineLevel++;
        SaveData();
    }

    public void EventEndRun(float playerZ)
    {
        runHasEnded = true;
        // The score is the player's Z position truncated to an int. It is stored as points and as
        // the profile score before any popup opens.
        runScore = (int)playerZ;

        clGameData.pProperties.pPoints = runScore;

        clGameRefs.pProfileManager.mSetScore(clGameData.pProperties.pPoints);
        clGameRefs.pProfileManager.mSaveData();

        bool success = false;
        int unlockIndex = -1;

        if (clGameRefs.pEngine.pScript.theInterface.progressTargetReached == true)
        {
            // A character is unlocked only when the interface reports the progress target reached
            // and group 0 has a product available. The unlock is saved before the popup opens.
            unlockIndex = clGameRefs.pProfileManager.mGetNextProductAvailableForPurchase(0); //0 is the char group index - See is there is any to be unlocked

            if (unlockIndex != -1)
            {
                clGameRefs.pProfileManager.mSetShopPurchaseState(unlockIndex, true); //Inits the new item as bought in slot 0
                clGameRefs.pProfileManager.mSetShopIndex(unlockIndex); //this auto selects the new item
                clGameRefs.pProfileManager.mSaveData();
                success = true;
            }
        }

        if (success == true)
        {
            clPopupFunnyUnlock.BallToBeUnlockedIndex = unlockIndex;
            // When the unlock popup is dismissed it fires NTF_FIRE_COLLECT_RUN_MONEY_POPUP, which
            // opens the collect popup. Without an unlock, the collect popup opens at once.
            clGameRefs.pMenuManager.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_UNLOCK_CHAR, string.Empty, string.Empty, string.Empty, "NTF_FIRE_COLLECT_RUN_MONEY_POPUP", false);
        }
        else
        {
            FireCollectRunMoneyPopup();
        }
    }

    //Funny unlock needed a delay in the trigger for ad management, otherwise it would trigger the ad before the popup appeared - This takes care of it.
    public void NTF_FIRE_COLLECT_RUN_MONEY_POPUP()
    {
        FireCollectRunMoneyPopup();
    }

    void FireCollectRunMoneyPopup()
    {
        clGameRefs.pMenuManager.pPopupManager.RequestPopupYesNo(clPopupManager.POPUP_ID_END_RUN, string.Empty, string.Empty, string.Empty, string.Empty, "NTF_BTN_COLLECT_RUN", false);
    }
    //Collect Ball Popup Response
    public void NTF_BTN_COLLECT_RUN(clNotification n)
    {
        // Button A collects the run score. Button B asks for a rewarded video to double it, and
        // falls back to a single collect when no video is loaded. Any other result does nothing.
        int response = (int)n.pData[clPopupManager.HASH_RESULT];

        switch (response)
        {
            case clPopupManager.RESULT_BTN_A:
                if(DEBUG_Verbose)
                {
                    Debug.Log("Just collect");
                }
                CollectRunMoney(false);
                break;

            case clPopupManager.RESULT_BTN_B:
                if (DEBUG_Verbose)
                {
                    Debug.Log("Collect Double Video reward");
                }
                // Set before the video starts, so the shared callback HasVideoRewardResult pays
                // out the run and not the offline amount.
                videoRewardTarget = cVIDEO_REWARD_TARGET_COLLECT_END_RUN;

                if (clGameRefs.pAdManager.mIsVideoRewardLoaded())
                {
                    FireLockPopup();
                    clGameRefs.pAdManager.mShowVideoReward(HasVideoRewardResult);
                }
                else
                {
                    //Collect as normal if not available
                    CollectRunMoney(false);
                }
                break;
        }
    }

    public void FireLockPopup()
    {
        pPopUpInterID = clGameRefs.pMenuManager.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_JUST_SPINNER, string.Empty, string.Empty, string.Empty, false, 0f);
    }

    public void HasVideoRewardResult(bool completed)
    {
        // Every video outcome pays. A completed video doubles the amount, and an incomplete one
        // still pays the single amount.
        clGameRefs.pMenuManager.pPopupManager.RequestDismissPopUp(pPopUpInterID); //Dismisses the Lock Popup

        switch (videoRewardTarget)
        {
            case cVIDEO_REWARD_TARGET_COLLECT_END_RUN:
                CollectRunMoney(completed);
                break;

            case cVIDEO_REWARD_TARGET_COLLECT_OFFLINE:
                CollectOfflineMoney(completed);
                break;
        }
    }

    public void mInterstitialCallback()
    {
        triggerGameOver = true;
    }

    public void CollectRunMoney(bool doubleAmount)
    {
        long addAmount;

        if (doubleAmount == false)
        {
            addAmount = runScore;
        }
        else
        {
            // A runScore of 150 adds 300.
            addAmount = runScore * 2;
        }

        clGameRefs.pProfileManager.mAddShopTokens(addAmount);
        GetNewTarget(clGameRefs.pProfileManager.mGetScoreBest());
        SaveData();

        if(clGameRefs.pEngine != null && clGameRefs.pEngine.pScript != null && clGameRefs.pEngine.pScript.theInterface != null)
        {
            clGameRefs.pEngine.pScript.theInterface.EventPlayerReceivedMoney();
        }
        
        mFireParticle(clGameDefs.cPARTICLE_COLLECT_MONEY, vectorParticleCollect);

        // Only the single collect shows an interstitial, and its callback sets triggerGameOver.
        // Without a loaded interstitial, or after a doubled collect, triggerGameOver is set right
        // away.
        if (doubleAmount != true)
        {
            if (clGameRefs.pAdManager.mIsInterstitialLoaded())
            {
                clGameRefs.pAdManager.mShowInterstitial(mInterstitialCallback);
            }
            else
            {
                triggerGameOver = true;
            }

            if (DEBUG_Verbose)
            {
                Debug.Log("Call interstitial");
            }
        }
        else
        {
            triggerGameOver = true;
        }
    }

    public void ResetForNewRun()
    {
        triggerGameOver = false;
        runHasEnded = false;
    }

    public void EvaluateDelayedOfflineEarnings()
    {
        // Runs an evaluation postponed by EvaluateOfflineEarnings, using the idle data captured at
        // that time. The flag is cleared first, so it runs once per postponement.
        if(delayedIdleEarningsEvaluationRequest)
        {
            Debug.Log("Delayed offline earning evaluation...");
            delayedIdleEarningsEvaluationRequest = false;
            EvaluateOfflineEarnings(true);
        }
    }
    //-----------------------------------------WHEN APP IS COMPLETLY SHUTDOWN BY CLOSING IT BY SWIPING IT UP: There are no events to trigger in this occasion
    void OnApplicationPause(bool pauseStatus)
    {
        //IDLE OFFLINE EVALUATION
        //Click icon or NOTIFICATION fires only OnAppPause(false) but not OnAppPause(true - since it wasn't paused)
        //HOME button: fires OnAppPause(true) then OnApplicationPause(false) 
        if (pauseStatus == true)
        {
            if(idleSystemInitialized == true)
            {
                if(DEBUG_Verbose)
                {
                    Debug.Log("Aplication exit - Saving idle data");
                }

                // Saving on pause stamps lastSession, which marks the start of the offline period.
                SaveData();
            }
            else
            {
                if (DEBUG_Verbose)
                {
                    Debug.Log("Aplication exit - System not init. bypassing save data");
                }
            }
        }
        //Aplication return from background or Closing by OnApplicationPause - evaluate offline earnings
        else
        {
            if (idleSystemInitialized == true)
            {
                if (collectingOfflinePopupActive == false)
                {
                    if (DEBUG_Verbose)
                    {
                        Debug.Log("Aplication Enter - Preparing to evaluate offline earnings");
                    }

                    EvaluateOfflineEarnings(false);
                }
                else
                {
                    if (DEBUG_Verbose)
                    {
                        Debug.Log("Aplication Enter - Collect popup already active. Bypassing.");
                    }
                }
            }
            else
            {
                if (DEBUG_Verbose)
                {
                    Debug.Log("Aplication Enter - System not init. bypassing Evaluation of idle earnings");
                }
            }
        }
    }

    void EvaluateOfflineEarnings(bool delayed)
    {
        // An open offline popup cancels the evaluation outright. An end-run popup, an unlock popup
        // or a flying jumper only postpones it.
        if(collectingOfflinePopupActive == true)
        {
            Debug.Log("Canceling offline earning due to already active offline popup...");
            return;
        }

        if ((clPopupEndRun.isActive == true) || (clPopupFunnyUnlock.isActive == true) || (clJumper.isFlying == true))
        {
            if(clPopupEndRun.isActive == true)
            {
                Debug.Log("Canceling offline earning due to active end run popup...Delaying offline calculation");
            }

            if(clPopupFunnyUnlock.isActive == true)
            {
                Debug.Log("Canceling offline earning due to char unlock popup...Delaying offline calculation");
            }

            if(clJumper.isFlying == true)
            {
                Debug.Log("Canceling offline earning due to jumper flying...Delaying offline calculation");
            }

            // The snapshot keeps the pre-run lastSession. CollectRunMoney's later SaveData would
            // otherwise restamp it and lose the time spent away.
            delayedData = clGameRefs.pProfileManager.mGetIdleData();
            delayedIdleEarningsEvaluationRequest = true;
            return;
        }

        if (DEBUG_Verbose)
        {
            Debug.Log("Evaluating offline earnings...");
        }

        clProfileManagerDefs.stIdleData idleData;
        if(delayed == false)
        {
            idleData = clGameRefs.pProfileManager.mGetIdleData();
        }
        else
        {
            idleData = delayedData;
        }
        

        TimeSpan timeSpan = DateTime.Now.Subtract(idleData.lastSession);

        // Local time is used, and minutes are truncated, so 2 minutes 59 seconds counts as 2.
        int offlineMinutesCount = (int)timeSpan.TotalMinutes;
        long calculatedEarnings = GetOfflineEarningsForMinutes(offlineMinutesCount);

        if(DEBUG_Verbose)
        {
            Debug.Log("Offline earnings = " + calculatedEarnings + " for a period of minutes: " + offlineMinutesCount);
        }

        //Return earnings amount for the offline popup and prepare it, because we don't want to show a popup with nothing
        if (calculatedEarnings > 0)
        {
            // Set before the request, so a resume while the popup is up cannot start a second
            // evaluation.
            collectingOfflinePopupActive = true;
            // Static amount that the popup shows and that CollectOfflineMoney later pays.
            clPopupOfflineEarnings.offlineEarningsBaseAmount = calculatedEarnings;
            clGameRefs.pMenuManager.pPopupManager.RequestPopupYesNo(clPopupManager.POPUP_ID_OFFLINE_EARNINGS, string.Empty, string.Empty, string.Empty, string.Empty, "NTF_BTN_COLLECT_OFFLINE", true);
        }
    }

    public void NTF_BTN_COLLECT_OFFLINE(clNotification n)
    {
        int response = (int)n.pData[clPopupManager.HASH_RESULT];

        switch (response)
        {
            case clPopupManager.RESULT_BTN_A:
                if (DEBUG_Verbose)
                {
                    Debug.Log("Just collect offline");
                }
                CollectOfflineMoney(false);
                break;

            case clPopupManager.RESULT_BTN_B:
                if (DEBUG_Verbose)
                {
                    Debug.Log("Collect offline Double Video reward");
                }
                videoRewardTarget = cVIDEO_REWARD_TARGET_COLLECT_OFFLINE;

                if (clGameRefs.pAdManager.mIsVideoRewardLoaded())
                {
                    FireLockPopup();
                    clGameRefs.pAdManager.mShowVideoReward(HasVideoRewardResult);
                }
                else
                {
                    //Collect as normal if not available
                    CollectOfflineMoney(false);
                }
                break;
        }
    }

    public void CollectOfflineMoney(bool doubleAmount)
    {
        long addOfflineAmount;

        if (doubleAmount == false)
        {
            addOfflineAmount = clPopupOfflineEarnings.offlineEarningsBaseAmount;
        }
        else
        {
            addOfflineAmount = clPopupOfflineEarnings.offlineEarningsBaseAmount * 2;
        }

        clGameRefs.pProfileManager.mAddShopTokens(addOfflineAmount);
        // The save restamps lastSession, so the next offline period starts from this collect.
        SaveData();

        // Cleared here so that the next resume or startup can evaluate again.
        collectingOfflinePopupActive = false;

        // After a run has ended or while a game over is pending, the coins are still paid and
        // saved, but the money feedback and particle are skipped.
        if(runHasEnded == true || triggerGameOver == true)
        {
            return;
        }

        if (clGameRefs.pEngine != null && clGameRefs.pEngine.pScript != null && clGameRefs.pEngine.pScript.theInterface != null)
        {
            clGameRefs.pEngine.pScript.theInterface.EventPlayerReceivedMoney();
        }

        mFireParticle(clGameDefs.cPARTICLE_COLLECT_MONEY, vectorParticleCollect);
    }

    protected void mFireParticle(string aParticle, Vector3 aPosition)
    {
        // An empty name does nothing. Otherwise the prefab is loaded by path from Resources,
        // instantiated, named after the particle and placed at the given world position.
        if (aParticle.Length > 0)
        {
            string lParticleName = clGameDefs.cPREFAB_PARTICLE_PATH + aParticle;
            GameObject lParticle = Instantiate(Resources.Load(lParticleName)) as GameObject;

            if (lParticle != null)
            {
                lParticle.name = aParticle;
                lParticle.transform.position = aPosition;
            }
        }
    }
}
