/*
 * Shows the current daily mission once it is unlocked. Start fills the caption, mission text and
 * OK label from the localization tables, and button A reports touch up with this popup's ID.
 */
using UnityEngine;

using TMPro;

public class clPopupDailyChallengeUnlocked : clPopup
{	
	// - Caption
	// - message
	// - button_A
	
	public TextMeshPro caption;
	public TextMeshPro message;
	
	public clMenuTouchComponent buttonA;
	public TextMeshPro buttonAText;//OK | ok_btn

	void Start()
	{
		clMissionSystem missionSys = clMissionSystem.GetInstance();
		int missionID = missionSys.GetCurrentMissionID();
		int status = missionSys.GetMissionSystemSlotState();
		
		// If either check fails, the texts keep whatever values they already had.
		if (missionID >= clMissionDefs.MISSION_COUNT)
		{
			Debug.Log("ERROR: Can't do popup for out of bounds mission. Are we out of missions? id "+missionID);
			return;
		}
		
		if (status != clMissionSystem.cMISSION_STATE_UNLOCKED)
		{
			Debug.Log("ERROR: Can't do popup for mission that is not in unlocked state. id "+missionID+" state "+status);
			return;
		}
		
		caption.text = clMissionLocStrings.cMSTR_NEW_DAILY_CHALLENGE[clGameData.pLocalization.pLanguageIdx];
		
		string missionText = clMissionDefs.missionDefinitions[missionID].missionDesc[clGameData.pLocalization.pLanguageIdx];
		
		// Text over 18 characters is passed to mBoxStringAtCharCountNoReturnAtTheEnd with a count
		// of 16.
		if (missionText.Length > 18)
		{
			message.text = clAuxFunctions.mBoxStringAtCharCountNoReturnAtTheEnd(16,missionText);
		}
		else
		{
			message.text = missionText;
		}
		
		buttonAText.text = clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx];
	}

	/// <summary>
	/// Left empty because Start sets these texts itself, so values passed in are ignored.
	/// </summary>
	public override void SetCaption(string captionString)
	{
	
	}
	
	public override void SetMessage(string textString)
	{
	
	}
	
	public override void SetButtonAText(string textString)
	{
	
	}

	/// <summary>
	/// The popup ID is sent under dataStr so the listener can tell which popup was tapped.
	/// </summary>
	public override void SetButtonANotification(string notificationName)
	{
		buttonA.touchUpNotification = notificationName;
		buttonA.touchNotificationHash = popupID.ToString();
	}
}
