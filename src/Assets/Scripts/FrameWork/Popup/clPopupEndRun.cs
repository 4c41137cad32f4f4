/*
 * End-of-run reward popup: Start fills the localized labels and run score, sets the static
 * isActive flag and hides button B when no rewarded video is loaded. WillCleanup clears the flag.
 */
using UnityEngine;

using TMPro;

public class clPopupEndRun : clPopup
{	
	// - Caption
	// - message
	// - button_A
	public TextMeshPro txtYouEarned;
	public TextMeshPro txtAmount;
	public TextMeshPro txtThisRun;
	public clMenuTouchComponent buttonA;
	public TextMeshPro buttonAText;
	public clMenuTouchComponent buttonB;
	public TextMeshPro buttonBText;

	/// <summary>
	/// Static and shared by all instances; true from Start until WillCleanup.
	/// </summary>
	public static bool isActive = false;

	void Start()
	{
		Debug.Log ("Popup End Run... Start");
		isActive = true;
		txtYouEarned.text = clLocStrings.cLST_YOU_EARNED_T[ clGameData.pLocalization.pLanguageIdx ];
		txtThisRun.text = clLocStrings.cLST_THIS_RUN[ clGameData.pLocalization.pLanguageIdx ];
		txtAmount.text = clLocStrings.cLST_CURRENCY_PREFIX[ clGameData.pLocalization.pLanguageIdx ] + clAuxFunctions.mFormatValue( clIdleManager.GetInstance().runScore ) +  clLocStrings.cLST_CURRENCY_SUFFIX[ clGameData.pLocalization.pLanguageIdx ];
		buttonAText.text = clLocStrings.cLST_COLLECT[ clGameData.pLocalization.pLanguageIdx ];
		buttonBText.text = clLocStrings.cLST_COLLECT[ clGameData.pLocalization.pLanguageIdx ];

		if ( clGameData.pLocalization.pLanguageIdx == clGameData.cLANGUAGE_IDX_RU )
		{
			// Russian labels are shrunk by half a point on both buttons.
			buttonAText.fontSize -= 0.5f;
			buttonBText.fontSize -= 0.5f;
		}

		// Besides being deactivated, button B is greyed, and SetInputEnabled turns off its input
		// and collider.
		if ( clGameRefs.pAdManager.mIsVideoRewardLoaded() == false )
		{
			this.buttonB.gameObject.SetActive( false );
			Debug.Log("--- kd 非离线广告----");
			this.buttonB.gameObject.GetComponent<SpriteRenderer>().color = Color.grey;
			this.buttonB.SetInputEnabled(false);
		}
	}

	public override void WillCleanup()
	{
		base.WillCleanup();
		isActive = false;
	}

	public override void SetButtonANotification(string notificationName)
	{
		buttonA.touchUpNotification = notificationName;
		buttonA.touchNotificationHash = popupID.ToString();
	}

	/// <summary>
	/// Both buttons carry the same popup ID, so listeners tell them apart by notification name.
	/// </summary>
	public override void SetButtonBNotification(string notificationName)
	{
		buttonB.touchUpNotification = notificationName;
		buttonB.touchNotificationHash = popupID.ToString();
	}
}
