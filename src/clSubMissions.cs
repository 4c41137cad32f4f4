using UnityEngine;
using TMPro;

/// <summary>
/// Daily challenge submenu. It holds one swipe block per mission plus a closing block and snaps to
/// the current mission; collecting delivers the reward and moves on.
/// </summary>
public class clSubMissions: clSubMenu
{  
  // The menu pivot to call the SpringToXXXX functions
  public clMenuPositionComponent pMainPivot;

  // The menu 2dtoolkitl eft decoration pivot to call the SpringToXXXX functions
  public clMenuPositionComponent pPivotL;

  // The menu 2dtoolkit right decoration pivot to call the SpringToXXXX functions
  public clMenuPositionComponent pPivotR;

  // The swipe control that alllows cycling through the missions
  public clSwipeControl swipeControl;

  // Prefab used to add new mission blocks (is a swipe control custom block)
  public GameObject blockPrefab;
  public TextMeshPro txtTitle;

  // -------------------------------------------------------------------------------------
  void Awake()
  {

  }

  // -------------------------------------------------------------------------------------
  void Start()
  {
    // Update title text with current language strings
    txtTitle.text = clMissionLocStrings.cMSTR_MISSION_DAILY_CHALLENGE[clGameData.pLocalization.pLanguageIdx];

    // Append as many blocks as are needed to the swipe control
    AddBlocks();

    //  Get the currently available mission id
    clMissionSystem missionsSystem = clMissionSystem.GetInstance();
    
    // Locate the current mission and snap the swipe control to it
    int currentMissionID = missionsSystem.GetCurrentMissionID();

    // -1 means no current mission, and the swipe control is then not snapped.
    if(currentMissionID != -1)
    {
      int blockIndex = GetSwipeBlockIndexForMissionID(currentMissionID);
      if(blockIndex != -1)
      {
        swipeControl.SnapToBlockIndex(blockIndex);
      }
    }
  }

  // -------------------------------------------------------------------------------------
  void AddBlocks()
  {
    // Add blocks for each available mission in the game. Matches the mission in the list with the block in the swipe control
    for(int i=0;i<clMissionDefs.MISSION_COUNT-1;i++)
    {
      // Regular blocks use a mission id equal to the slot id for 0 to MISSION_COUNT-2, and the
      // closing block takes MISSION_COUNT-1, so every mission id appears once. With MISSION_COUNT
      // 5 the blocks hold ids 0, 1, 2 and 3, then 4 as the last block. With MISSION_COUNT 1 only
      // the last block is added.
      AddBlock(i,i,false);
    }

    // Add the last empty block indicating no more missions are available and must come back for new content in later updates
    AddBlock(clMissionDefs.MISSION_COUNT-1, // Limit the last block mission id to the maximum, which will mean no more missions, which
             clMissionDefs.MISSION_COUNT-1, // is the actual mission id (to display on the ui when warning is enabled)
             true);                         // No slot id is used, as for this block we deactivate this functionality
  }
 
  // ---------------------------------------
  public override void SpringInComponents()
  {
    // Bounce in all components from their corresponding pivots
    pMainPivot.SpringToShowingPosition(0.2f);
    pPivotL.SpringToShowingPosition(0.3f);
    pPivotR.SpringToShowingPosition(0.3f);
  }
  
  // ---------------------------------------
  public override void SpringOutComponents()
  {
    pMainPivot.SpringToHiddenPosition(0);
    pPivotL.SpringToHiddenPosition(0);
    pPivotR.SpringToHiddenPosition(0);
  }
    
  // ---------------------------------------
  public override void RegisterObservers()
  {   
    // Call the base class version
    base.RegisterObservers();     
          
    // Notify the back button was pressed
    clNotificationCenter.AddObserver(this, "NTF_BACK_BTN_PRESSED");   

    clNotificationCenter.AddObserver(this, "NTF_BTN_MISSION_COLLECT");          
  }
  
  // ---------------------------------------
  public override void UnRegisterObservers()
  {
    // Call the base class version
    base.UnRegisterObservers();     
  
    // Unregister events
    clNotificationCenter.RemoveObserver(this, "NTF_BACK_BTN_PRESSED");
    clNotificationCenter.RemoveObserver(this, "NTF_BTN_MISSION_COLLECT");
  }

  // ---------------------------------------
  public clSwipeControlBlock AddBlock(int missionID, int slotID, bool isLastBlock)
  {
    // Validate the block prefab is there
    if(blockPrefab == null)
    {
      // AddBlocks ignores the null return.
      Debug.Log("ERROR: block model prefab is null! maybe its not assigned.");
      return null;
    }
    
    // Create the block instance
    GameObject bInstance = Instantiate(blockPrefab);
    
    // Get a hold of the block behaviour script
    clSwipeControlBlock block = bInstance.GetComponent<clSwipeControlBlock>();
    if(block == null)
    {
      Debug.Log("ERROR: Unable to get swipe control block script from provided block prefab");
      return null;
    }
    
    // Append it to the swipe control
    swipeControl.AppendCustomBlock(bInstance);
    
    // Get a reference as a mission block as well
    clSWBMission missionBlock = block as clSWBMission;
    // The prefab's block component must be a clSWBMission for the block to receive its parameters.
    if(missionBlock == null)
    {
      Debug.Log("ERROR: unable to typecast swipe control block to mission block");
      return null;
    }

    // Feed it the mission block id so it updates the data on itself 
    missionBlock.SetParameters(block.index, missionID, slotID, isLastBlock);
    
    return block;

  }

