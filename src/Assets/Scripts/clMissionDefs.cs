using System;
using UnityEngine;


/// <summary>
/// This file describes all the missions and their default parameters
/// </summary>
public class clMissionDefs
{
    //Default mission locking times.
    public const int    cMISSION_LOCK_TIME_DEFAULT_MINUTES                  = 1;
    public const int    cMISSION_LOCK_TIME_DEFAULT_HOURS                    = 16;

    // Mission reward types (for quick reference)
    public const int    MISSION_REWARD_TYPE_COINS                           = 0;
    public const int    MISSION_REWARD_TYPE_NOTIFICATION_CENTER_MSG         = 1;
    public const int    MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK           = 2;

    // Mission Data Event types (for quick reference).
    public const int    MISSION_EVENT_PERFECT                               = 0;
    public const int    MISSION_EVENT_SCORE                                 = 1;
    public const int    MISSION_EVENT_BEAT_BEST_SCORE                       = 2;
    public const int    MISSION_EVENT_PLAY_GAME                             = 3;
    public const int    MISSION_EVENT_HIT_OBSTACLE                          = 4;
    public const int    MISSION_EVENT_END_NO_HIT                            = 5;
    public const int    MISSION_EVENT_END_MUD                               = 6;
    public const int    MISSION_EVENT_LEVEL_UP                              = 7;
    public const int    MISSION_EVENT_STONE_SKIP                            = 8;

    /// <summary>
    /// This is one more than the highest MISSION_EVENT_ value and must be raised when an event type
    /// is added.
    /// </summary>
    public const int    KNOWN_MISSION_EVENT_TYPES_COUNT                     = 9;

    // Mission results
    public const int    MISSION_RESULT_NOT_RELEVANT                         = -1;
    public const int    MISSION_RESULT_NOT_COMPLETED                        = 0;
    public const int    MISSION_RESULT_COMPLETED                            = 1;

    //literals
    public const string STR_REMAINING_SUFFIX                                = " remaining";
    public const string STR_LEFT_SUFFIX                                     = " left";
    public const int    REWARD_LV_1                                         = 50;

    /// <summary>
    /// All clMissionCallbacks condition functions share this signature. paramCount is a count, a
    /// subtype or a value, depending on the callback.
    /// </summary>
    public delegate int EvalFunction(int eventName, int paramCount, System.Object paramData);

    public struct stMissionDefinition
    {
        public string[] missionDesc;
        public int missionEvent;
        public bool overTime;
        public bool displayRemaining;
        public string remainingSuffix;
        public int targetAmount;
        public int targetSubType;
        public int minimumRange;
        /// <summary>
        /// maximumRange is read only by MCB_Execute_X_Times_Value_Between_Min_Max; every row here
        /// passes 0.
        /// </summary>
        public int maximumRange;
        public int rewardType;
        public int rewardAmount;
        /// <summary>
        /// Only MCB_Get_X_Collectables compares against specialGameItemRequest; every row here
        /// passes -1.
        /// </summary>
        public int specialGameItemRequest;
        public EvalFunction evaluateConditionsCallBack;
        /// <summary>
        /// Only the level-up row sets this to true.
        /// </summary>
        public bool requireImediateEvaluation;
        public string notificationCenterMessage;


        /// <summary>
        /// Fields are copied with no checks. A row's unused fields are filled with 0 or -1.
        /// </summary>
        public stMissionDefinition(string[] missionDesc, int missionEvent, bool overTime, bool displayRemaining, string remainingSuffix,
                                   int targetAmount, int targetSubType, int minimumRange, int maximumRange, int rewardType, int rewardAmount,
                                   int specialGameItemRequest, EvalFunction evaluateConditionsCallBack, bool requireImediateEvaluation,
                                   string notificationCenterMessage)
        {
            this.missionDesc = missionDesc;
            this.missionEvent = missionEvent;
            this.overTime = overTime;
            this.displayRemaining = displayRemaining;
            this.remainingSuffix = remainingSuffix;
            this.targetAmount = targetAmount;
            this.targetSubType = targetSubType;
            this.minimumRange = minimumRange;
            this.maximumRange = maximumRange;
            this.rewardType = rewardType;
            this.rewardAmount = rewardAmount;
            this.specialGameItemRequest = specialGameItemRequest;
            this.evaluateConditionsCallBack = evaluateConditionsCallBack;
            this.requireImediateEvaluation = requireImediateEvaluation;
            this.notificationCenterMessage = notificationCenterMessage;
        }
    }

    /// <summary>
    /// This is the live state of the current mission, and the callbacks advance executedAmount in
    /// it.
    /// </summary>
    public struct stMissionData
    {
        public int slotActive;          //Determines if the slot is in use. 0-empty, 1-active..
        public int missionID;           //Numeric line references a mission.
        public int missionDone;         //Whether or not the mission is marked as compĺeted by the condition function;
        public int executedAmount;      //Used for additional variables manipulation of condition functions. Default usage is counting amount of successful events.
        public int bufferValue;         //Used for additional variables manipulation of condition functions. Default usage is additional value beyond the target.
    }

