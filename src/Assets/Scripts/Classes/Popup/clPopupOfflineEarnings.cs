/*
 * Shows what the player earned while offline. Start fills localized labels and the amount from the
 * static offlineEarningsBaseAmount. Button B is disabled when no rewarded video is loaded, and
 * Start also asks the SDK for a cross-promo. The promo callbacks record whether it showed, so
 * WillCleanup hides it only in that case.
 */
using UnityEngine;
using TMPro;
using System;

public class clPopupOfflineEarnings : clPopup
{
    /// <summary>
    /// Start reads this, so it must be set before the popup is instantiated.
    /// </summary>
    public static long offlineEarningsBaseAmount;

    public TextMeshPro txtYouEarned;
    public TextMeshPro txtAmount;
    public TextMeshPro txtWhileOffline;
    public clMenuTouchComponent buttonA;
    public TextMeshPro buttonAText;
    public clMenuTouchComponent buttonB;
    public TextMeshPro buttonBText;

    public bool didShowPromo;

    private void Start()
    {

        Debug.Log("Popup offline earnings... Start");

		Debug.Log ("Popup offline earnings... Start zx add------------------" +clGameData.pLocalization.pLanguageIdx);
        txtYouEarned.text = clLocStrings.cLST_YOU_EARNED_W[clGameData.pLocalization.pLanguageIdx];
        txtWhileOffline.text = clLocStrings.cLST_WHILE_OFFLINE[clGameData.pLocalization.pLanguageIdx];
        // Builds localized prefix, formatted amount and suffix into one string.
        txtAmount.text = clLocStrings.cLST_CURRENCY_PREFIX[clGameData.pLocalization.pLanguageIdx] + clAuxFunctions.mFormatValue(offlineEarningsBaseAmount) + clLocStrings.cLST_CURRENCY_SUFFIX[clGameData.pLocalization.pLanguageIdx];

        buttonAText.text = clLocStrings.cLST_COLLECT[clGameData.pLocalization.pLanguageIdx];
        buttonBText.text = clLocStrings.cLST_COLLECT[clGameData.pLocalization.pLanguageIdx];
        // German labels lose 0.5 points to fit.
        if (clGameData.pLocalization.pLanguageIdx == clGameData.cLANGUAGE_IDX_DE)
        {
            buttonAText.fontSize -= 0.5f;
            buttonBText.fontSize -= 0.5f;
        }
        // With no rewarded video loaded, button B is hidden, greyed and made unresponsive to
        // input.
        if (!clGameRefs.pAdManager.mIsVideoRewardLoaded())
        {
            buttonB.gameObject.SetActive(false);
			Debug.Log("--- zx 离线广告----");
            buttonB.gameObject.GetComponent<SpriteRenderer>().color = Color.grey;
            buttonB.SetInputEnabled(false);

            // 0 to 4 out of 0 to 9, so about half of these cases make the Java call.
            if (UnityEngine.Random.Range (0, 10) < 5) {
                using (var jclass = new AndroidJavaClass("org.roid.sharp.ILBridge"))
                {
                    jclass.CallStatic("mediaLoadNative");
                }
            }
        }

        // Reset first; only OnCrossPromoSuccess sets it to true.
        didShowPromo = false;
        VoodooSauce.ShowCrossPromo(OnCrossPromoSuccess, OnCrossPromoFail);
    }

    public override void WillCleanup()
    {
        Debug.Log("Popup offline earnings...Will Clean up");
        base.WillCleanup();
        // Hides the promo only if the success callback ran before cleanup.
        if (didShowPromo)
        {
            VoodooSauce.HideCrossPromo();
            Debug.Log("Popup offline earnings...Hide cross promo");
        }
    }

    public override void SetButtonANotification (string notificationName)
    {
        buttonA.touchUpNotification = notificationName;
        // popupID as text lets the manager's A handler find this popup.
        buttonA.touchNotificationHash = popupID.ToString();
    }

    public override void SetButtonBNotification (string notificationName)
    {
        buttonB.touchUpNotification = notificationName;
        buttonB.touchNotificationHash = popupID.ToString();
    }

    private void OnCrossPromoSuccess(AssetModel asset)
    {
        didShowPromo = true;
        Debug.Log("Popup offline earnings...Cross promo did show");
    }

    private void OnCrossPromoFail()
    {
        didShowPromo = false;
        Debug.Log("Popup offline earnings...Cross promo failed to show");
    }
}
