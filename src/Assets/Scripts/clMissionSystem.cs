using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
/// <summary>
/// Tracks a single mission slot against the profile's saved progress. State is static; the instance
/// handles saving and the in-game display.
/// </summary>
public class clMissionSystem : MonoBehaviour
{
	protected clIngameAchievementDisplayData inGameAchievementDisplayData;
	/// <summary>
	/// Queues completed slot ids and shows them one feedback object at a time.
	/// </summary>
	public class clIngameAchievementDisplayData
	{
		public clMissionSystem		manager;
		public Queue<int>			slotQueue;
		public int					currentSlotID;
		public int					currentState;
		public clMissionFeedback	feedbackScript;
		
		public const int STATE_IDLE = 0;
		public const int STATE_DISPLAY_WAIT = 1;
		
		///////////////////////////////////////////////
		// CTOR
		///////////////////////////////////////////////
		
		public clIngameAchievementDisplayData(clMissionSystem manager_)
		{
			manager			= manager_;
			slotQueue		= new Queue<int>();
			resetInGameMissionAchievementDisplay();
		}
		
		///////////////////////////////////////////////
		// Will register a completed mission (slot) id
		///////////////////////////////////////////////
		
		public void RegisterMissionSlotCompleted(int slotID_)
		{
			slotQueue.Enqueue(slotID_);
		}
		
		///////////////////////////////////////////////
		// Will reset the in game mission queue for display management
		///////////////////////////////////////////////
		
		public void resetInGameMissionAchievementDisplay()
		{
			// -1 means no slot is being shown.
			currentSlotID	= -1;
			while(slotQueue.Count != 0)
			{
				slotQueue.Dequeue();
			}
			currentState	= STATE_IDLE;
			if(feedbackScript != null)
			{
				GameObject.DestroyObject(feedbackScript.gameObject);
				feedbackScript = null;
			}
		}
		
		///////////////////////////////////////////////
		// Will be called at update to process in game mission display
		///////////////////////////////////////////////