  // -------------------------------------------------------------------------------------
  public int GetSwipeBlockIndexForMissionID(int targetMissionID)
  {
    // Return the first block which has the desired mission id
    foreach(clSWBMission block in swipeControl.blocks)
    {
      // Mission ids are unique across blocks, so the first match is the only one.
      if(block.missionID == targetMissionID)          
      {
        return block.index;
      }
    }
    
    // If not found, return -1
    Debug.Log("ERROR: Requested block with mission ID:" + targetMissionID + " was not found in the swipe control!");
    return -1;
  }

  // -------------------------------------------------------------------------------------
  public void RefreshAllSwipeBlocks()
  {
    // The foreach casts each block to clSWBMission, so every block in the swipe control must be a
    // mission block.
    foreach(clSWBMission block in swipeControl.blocks)
    {
      block.RefreshState();
    }
  }

  // ---------------------------------------
  public void NTF_BACK_BTN_PRESSED()
  {
    // Display the hand
    clGameRefs.pEngine.pScript.handManager.ShowHand();

    // Re-enable the interface (we show the laser first making sure its visible even if precision meter is idle)
    // The following calls will undo these changes
    clGameRefs.pEngine.pScript.precision.IdleStateShow();
    // Precision is shown before the interface. The comment above says the following calls undo its
    // changes, so keep this order.
    clGameRefs.pEngine.pScript.theInterface.ShowIdleInterface();

    // Exit the menu
    clMenuManager.GetInstance().RequestClearMenu();
  }

  // ---------------------------------------
  public void NTF_BTN_MISSION_COLLECT()
  {
    // Give the mission reward
    DeliverMissionReward();

    // Start cycling for the next mission
    clMissionSystem missionsSystem = clMissionSystem.GetInstance();

    // Update the swipe control by refreshing the mission block, the shop prefab item states and the warning

    // First, find and hide the block collect button
    int currentMissionID = missionsSystem.GetCurrentMissionID();
    // The reward was already delivered above, before MoveToNextMission, because
    // DeliverMissionReward reads the current mission id.
    if(currentMissionID != -1)
    {
      int blockIndex = GetSwipeBlockIndexForMissionID(currentMissionID);
      if(blockIndex != -1)
      {
        ((clSWBMission)swipeControl.blocks[blockIndex]).DisableCollectButton();
      }
      else
      {
        // The mission still advances even when no block matches.
        Debug.Log("ERROR: Unable to fetch block index associated with mission id" + currentMissionID);
      }

      // * IMPORTANT * - Move to the next mission BEFORE reloading the mission slot
      missionsSystem.MoveToNextMission(true);

      // After incrementing, reload the mission slot from the shop
      clMissionSystem.ReloadMissionSlot();

      // Refresh all swipe blocks, which were'nt refreshed since the last scene change, to sync states for all blocks
      RefreshAllSwipeBlocks();

      // Finally disable the warning
      clGameRefs.pEngine.pScript.theInterface.DisableMissionWarning();
    }
    else
    {
      Debug.Log("ERROR: Cannot collect with mission id == -1");
    }
  }

  // ---------------------------------------
  private void DeliverMissionReward()
  {
    // Do nothing if mission is invalid
    clMissionSystem missionsSystem = clMissionSystem.GetInstance();
    // Must run before MoveToNextMission, since the reward follows the mission read here.
    int currentMissionID = missionsSystem.GetCurrentMissionID();
    
    if(currentMissionID == -1)
    {
      Debug.Log("ERROR: Cannot deliver reward for a mission with id -1");
      return;
    }

    // Fetch needed information for the currently active mission
    int rewardType = clMissionDefs.missionDefinitions[currentMissionID].rewardType;

    switch(rewardType)
    {
      // The purchase flag, shop index and save all happen before the popup is requested, so the
      // character is kept even if the popup never shows.
      case clMissionDefs.MISSION_REWARD_TYPE_CHALLENGE_CHAR_UNLOCK: // Award character to output position (for mission character)
      {
          // Grab a random character from the challenge characters category with the active flag set to false
          int ballIndex = clGameRefs.pProfileManager.mGetRandomProductForPurchase(5, true);
          
          // If none are found, return
          if(ballIndex == 0)
          {
            // A returned index of 0 counts as none available, so index 0 is never awarded here.
            Debug.Log("ERROR: Mission should award challenge type character but none available!!!");            
            return;              
          }

          // Ultra-set the character purchase flag to true, the character index to active, and save

          // -- For the shop purchase flag            
          clGameRefs.pProfileManager.mSetShopPurchaseState(ballIndex,true);

          // -- For the shop item state
          clGameRefs.pProfileManager.mSetShopIndex(ballIndex); 
          
          // -- Save so it is definitely persisted
          clGameRefs.pProfileManager.mSaveData();

          // -- Set the ball to be unlocked and shown in the popup
          clPopupFunnyUnlock.BallToBeUnlockedIndex = ballIndex;

          // -- Prepare the popup
          clGameRefs.pMenuManager.pPopupManager.RequestPopupOK(clPopupManager.POPUP_ID_UNLOCK_CHAR,string.Empty, string.Empty, string.Empty, string.Empty, false);

      }break;

      default:
      {
        // Other reward types give nothing yet, and NTF_BTN_MISSION_COLLECT still advances the
        // mission.
        Debug.Log("WARNING: Mission reward type " + rewardType + " not implemented yet!");
      }break;
    }
  }
}