    public struct stMissionProfileData
    {
        public int pVersion;      // data version.
        /// <summary>
        /// The current mission index
        /// </summary>
        public int pCurrentMissionIndex;//Keeps track of the current mission.

        /// <summary>
        /// If the mission is completed or not.
        /// </summary>
        public int pCompleted;          //If mission is done or not.

        /// <summary>
        /// The current mission progress (i.e 2/3)
        /// </summary>
        public int pExecutedAmount;     //Used for amount of events executed.

        /// <summary>
        /// The mission locked state.
        /// </summary>
        public bool pIsLocked;          //If mission is locked or unlocked.

        /// <summary>
        /// The mission unlock target time.
        /// </summary>
        public DateTime pMissionUnlockTargetTime;  //Timer to determin when the challenge will unlock.
    }

    /// <summary>
    /// The array index is the mission ID held in stMissionData.missionID and stored as
    /// pCurrentMissionIndex. Appending new rows keeps saved indices pointing at the same missions.
    /// Arguments follow the constructor's order. In the score row, minimumRange 1500 with target 1
    /// means one SCORE event valued at 1500 or more completes it.
    /// </summary>
    public static stMissionDefinition[] missionDefinitions =
    {
        new stMissionDefinition(clMissionLocStrings.cMSTR_PLAY_3_TIMES, MISSION_EVENT_PLAY_GAME, true, false, string.Empty, 3, 0, 0, 0, MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK, -1, -1, clMissionCallbacks.MCB_Execute_X_Times, false, string.Empty),
        new stMissionDefinition(clMissionLocStrings.cMSTR_BEAT_HIGHSCORE_1_TIMES, MISSION_EVENT_BEAT_BEST_SCORE, true, false, string.Empty, 1, 0, 0, 0, MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK, -1, -1, clMissionCallbacks.MCB_Execute_X_Times, false, string.Empty),
        new stMissionDefinition(clMissionLocStrings.cMSTR_PERFECT_THROW_1_TIMES, MISSION_EVENT_PERFECT, true, false, string.Empty, 1, 0, 0, 0, MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK, -1, -1, clMissionCallbacks.MCB_Execute_X_Times, false, string.Empty),
        new stMissionDefinition(clMissionLocStrings.cMSTR_LEVEL_UP_3_TIMES, MISSION_EVENT_LEVEL_UP, true, false, string.Empty, 3, 0, 0, 0, MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK, -1, -1, clMissionCallbacks.MCB_Execute_X_Times, true, string.Empty),
        new stMissionDefinition(clMissionLocStrings.cMSTR_STONE_SKIP_6_TIMES_1_GAME, MISSION_EVENT_STONE_SKIP, false, false, string.Empty, 6, 0, 0, 0, MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK, -1, -1, clMissionCallbacks.MCB_Execute_X_Times, false, string.Empty),
        new stMissionDefinition(clMissionLocStrings.cMSTR_SCORE_OVER_1500, MISSION_EVENT_SCORE, false, false, string.Empty, 1, 0, 1500, 0, MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK, -1, -1, clMissionCallbacks.MCB_Execute_X_Times_ValueOverMinimum, false, string.Empty),
        new stMissionDefinition(clMissionLocStrings.cMSTR_NO_HIT_OBSTACLE_2_GAMES, MISSION_EVENT_END_NO_HIT, true, false, string.Empty, 2, 0, 0, 0, MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK, -1, -1, clMissionCallbacks.MCB_Execute_X_Times, false, string.Empty),
        new stMissionDefinition(clMissionLocStrings.cMSTR_HIT_OBSTALCE_FRIDGE, MISSION_EVENT_HIT_OBSTACLE, true, false, string.Empty, 1, clEnemy_B.cOBSTACLE_FRIDGE, 0, 0, MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK, -1, -1, clMissionCallbacks.MCB_Execute_X_Times_Subtype, false, string.Empty),
        new stMissionDefinition(clMissionLocStrings.cMSTR_END_MUD_2_TIMES, MISSION_EVENT_END_MUD, true, false, string.Empty, 2, 0, 0, 0, MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK, -1, -1, clMissionCallbacks.MCB_Execute_X_Times, false, string.Empty),
        new stMissionDefinition(clMissionLocStrings.cMSTR_HIT_OBSTALCE_FLAMINGO_2_TIMES, MISSION_EVENT_HIT_OBSTACLE, true, false, string.Empty, 2, clEnemy_B.cOBSTACLE_FLAMINGO, 0, 0, MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK, -1, -1, clMissionCallbacks.MCB_Execute_X_Times_Subtype, false, string.Empty),
    };

    /// <summary>
    /// Static initializers run in textual order. This must stay below missionDefinitions, or it
    /// reads null and type initialization throws.
    /// </summary>
    public static int   MISSION_COUNT                                       = missionDefinitions.Length;
}
