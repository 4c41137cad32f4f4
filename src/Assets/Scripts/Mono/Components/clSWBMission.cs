/*
 * One row of a swipeable mission list. `SetParameters` stores the row's mission and position, then
 * builds the row from the current mission ID and slot state reported by clMissionSystem. It picks
 * one of five display states, shows that state's pivot and bullet color, and fills the title,
 * description and progress text. A row waiting on an unlock time shows a countdown that `Update`
 * redraws every frame. When the time passes, the row is rebuilt, which unlocks the mission through
 * clMissionSystem. `RefreshState` and `DisableCollectButton` let outside code rebuild the row or
 * stop collection.
 */
using UnityEngine;
using System;
using TMPro;

/*
State      Day Title  Mission Description     Percentage
Final      Completed  Completed Last Mi       Hidden
Unlocked   MIssion x  Mission Description     Number
Collect    Collect    Ready to Complete       Hidden
Next       MIssion x  Locked--Unlock in x     Hidden
Locked     Final      Locked  (Last Mission)  Hidden 
*/

public class clSWBMission : clSwipeControlBlock
{
    //========================================================================================
    //========================================================================================
    // Setup UI
    //========================================================================================
    //========================================================================================
    public const int STATE_FINAL = 0;
    /// <summary>
    /// These codes are stored in `currentState`. The block comment above lists what each one shows.
    /// </summary>
    public const int STATE_UNLOCKED = 1;
    public const int STATE_COLLECT = 2;
    public const int STATE_NEXT = 3;
    public const int STATE_LOCKED = 4;

    /// <summary>
    /// Set only through `SetParameters`. `missionID` is also used as the index into
    /// clMissionDefs.missionDefinitions.
    /// </summary>
    public int swipeBlockIndex;
    public int missionID;
    public int missionSlotID;
    public bool isLastBlock;

    [Header("State Pivots")]
    public GameObject stateFinal;
    public GameObject stateUnlocked;
    public GameObject stateLocked;
    public GameObject stateCollect;
    public GameObject stateNext;

    [Header("Text")]
    public TextMeshPro txtMissionTitle;
    public TextMeshPro txtMissionDesc;
    public TextMeshPro txtPercentage;

    [Header("Sprites renderers")]
    public SpriteRenderer srBullet;
    public SpriteRenderer srSplitter;

    [Header("Color")]
    public Color32 colorGreen;
    public Color32 colorOrange;
    public Color32 colorBlue;
    public Color32 colorRed;

    [Header("Touch Components")]
    public clMenuTouchComponent tcBtnCollect;

    [Header("State")]
    public int currentState;

    /// <summary>
    /// True only while this row is in STATE_NEXT and its unlock time is still in the future.
    /// `Update` polls it to drive the countdown.
    /// </summary>
    bool doProcessLockedMissionTimer;
    DateTime lockedMissionTimer;


    void Start()
    {
    }


    /// <summary>
    /// `Start` is empty, so a row shows nothing meaningful until this is called.
    /// </summary>
    public void SetParameters(int swipeBlockIndex, int missionID, int missionSlotID, bool isLastBlock)
    {
        this.swipeBlockIndex = swipeBlockIndex;
        this.missionID = missionID;
        this.missionSlotID = missionSlotID;
        this.isLastBlock = isLastBlock;

        SetupInterfaceForMissionsystemCurrentState();
    }