		public void processInGameMissionAchievementDisplay()
		{
			switch(currentState)
			{
				case STATE_IDLE:
					if(slotQueue.Count != 0)
					{
						currentSlotID			= slotQueue.Dequeue();
						int orgMissionID		= clMissionSystem.missionSlot.missionID;
						
						GameObject feedbackObj = GameObject.Instantiate(manager.feedbackPrefab);
						if(feedbackObj != null)
						{
							feedbackScript = feedbackObj.GetComponent<clMissionFeedback>();
							if(feedbackScript == null)
							{
								Debug.Log("ERROR: Unable to retrieve feedback script from feedback prefab!");
								// The slot is already dequeued, so this completion is dropped and
								// the state stays idle.
								break;
							}
							// Text is picked by the current language index.
							feedbackScript.SetText(clMissionLocStrings.cMSTR_MISSION_COMPLETED[clGameData.pLocalization.pLanguageIdx]);
							clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_MISSION_COMPLETED);
						}
						else
						{
							Debug.Log("ERROR: Unable to instantiate mission feedback object");
						}
						// Also reached when instantiation failed. feedbackScript is then null, so
						// the next update goes straight back to idle.
						currentState = STATE_DISPLAY_WAIT;
					}
				break;
				case STATE_DISPLAY_WAIT:
					// Unity's == null turns true once the feedback object is destroyed, so this
					// waits until the object removes itself.
					if(feedbackScript == null)
					{
						currentState = STATE_IDLE;
					}
				break;
			}
		}
	}
	
	
	
	//////////////////////////////////////////////////////////////////
	// Members
	//////////////////////////////////////////////////////////////////

	public GameObject feedbackPrefab;
	
	/// <summary>
	/// Values returned by GetMissionSystemSlotState.
	/// </summary>
	public const int cMISSION_STATE_UNLOCKED	= 0;
	public const int cMISSION_STATE_LOCKED		= 1;
	public const int cMISSION_STATE_COMPLETED	= 2;
	
	private static clMissionSystem		instance						=	null;	// Singleton pattern
	/// <summary>
	/// Static and shared. Only one mission runs at a time.
	/// </summary>
	public static clMissionDefs.stMissionData	missionSlot;
	
	public static bool	disableSystem					=	false;		// should be set to true when all missions were completed
	public static bool	ignoreMissionNotifications		=	false;		// should be set to true when NO notifications should be captured by the system.
	
	
	public static	bool	imediateEvaluationRequestFlag		=	false;	// Flag to request immediate evaluation
	/// <summary>
	/// Incremented on each completion and cleared in Update.
	/// </summary>
	public static	int		missionCompletedOnexecutionFrameCount=	0;	// Flag to check if a mission completion evaluatio was done last frame->notification might've been sent before but not called this frame, evaluate once more
	public static	bool	missionCompletedProcessFlag			=	false;	// allow for additional processes on mission completion, like warning hint.
	
	////////////////////////////////////////////////////////////////////////
	// Data loaded for profile : THIS DATA MAY BE EFFECTED BY DEBUG SYSTEM!
	////////////////////////////////////////////////////////////////////////
	private static clMissionDefs.stMissionProfileData	pProfilesMissionData;
	
	
	public static bool hasEvaluatedDailyChallengePopupOnAppStartup = false;
	
	////////////////////////////////////////////////////////////////////////
	// Save Data System
	////////////////////////////////////////////////////////////////////////
	
	string pFilePath;
	private	const	string	cDATA_FILENAME	= "ms.dat";
	
	////////////////////////////////////////////////////////////////////////
	public void ClearVisuals()
	{
		inGameAchievementDisplayData.resetInGameMissionAchievementDisplay();
	}
	
	////////////////////////////////////////////////////////////////////////
	void Start()
	{
		// Static fields outlive scene reloads, so they are reset here each time the component
		// starts.
		instance							= 	this;
		disableSystem						=	false;		// should be set to true when all missions were completed
		ignoreMissionNotifications			=	false;		// should be set to true when NO notifications should be captured by the system.

		imediateEvaluationRequestFlag		=	false;	// Flag to request immediate evaluation
		missionCompletedOnexecutionFrameCount=	0;	// Flag to check if a mission completion evaluatio was done last frame->notification might've been sent before but not called this frame, evaluate once more
		missionCompletedProcessFlag			=	false;	// allow for additional processes on mission completion, like warning hint.
			// Created before any early return, so ClearVisuals works even when the system is
			// disabled.
			inGameAchievementDisplayData		= new clIngameAchievementDisplayData(this);
		///// /////////////////////////////////////
		// Load Saved Data
		///// /////////////////////////////////////
	 	ResetProfileData(); // just in case there is a need to exit before it is initialized
		pFilePath							= clAuxFunctions.mGetApplicationSavePath() + cDATA_FILENAME;
		bool lIsFileSaved					= File.Exists(pFilePath);	
	    if(lIsFileSaved)
	    {
	        mLoadData();
	    }
	    else
	    {
			// A first run writes the defaults: mission 0, locked, unlocking 5 seconds after
			// startup.
			mSaveData();
	    }
		
		
		// An index past the last mission means every mission is done.
		if(pProfilesMissionData.pCurrentMissionIndex >= clMissionDefs.MISSION_COUNT)
		{
			disableSystem						=	true;		// should be set to true when all missions were completed
			ignoreMissionNotifications			=	true;		// should be set to true when NO notifications should be captured by the system.
			Debug.Log("MS : Disabling system, all missions already completed");
		}


		if(disableSystem)
		{
			return;
		}
		
		ResetMissionSlotForProfileLoading();
		ReloadMissionSlot();
		
		
		///// /////////////////////////////////////
		// Check for proper feedback prefab definition
		///// /////////////////////////////////////

		if(!feedbackPrefab)
		{
			Debug.Log("ERROR: No feedback prefab found! Attach the prefab for in game mission display.");
		}

		///// /////////////////////////////////////
		// Check for mission / challenge A/B Test settings
		///// /////////////////////////////////////
		
		ignoreMissionNotifications = false;
		// Checked after ReloadMissionSlot, so an expired lock may already have been cleared and
		// saved before the system is switched off here.
		if(clAbTests.MissionSystem() == false)
		{
			disableSystem						=	true;		// should be set to true when all missions were completed
			ignoreMissionNotifications			=	true;		// should be set to true when NO notifications should be captured by the system.
			return;
		}
	}
	
	///////////////////////////////
	// Singleton static pattern
	///////////////////////////////
	
	public static clMissionSystem GetInstance()
	{
		return instance;
	}
	
	///////////////////////////////
	// returns the current mission state
	///////////////////////////////
	public int GetMissionSystemSlotState()
	{
		// Completed takes precedence over locked.
		if(pProfilesMissionData.pCompleted == 1)
		{
			return cMISSION_STATE_COMPLETED;
		}
		if(pProfilesMissionData.pIsLocked)
		{
			return cMISSION_STATE_LOCKED;
		}
		return cMISSION_STATE_UNLOCKED;
	}
	
	///////////////////////////////
	// returns amount of executions for profile (counting as accomplished not the current run)
	///////////////////////////////
	public static int GetCurrentMissionProfileExecutedAmount()
	{
		return pProfilesMissionData.pExecutedAmount;
	}
	
	///////////////////////////////
	// returns the acomplishment date of the current locked mission
	///////////////////////////////
	public static DateTime GetCurrentMissionUnlockTime()
	{
		return pProfilesMissionData.pMissionUnlockTargetTime;
	}
	
	///////////////////////////////
	// returns if the current mission is ready for unlock, means to time has passed and the game only awaits for a user check for this,
	// it does not mean that all conditions for a mission execution are ready yet.
	///////////////////////////////
	public static bool IsCurrentMissionReadyToUnlock()
	{
		if(disableSystem)
		{
			return false;
		}
		// These range checks keep the missionDefinitions index valid.
		if(missionSlot.missionID >= clMissionDefs.MISSION_COUNT ||
			pProfilesMissionData.pCurrentMissionIndex >= clMissionDefs.MISSION_COUNT)
		{
			return false;
		}
		if(pProfilesMissionData.pIsLocked == false)
		{
			return false;
		}
		// Compares local-clock ticks, so changing the device clock moves the unlock moment.
		if(DateTime.Now.Ticks >= pProfilesMissionData.pMissionUnlockTargetTime.Ticks)
		{
			return true;
		}
		return false;
	}
	
	///////////////////////////////
	// True only the the mission is untethered (not in server side cooldown and completed
	///////////////////////////////
	public static bool IsCurrentMissionReadyToCollect()
	{
		if(disableSystem)
		{
			return false;
		}
		if(missionSlot.missionID >= clMissionDefs.MISSION_COUNT ||
			pProfilesMissionData.pCurrentMissionIndex >= clMissionDefs.MISSION_COUNT)
		{
			return false;
		}
		if(pProfilesMissionData.pCompleted == 1)
		{
			return true;
		}
		return false;
	}
	
	///////////////////////////////
	// Moves profile to next mission.
	// IMPORTANT : This function can be used for debugging or real time shifting.
	///////////////////////////////

	public void MoveToNextMission(bool inLockedState)
	{
		if(disableSystem)
		{
			return;
		}
		
		// Shift mission id for profile data
		pProfilesMissionData.pCurrentMissionIndex++;
		
		// check if need to close down the entire system
		if(pProfilesMissionData.pCurrentMissionIndex >= clMissionDefs.MISSION_COUNT)
		{
			disableSystem						=	true;		// should be set to true when all missions were completed
			ignoreMissionNotifications			=	true;		// should be set to true when NO notifications should be captured by the system.
		}
		
		// Cleanup for new mission
		pProfilesMissionData.pExecutedAmount = 0;
		pProfilesMissionData.pCompleted = 0;
		pProfilesMissionData.pIsLocked = inLockedState;
		
		
		///////////////////////////////////////////////////////////
		///// FOR TESTING ONLY - MAKES THINGS HAPPEN FASTER!
		///////////////////////////////////////////////////////////
		
		if(clAbTests.debugCohortsAreActive)
		{
			// With debug cohorts active, the lock length is read as minutes instead of hours.
			pProfilesMissionData.pMissionUnlockTargetTime = DateTime.Now.AddMinutes(clMissionDefs.cMISSION_LOCK_TIME_DEFAULT_MINUTES);
		}
		else
		{
			pProfilesMissionData.pMissionUnlockTargetTime = DateTime.Now.AddHours(clMissionDefs.cMISSION_LOCK_TIME_DEFAULT_HOURS);			
		}
		///////////////////////////////////////////////////////////
		
		
		// save
		instance.mSaveData();
	}
	
	
	///////////////////////////////
	///	Unlock current mission. This function does NOT do anything in regards to complete -> reset -> switching etc
	///////////////////////////////
	
	public static void UnlockCurrentMission()
	{
		if(disableSystem)
		{
			return;
		}
		if(pProfilesMissionData.pIsLocked == false)
		{
			Debug.Log("Trying to unlock already unlocked mission : " + pProfilesMissionData.pCurrentMissionIndex);
		}
		
		pProfilesMissionData.pIsLocked = false;
		// The lock is saved before ReloadMissionSlot runs, which activates the slot.
		instance.mSaveData();
		
		ReloadMissionSlot();
	}
	
	///////////////////////////////
	// Return the current mission ID on profile.
	///////////////////////////////
	
	public int GetCurrentMissionID()
	{
		if(disableSystem)
		{
			// -1 when disabled, the same value ResetMissionSlotForProfileLoading uses for "no
			// mission".
			return -1;
		}
		
		return missionSlot.missionID;
	}
	
	///////////////////////////////
	// Called every Update
	///////////////////////////////
	
	void Update()
	{
		if(disableSystem)
		{
			return;
		}
		
		inGameAchievementDisplayData.processInGameMissionAchievementDisplay();
		
		if(imediateEvaluationRequestFlag)
		{
			imediateEvaluationRequestFlag = false;	
			EvaluateMissionSlotsCompletion();		// The only place where the profile is updated from the missionSlot
			
			// The warning hint is shown only when a completion occurred. The engine chain is
			// null-checked because it may not exist yet.
			if(missionCompletedProcessFlag && clGameRefs.pEngine != null &&
				clGameRefs.pEngine.pScript != null && clGameRefs.pEngine.pScript.theInterface != null)
			{
				// update warning
				clGameRefs.pEngine.pScript.theInterface.HintEnableMissionWarning();
			}

		}
		if(missionCompletedProcessFlag)
		{
			// Cleared every frame whether or not an immediate evaluation ran.
			missionCompletedProcessFlag = false;
			int lFrames = missionCompletedOnexecutionFrameCount;
			missionCompletedOnexecutionFrameCount = 0;
		}
	}
	
	///////////////////////////////
	// Called when new game beginns, each mission does a different type of soft reset for new run.
	///////////////////////////////

	public static void ResetMissionSlotsForNewRun()
	{
		if(disableSystem)
		{
			return;
		}
		
		if(missionSlot.slotActive == 0)
		{
			return;
		}
		
		if(missionSlot.missionDone == 1)
		{
			return;
		}
		
		if(missionSlot.missionID == -1) // no mission type assigned
		{
			return;
		}
		
		// notify current mission
		if(clMissionDefs.missionDefinitions[missionSlot.missionID].overTime == false)
		{
			missionSlot.executedAmount = 0;
			missionSlot.bufferValue = 0;
		}
	}
	
	///////////////////////////////
	// Must be called only when the mission has been done but not yet reset
	///////////////////////////////

	public static void EvaluateMissionSlotsCompletion()
	{
		if(disableSystem)
		{
			return;
		}
		
		if(missionSlot.slotActive == 0)
		{
			return;
		}
		
		// Cosnider locked missions as well since the daily challenge returns true
		if(pProfilesMissionData.pIsLocked == true)
		{
			return;
		}
		
		// Copies slot progress into the profile and saves it straight away.
		pProfilesMissionData.pExecutedAmount = missionSlot.executedAmount;
		pProfilesMissionData.pCompleted = missionSlot.missionDone;
		
		clMissionSystem lInstance = GetInstance();
		if(lInstance != null)
		{
			lInstance.mSaveData();
		}
		
	}
	

	
	///////////////////////////////
	// Load the current mission and present it into the mission slot for execution under notifications
	///////////////////////////////
	public static void ReloadMissionSlot()
	{
		if(disableSystem)
		{
			return;
		}
		
		// may have to remove this in the future if custom profiles will be loaded with notification systems already active
		missionSlot.missionID = pProfilesMissionData.pCurrentMissionIndex;
		
		
		///////////////
		// check for locked missions
		// we cannot send notifications while running load profile (there are no listeners yet and the event will be forfited)
		///////////////
			
		
		if(pProfilesMissionData.pCompleted == 1)
		{
			// A completed mission stays inactive until the profile moves to another mission.
			missionSlot.slotActive = 0;
			return;
		}
		
		// when locked we need to check for alamr time, reload the mission once completed so the system can do some marking in the data (this is temp)
		
		if(pProfilesMissionData.pIsLocked)
		{
			// Zero or negative means the target time has passed. UnlockCurrentMission calls
			// ReloadMissionSlot again; that nested call finishes the setup with the lock cleared,
			// and the lines below then repeat the same assignments.
			if(pProfilesMissionData.pMissionUnlockTargetTime.Subtract(DateTime.Now).TotalSeconds <= 0)
			{
				UnlockCurrentMission();
				if(hasEvaluatedDailyChallengePopupOnAppStartup == false)
				{
					hasEvaluatedDailyChallengePopupOnAppStartup = true;
					// Only the first lock expiry seen while the game runs requests the daily
					// reward popup.
					clInterface.requestDailyRewardPopup = true;
				}
			}
			else
			{
				missionSlot.slotActive = 0;
				return;
			}
		}
		
		missionSlot.missionID= pProfilesMissionData.pCurrentMissionIndex;
		missionSlot.slotActive = 1;
		missionSlot.missionDone =0;
		
		// The index is in range here because Start disables the system when pCurrentMissionIndex
		// reaches MISSION_COUNT.
		if(clMissionDefs.missionDefinitions[missionSlot.missionID].overTime == true)
		{
			missionSlot.executedAmount 	= pProfilesMissionData.pExecutedAmount;
		}
		else
		{
			missionSlot.executedAmount 	= 0;
		}
	}
	
	///////////////////////////////
	// Called from outside to notify mission events, will return the value of the Notify Mission event
	///////////////////////////////

	public static int NotifyMissionEvent(int eventName, int paramCount, object paramData)
	{
		// Every rejection returns -1, the same value as the error result.
		if(disableSystem || ignoreMissionNotifications)
		{
			return -1;
		}
		
		///////////////
		// do some criteria checks for validation
		///////////////
		
		if(missionSlot.slotActive == 0)
		{
			return -1;
		}
		if(missionSlot.missionDone == 1)
		{
			return -1;
		}
		if(pProfilesMissionData.pIsLocked)
		{
			return -1;
		}
		
		int lCallbackResult = -1;

		int lValidMissionID = missionSlot.missionID;
		// A definition without a callback leaves the result at -1.
		if(clMissionDefs.missionDefinitions[lValidMissionID].evaluateConditionsCallBack != null)
		{ // evaluate on thread independent condition pattern
			lCallbackResult = clMissionDefs.missionDefinitions[lValidMissionID].evaluateConditionsCallBack(eventName, paramCount, paramData);
		}
		
		switch(lCallbackResult)
		{
			case clMissionDefs.MISSION_RESULT_NOT_COMPLETED:	// incremented, check for imediate eval flag
				if(clMissionDefs.missionDefinitions[lValidMissionID].requireImediateEvaluation)
				{
					imediateEvaluationRequestFlag = true;
				}
				break;
			
			case clMissionDefs.MISSION_RESULT_COMPLETED:	// done
				// Handle completion data here
				// Register on ingameAchivement center

				missionSlot.missionDone = 1;
				clMissionSystem lInstance = GetInstance();
						
				if(lInstance != null)
				{
					// Slot id is always 0 because there is a single slot.
					lInstance.inGameAchievementDisplayData.RegisterMissionSlotCompleted(0);
				}
				else
				{
					Debug.Log("ERROR: Mission system manager instance is null!");
				}
				
				if(clMissionDefs.missionDefinitions[lValidMissionID].requireImediateEvaluation)
				{
					imediateEvaluationRequestFlag = true;
				}
				
				missionCompletedOnexecutionFrameCount++;
				missionCompletedProcessFlag = true;
				
				break;
			
			// -1, -10 and -100 are returned to the caller unchanged, with no side effects.
			case -1:	// error
				break;
			
			case -10: // invalid
				break;
			
			case -100: // invalid
				break;
		}
		
		return lCallbackResult;
	}
	
	///////////////////////////////
	// Reset Mission Slot info
	///////////////////////////////
	
	public static void ResetMissionSlotForProfileLoading()
	{
		if(disableSystem)
		{
			return;
		}
	
		missionSlot.slotActive = 0;
		missionSlot.missionID = -1;
		missionSlot.missionDone = 0;
		missionSlot.executedAmount = 0;
		missionSlot.bufferValue = 0;
	}

	///////////////////////////////
	// Reset Profile Info
	///////////////////////////////
	
	public static void ResetProfileData()
	{
		// Fresh profiles start locked and unlock 5 seconds after this call.
		pProfilesMissionData.pVersion					= 1;
		pProfilesMissionData.pCurrentMissionIndex		= 0;
		pProfilesMissionData.pExecutedAmount			= 0;
		pProfilesMissionData.pCompleted					= 0;
		pProfilesMissionData.pIsLocked					= true;
		pProfilesMissionData.pMissionUnlockTargetTime	= DateTime.Now.AddSeconds(5);
	}

	/////////////////////////////////////////////////////////////////////////
	// SAVE / LOAD
	/////////////////////////////////////////////////////////////////////////
	
	public void mLoadData()
	{
		FileStream lFileStream = null;
	    try
	    {
			lFileStream				= new FileStream(pFilePath, FileMode.Open);  // create a file stream for reading the file
			BinaryReader 			lBinReader				= new BinaryReader(lFileStream);     // create a binary reader
			
	        if(lBinReader != null)                      // if the binary reader was successfully opened
	        {
				// The read order and types must match mSaveData exactly: four Int32 values, a
				// one-byte bool, then the DateTime as Int64 ticks.
				pProfilesMissionData.pVersion							= lBinReader.ReadInt32();
				pProfilesMissionData.pCurrentMissionIndex				= lBinReader.ReadInt32();
				pProfilesMissionData.pExecutedAmount					= lBinReader.ReadInt32();
				pProfilesMissionData.pCompleted							= lBinReader.ReadInt32();
				pProfilesMissionData.pIsLocked							= lBinReader.ReadBoolean();
				pProfilesMissionData.pMissionUnlockTargetTime			= new DateTime(lBinReader.ReadInt64());
	        }
			lBinReader.Close();
			lFileStream.Close();
		}
		catch(Exception e)
		{
			// Fields read before the exception keep their loaded values. The rest keep whatever
			// they held before.
			Debug.Log("clMissionSystem::mLoadData -> Exception: " + e.ToString());
		}
		finally
		{
			if(lFileStream != null) lFileStream.Close();
		}
	}
	
	public void mSaveData()
	{
		FileStream lFileStream = null;
	    try
	    {
			// FileMode.Create truncates any existing file. A failure partway through leaves a
			// short file, which the next load reads as far as it can.
			lFileStream				= new FileStream(pFilePath, FileMode.Create);  // create a file stream for writing into the file
			BinaryWriter 		lBinWriter				= new BinaryWriter(lFileStream);        // create a binary writer
			
	        if(lBinWriter != null)                      // only if the binary writer was successfully opened
	        {
				lBinWriter.Write(pProfilesMissionData.pVersion);
				lBinWriter.Write(pProfilesMissionData.pCurrentMissionIndex);
				lBinWriter.Write(pProfilesMissionData.pExecutedAmount);
				lBinWriter.Write(pProfilesMissionData.pCompleted);
				lBinWriter.Write(pProfilesMissionData.pIsLocked);
				// Only the ticks are stored, not the DateTimeKind. Load rebuilds the value from
				// ticks, and it is compared against local DateTime.Now.
				lBinWriter.Write(pProfilesMissionData.pMissionUnlockTargetTime.Ticks);
	        }
			lBinWriter.Close();
			lFileStream.Close();
		}
		catch(Exception e)
		{
			Debug.Log("clMissionSystem::mSaveData -> Exception: " + e.ToString());
		}
		finally
		{
			if(lFileStream != null) lFileStream.Close();
		}
	}
}
