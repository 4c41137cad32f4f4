using System;
using UnityEngine;


/// <summary>
/// These are the condition callbacks matching clMissionDefs.EvalFunction. Each reads the current
/// mission from clMissionSystem.missionSlot. It returns MISSION_RESULT_NOT_RELEVANT (-1) for other
/// events; otherwise it counts into executedAmount and compares that with targetAmount. None of
/// them reads paramData.
/// </summary>
public class clMissionCallbacks : MonoBehaviour
{
    /// <summary>
    /// This function returns -1 if the current mission ID does not correspond to the current event.
    /// If the current mission ID corresponds to the current event, activation count is increased by paramCount.
    /// Complete when the count reaches the target amount.
    /// </summary>
    public static int MCB_Execute_X_Times(int eventName, int paramCount, System.Object paramData)
    {
        // missionID must be a valid index into clMissionDefs.missionDefinitions, or the lookup
        // throws IndexOutOfRangeException. The same holds for every callback below.
        int missionID = clMissionSystem.missionSlot.missionID;

        if (eventName != clMissionDefs.missionDefinitions[missionID].missionEvent)
        {
            return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
        }
        else
        {
            // paramCount is added as is, so one event can carry several occurrences. With target
            // 3, counts of 2 and then 2 give 4, which still completes.
            clMissionSystem.missionSlot.executedAmount += paramCount;

            // The check uses >=, so overshooting completes. Nothing here resets the count, so
            // every later matching call keeps returning COMPLETED.
            if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionID].targetAmount)
            {
                return clMissionDefs.MISSION_RESULT_COMPLETED;
            }
            else
            {
                return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
            }
        }
    }

    /// <summary>
    /// This function returns -1 if the current mission ID does not correspond to the current event.
    /// If the current mission ID corresponds to the current event and has the same variable value, increase the sum of events.
    /// Complete when the count reaches the target amount.
    /// </summary>
    public static int MCB_Execute_X_Times_Subtype(int eventName, int paramCount, System.Object paramData)
    {
        int missionID = clMissionSystem.missionSlot.missionID;

        if (eventName != clMissionDefs.missionDefinitions[missionID].missionEvent)
        {
            return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
        }
        else
        {
            // Here paramCount carries a subtype ID, not a count, and each match adds exactly one.
            // The fridge mission, for example, expects clEnemy_B.cOBSTACLE_FRIDGE.
            if (paramCount != clMissionDefs.missionDefinitions[missionID].targetSubType)
            {
                return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
            }
            else
            {
                clMissionSystem.missionSlot.executedAmount++;

                if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionID].targetAmount)
                {
                    return clMissionDefs.MISSION_RESULT_COMPLETED;
                }
                else
                {
                    return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
                }
            }
        }
    }

    /// <summary>
    /// This function returns -1 if the current mission ID does not correspond to the current event.
    /// If the current mission ID corresponds to the current event and has a different variable value, increase the sum of events.
    /// Complete when the count reaches the target amount.
    /// </summary>
    public static int MCB_Execute_X_Times_NotSubtype(int eventName, int paramCount, System.Object paramData)
    {
        int missionID = clMissionSystem.missionSlot.missionID;

        if (eventName != clMissionDefs.missionDefinitions[missionID].missionEvent)
        {
            return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
        }
        else
        {
            // This is the inverse of the subtype callback: any subtype other than targetSubType
            // counts, and a matching one is NOT_RELEVANT.
            if (paramCount != clMissionDefs.missionDefinitions[missionID].targetSubType)
            {
                clMissionSystem.missionSlot.executedAmount++;

                if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionID].targetAmount)
                {
                    return clMissionDefs.MISSION_RESULT_COMPLETED;
                }
                else
                {
                    return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
                }
            }
            else
            {
                return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
            }
        }
    }

    /// <summary>
    /// GET_X_COLLECTABLES
    /// </summary>
    public static int MCB_Get_X_Collectables(int eventName, int paramCount, System.Object paramData)
    {
        int missionID = clMissionSystem.missionSlot.missionID;

        if (eventName != clMissionDefs.missionDefinitions[missionID].missionEvent)
        {
            return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
        }
        else
        {
            // Matches against specialGameItemRequest rather than targetSubType. Any other item is
            // NOT_RELEVANT.
            if (paramCount == clMissionDefs.missionDefinitions[missionID].specialGameItemRequest)
            {
                clMissionSystem.missionSlot.executedAmount++;

                if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionID].targetAmount)
                {
                    return clMissionDefs.MISSION_RESULT_COMPLETED;
                }
                else
                {
                    return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
                }
            }
            else
            {
                return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
            }
        }
    }

    /// <summary>
    /// PLAY_X_TIMES_WITH_CHARACTER
    /// </summary>
    public static int MCB_Execute_X_Times_With_Character(int eventName, int paramCount, System.Object paramData)
    {
        int missionID = clMissionSystem.missionSlot.missionID;

        if (eventName != clMissionDefs.missionDefinitions[missionID].missionEvent)
        {
            return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
        }
        else
        {
            // paramCount is ignored here; the character comes from the profile's current shop
            // index.
            int currentShopCharIndex = clGameRefs.pProfileManager.mGetShopIndex();

            if (currentShopCharIndex == clMissionDefs.missionDefinitions[missionID].targetSubType)
            {
                clMissionSystem.missionSlot.executedAmount++;

                if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionID].targetAmount)
                {
                    return clMissionDefs.MISSION_RESULT_COMPLETED;
                }
                else
                {
                    return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
                }
            }
            else
            {
                return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
            }
        }
    }

    /// <summary>
    /// This function returns -1 if the current mission ID does not correspond to the current event.
    /// Check if X count of an integer type event has a minimum boundary to increase the event count.
    /// </summary>
    public static int MCB_Execute_X_Times_ValueOverMinimum(int eventName, int paramCount, System.Object paramData)
    {
        int missionID = clMissionSystem.missionSlot.missionID;

        if (eventName != clMissionDefs.missionDefinitions[missionID].missionEvent)
        {
            return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
        }
        else
        {
            // paramCount is a value such as a score. A value below the minimum returns
            // NOT_COMPLETED, not NOT_RELEVANT. With minimum 1500 and target 1, a score of 1400
            // returns 0 and 1600 returns 1.
            if (paramCount >= clMissionDefs.missionDefinitions[missionID].minimumRange)
            {
                clMissionSystem.missionSlot.executedAmount++;
            }

            // Progress is re-checked even when nothing was added, so an already reached target
            // keeps reporting COMPLETED.
            if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionID].targetAmount)
            {
                return clMissionDefs.MISSION_RESULT_COMPLETED;
            }
            else
            {
                return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
            }
        }
    }

    /// <summary>
    /// This function returns -1 if the current mission ID does not correspond to the current event.
    /// Check if X count of an integer type event lies between a minimum and maximum boundary to increase the event count.
    /// </summary>
    public static int MCB_Execute_X_Times_Value_Between_Min_Max(int eventName, int paramCount, System.Object paramData)
    {
        int missionID = clMissionSystem.missionSlot.missionID;

        if (eventName != clMissionDefs.missionDefinitions[missionID].missionEvent)
        {
            return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
        }
        else
        {
            // Both bounds are inclusive: with min 10 and max 20, the values 10 and 20 count but 21
            // does not.
            if (paramCount >= clMissionDefs.missionDefinitions[missionID].minimumRange &&
                paramCount <= clMissionDefs.missionDefinitions[missionID].maximumRange)
            {
                clMissionSystem.missionSlot.executedAmount++;
            }

            if (clMissionSystem.missionSlot.executedAmount >= clMissionDefs.missionDefinitions[missionID].targetAmount)
            {
                return clMissionDefs.MISSION_RESULT_COMPLETED;
            }
            else
            {
                return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
            }
        }
    }
}