    //========================================================================================
    //========================================================================================
    // ===============================================================================
    //========================================================================================
    //========================================================================================
    // Setup Block Parameters
    //========================================================================================
    public void SetupInterfaceForMissionsystemCurrentState()
    {
        //-----------------------------------------------
        //-----------------------------------------------
        // Reset block. Note: collect state has already called the DisableCollectButton()...this is just a double-tap
        stateFinal.SetActive(false);
        stateCollect.SetActive(false);
        stateLocked.SetActive(false);
        stateUnlocked.SetActive(false);
        stateNext.SetActive(false);

        // The collect button is switched off on every rebuild and switched back on only in the
        // STATE_COLLECT branch.
        tcBtnCollect.SetInputEnabled(false); // sends notificatio to avoid getting off-swipe

        //-----------------------------------------------
        //-----------------------------------------------
        // Compare missions to determine block state
        clMissionSystem cmissionSys = clMissionSystem.GetInstance();

        // A current mission ID of -1 is treated as "every mission done".
        int currentMission = cmissionSys.GetCurrentMissionID();
        int state = cmissionSys.GetMissionSystemSlotState();

        // Determine state.
        if ((missionID < currentMission) || (currentMission == -1))
        {
            currentState = STATE_FINAL;
        }
        else if (missionID == currentMission)
        {
            // If the slot state matches none of the three cases, `currentState` keeps its previous
            // value. On the first build, that is the Inspector value.
            switch (state)
            {
                case clMissionSystem.cMISSION_STATE_COMPLETED:
                    currentState = STATE_COLLECT;
                    break;

                case clMissionSystem.cMISSION_STATE_LOCKED:
                    currentState = STATE_NEXT;
                    break;

                case clMissionSystem.cMISSION_STATE_UNLOCKED:
                    currentState = STATE_UNLOCKED;
                    break;
            }
        }
        else
        {
             currentState = STATE_LOCKED;
        }


        //-----------------------------------------------
        //-----------------------------------------------
        // SETUP STATE
        bool doSetupByMissionID = false;
        bool doSetupCollectState = false;
        bool doSetupLockedState = false;
        bool doSetupUnlockedState = false;

        // Cleared on every rebuild, so a row that leaves STATE_NEXT stops its countdown. Only the
        // waiting branch below turns it on again.
        doProcessLockedMissionTimer = false;

        switch (currentState)
        {
            case STATE_FINAL:
                stateFinal.SetActive(true);
                srBullet.color = colorGreen;
                doSetupByMissionID = true;
                break;

            case STATE_UNLOCKED:
                stateUnlocked.SetActive(true);
                srBullet.color = colorOrange;
                doSetupByMissionID = true;
                doSetupUnlockedState = true;
                break;

            case STATE_COLLECT:
                stateCollect.SetActive(true);
                srBullet.color = colorBlue;
                doSetupByMissionID = true;
                tcBtnCollect.SetInputEnabled(true);
                break;


            case STATE_NEXT:
                stateNext.SetActive(true);
                srBullet.color = colorRed;
                // Here `doSetupCollectState` only means "blank the description", which leaves room
                // for the countdown text that `ProcessMissionUnlockTimer` writes.
                doSetupCollectState = true;
                lockedMissionTimer = clMissionSystem.GetCurrentMissionUnlockTime();

                bool isLockedTimerOver = false;

                // Compares local-clock ticks with the stored unlock time. A time exactly equal to
                // now counts as passed.
                if (DateTime.Now.Ticks >= lockedMissionTimer.Ticks)
                {
                    isLockedTimerOver = true;
                }

                if (isLockedTimerOver)
                {
                    doProcessLockedMissionTimer = false;
                    clMissionSystem.UnlockCurrentMission();

                    doSetupByMissionID = true;
                    doSetupCollectState = false;
                    // Once the mission is unlocked, the whole row is rebuilt from the new slot
                    // state. After that nested call returns, this call carries on and rewrites the
                    // title and description again. That is why the two flags are changed just
                    // before it.
                    SetupInterfaceForMissionsystemCurrentState(); // might as well just refresh the whole block.
                }
                else
                {
                    doProcessLockedMissionTimer = true;
                }

                break;

            case STATE_LOCKED:
                stateLocked.SetActive(true);
                srBullet.color = colorRed;
                doSetupLockedState = true;
                break;
        }


        // The title is the localized day word, then the mission number counted from 1, then a
        // localized suffix. For example, missionID 0 reads "<day> 1<suffix>".
        string missionTitle = clMissionLocStrings.cMSTR_MISSION_DAY[clGameData.pLocalization.pLanguageIdx] + " " + (missionID + 1);
        txtMissionTitle.text = missionTitle + clMissionLocStrings.cMSTR_MISSION_DAY_SUFFIX[clGameData.pLocalization.pLanguageIdx];

        if (doSetupByMissionID)
        {
            string desc = clMissionDefs.missionDefinitions[missionID].missionDesc[clGameData.pLocalization.pLanguageIdx];
            // Descriptions longer than 30 characters are passed to the helper with a width of 28.
            // Shorter ones are shown unchanged.
            if (desc.Length > 30)
            {
                txtMissionDesc.text = clAuxFunctions.mBoxStringAtCharCountNoReturnAtTheEnd(28, desc);
            }
            else
            {
                txtMissionDesc.text = desc;
            }
        }

        if (doSetupCollectState)
        {
            txtMissionDesc.text = string.Empty;
        }

        // Locked rows show only the localized "locked" text in place of a description.
        if (doSetupLockedState)
        {
            txtMissionDesc.text = clMissionLocStrings.cMSTR_LOCKED[clGameData.pLocalization.pLanguageIdx];
        }

        if (doSetupUnlockedState)
        {
            // For overTime missions, progress comes from the profile's executed amount. For
            // others, it comes from the slot's buffer value. Either way it is shown over the
            // target, for example "3/10".
            if (clMissionDefs.missionDefinitions[missionID].overTime)
            {
                txtPercentage.text = clMissionSystem.GetCurrentMissionProfileExecutedAmount() + "/" + clMissionDefs.missionDefinitions[missionID].targetAmount;
            }
            else
            {
                txtPercentage.text = clMissionSystem.missionSlot.bufferValue + "/" + clMissionDefs.missionDefinitions[missionID].targetAmount;
            }
        }


        // The splitter is only ever hidden here, never re-shown, so a row first set up as the last
        // block keeps it hidden.
        if (isLastBlock)
        {
            srSplitter.gameObject.SetActive(false);
        }
    }


    void Update()
    {
        // The countdown runs only while the flag set in the STATE_NEXT branch is on.
        if (doProcessLockedMissionTimer)
        {
            ProcessMissionUnlockTimer();
        }
    }

    //========================================================================================
    //========================================================================================
    //
    //========================================================================================
    //========================================================================================
    public void DisableCollectButton()
    {
        // Switches off collect input without rebuilding. A later rebuild switches it off again
        // unless the state is STATE_COLLECT.
        tcBtnCollect.SetInputEnabled(false);
    }

    public void RefreshState()
    {
        SetupInterfaceForMissionsystemCurrentState();
    }

    public void ProcessMissionUnlockTimer()
    {
        // `timeLeft` becomes negative once the unlock time has passed. The rebuild then takes the
        // unlock path and clears the flag.
        TimeSpan timeLeft = lockedMissionTimer.Subtract(DateTime.Now);
        if (timeLeft.TotalSeconds < 0)
        {
            SetupInterfaceForMissionsystemCurrentState();
        }
        else
        {
            // Shows the Hours, Minutes and Seconds parts, two digits each. For example, 1 h 5 min
            // 9 s left reads "01:05:09" between the localized prefix and suffix.
            txtMissionDesc.text = clMissionLocStrings.cMSTR_UNLOCKS_IN[clGameData.pLocalization.pLanguageIdx] + " " + timeLeft.Hours.ToString("00") + ":" + timeLeft.Minutes.ToString("00") + ":" + timeLeft.Seconds.ToString("00") + clMissionLocStrings.cMSTR_UNLOCKS_IN_SUFFIX[clGameData.pLocalization.pLanguageIdx];
        }
    }
}
