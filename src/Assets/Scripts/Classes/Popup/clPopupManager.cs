using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Creates, stacks and destroys popups. It hands out increasing IDs and turns button presses into
/// one result notification per popup.
/// </summary>
public class clPopupManager : MonoBehaviour
{
    public const string cPREFAB_POPUP_PATH = "Menus/Popups/";
    /// <summary>
    /// New popups are placed below this Z. With no popups open, the first one gets -6.
    /// </summary>
    private const float POPUP_DEFAULT_START_Z_ORDER = -5.0f;
    public const string HASH_RESULT = "result";

    private const string NTF_BTN_CANCEL = "NTF_POPUP_BTN_PRESSED_SELF_CANCEL";
    private const string NTF_BTN_A = "NTF_POPUP_BTN_PRESSED_A";
    private const string NTF_BTN_B = "NTF_POPUP_BTN_PRESSED_B";
    private const string NTF_BTN_C = "NTF_POPUP_BTN_PRESSED_C";
    private const string NTF_BTN_D = "NTF_POPUP_BTN_PRESSED_D";

    public string[] pPopupDefinitions;
    public clFadeShadow pShadowPrefab;

	/// <summary>
	/// These type IDs index pPopupDefinitions, so each value must match the prefab name at that
	/// index in the inspector.
	/// </summary>
	public const int POPUP_ID_OK_A = 0;
    public const int POPUP_ID_YES_NO_A = 1;
    public const int POPUP_ID_YES_NO_CANCEL_A = 2;
    public const int POPUP_ID_NO_BUTTONS = 3;
    public const int POPUP_ID_OK_PITCH = 4;
    public const int POPUP_ID_NO_BUTTONS_SPINNER = 5;
    public const int POPUP_ID_UNLOCK_CHAR = 6;
    public const int POPUP_ID_EARNED_STARS = 7;
    public const int POPUP_ID_JUST_SPINNER = 8;
	public const int POPUP_ID_SOCIAL_SHARE = 9;
    public const int POPUP_ID_NEWSFEED = 10;
	public const int POPUP_ID_HINT = 11;
	public const int POPUP_ID_MISSION_REWARD = 12;
    public const int POPUP_ID_STATS = 13;
	public const int POPUP_ID_PUSH_NOTIFICATION = 14;
    public const int POPUP_ID_DEBUG_FEATURES = 15;
    public const int POPUP_ID_END_RUN = 16;
    public const int POPUP_ID_OFFLINE_EARNINGS = 17;  
    public const int POPUP_ID_DAILY_CHALLENGE_UNLOCKED = 18;
    
    private List<clPopup> popupList;
    private int popupGUID_Generator;

    /// <summary>
    /// Chosen to sit apart from the 0–3 button results, so a result handler can tell a self-cancel
    /// from any button.
    /// </summary>
    public const int RESULT_BTN_SELF_CANCEL = 333;
    public const int RESULT_BTN_A = 0;
    public const int RESULT_BTN_B = 1;
    public const int RESULT_BTN_C = 2;
    public const int RESULT_BTN_D = 3;

    public int GetPopupCount ()
    {
        // Returns 0 before Initialize has created the list.
        return popupList != null ? popupList.Count : 0;
    }

    public void Initialize()
    {
        popupGUID_Generator = 0;
        popupList = new List<clPopup>();

        // Empty definitions are only logged. They stay in the array, and requesting that type
        // fails later when the prefab load finds nothing.
        for (int t=0;t<pPopupDefinitions.Length;t++)
        {
            if (string.IsNullOrEmpty(pPopupDefinitions[t]))
            {
                Debug.Log("ERROR: Null PopUp Definition found on clPopupManager at index: " + t);
            }
        }

        // Each handler method below is named exactly as the string registered here. Keep the
        // constants and the method names in step.
        clNotificationCenter.AddObserver(this, NTF_BTN_CANCEL);
        clNotificationCenter.AddObserver(this, NTF_BTN_A);
        clNotificationCenter.AddObserver(this, NTF_BTN_B);
        clNotificationCenter.AddObserver(this, NTF_BTN_C);
        clNotificationCenter.AddObserver(this, NTF_BTN_D);
    }

    /* Loop through list of popups and return the one with the smallest ZOrder */
    private float GetNewPopupZOrder()
    {
        float highest = POPUP_DEFAULT_START_Z_ORDER;
        foreach (clPopup pop in popupList) 
        {
            if (pop.zOrder < POPUP_DEFAULT_START_Z_ORDER)
            {
                highest = pop.zOrder;
            }
        }
        return highest;
    }

    /// <summary>
    /// Returns false and leaves popupScript untouched when the prefab is missing or has no clPopup.
    /// The caller then returns -1.
    /// </summary>
    bool InstantiatePopupPrefab(int typeID, ref clPopup popupScript)
    {
        // Instantiate Prefab
        string prefabPath = cPREFAB_POPUP_PATH + pPopupDefinitions[typeID];
        UnityEngine.Object prefab = Resources.Load(prefabPath);
        // Checking for null first avoids passing a null prefab to Instantiate.
        GameObject popup = prefab != null ? Instantiate(prefab) as GameObject : null;
        if (popup == null)
        {
            Debug.Log("ERROR: Unable to instantiate requested popup of type index: " + typeID);
            return false;
        }
        clMenuManager.GetInstance().RequestEnableMenuCamera();
        popup.transform.parent = this.gameObject.transform;

        popupScript = popup.GetComponent<clPopup>();
        if (popupScript == null)
        {
            Debug.Log("ERROR: Unable to get popup component out of prefab instance: " + popup);
            Destroy(popup);
            return false;
        }

        // Get smallest z (Assigning negative z values so big z order ones are closer to camera)
        float newZOrder = GetNewPopupZOrder() - 1.0f;
        popupScript.SetZorder(newZOrder);

        return true;
    }

    bool RemovePopupInstance(clPopup instance)
    {
        // Only popups held in the list are cleaned up and destroyed. An unknown instance is left
        // alive and false is returned.
        bool wasRemoved = popupList.Remove(instance);
        if (wasRemoved)
        {
            // Cleanup runs while the popup is still parented and intact. It is then detached so it
            // no longer counts as a child of the manager.
            instance.Cleanup();
            instance.gameObject.transform.parent = null;
            GameObject.DestroyObject(instance.gameObject);
        }
        else
        {
            Debug.Log("WARNING: popup was not found in popup list! Instance not destroyed...");
        }

        return wasRemoved;
    }

    bool RemovePopupByID(int targetID)
    {
        clPopup popup = GetPopupInstanceByID(targetID);
        if (popup != null)
        {
            if (RemovePopupInstance(popup))
                return true;
        }

        return false;
    }

    // Called when a popup with cancel self button is hit
    // Action depends from popup type and caller
    public void NTF_POPUP_BTN_PRESSED_SELF_CANCEL(clNotification notification)
    {
        Hashtable hashtable = notification.pData as Hashtable;
        // The ID arrives as the string stored in touchNotificationHash by SetButtonXNotification,
        // and is converted back here.
        int id = Convert.ToInt32(hashtable[clMenuTouchComponent.HASHTABLE_STR]);
        clPopup popup = GetPopupInstanceByID(id);
        if (popup == null)
        {
            Debug.Log("WARNING: Notification for btn SELF CANCEL press on popup that was not found. id = " + id);
            return;
        }

        /* WARNING: after when this notification runs through all the other listeners
         * the popup instance could have been disposed! Hence the result hashtable is
         * going to be created in this notification method 
         */
        Hashtable resultHashtable = new Hashtable();
        resultHashtable.Add(HASH_RESULT, RESULT_BTN_SELF_CANCEL);

        // Send back specific notification event (i.e.: NTF_ASK_BUY_ITEM_RESULT)
        if (!string.IsNullOrEmpty(popup.resultNotificationName))
        {
            // The result is posted before removal, so result listeners still find the popup
            // through GetPopupInstanceByID.
            clNotificationCenter.PostNotification(this, popup.resultNotificationName, resultHashtable);
        }

        RemovePopupInstance(popup);
    }

    // Called when one of the popup's button with action A is hit
    // Action depends from popup type and caller
    public void NTF_POPUP_BTN_PRESSED_A(clNotification notification)
    {
        Hashtable hashtable = notification.pData as Hashtable;
        // Same flow as the self-cancel handler, but the result is RESULT_BTN_A.
        int id = Convert.ToInt32(hashtable[clMenuTouchComponent.HASHTABLE_STR]);
        clPopup popup = GetPopupInstanceByID(id);
        if (popup == null)
        {
            Debug.Log("WARNING: Notification for btn A press on popup that was not found. id = " + id);
            return;
        }

        /* WARNING: after when this notification runs through all the other listeners
         * the popup instance could have been disposed! Hence the result hashtable is
         * going to be created in this notification method 
         */
        Hashtable resultHashtable = new Hashtable();
        resultHashtable.Add(HASH_RESULT, RESULT_BTN_A);

        // Send back specific notification event (i.e.: NTF_ASK_BUY_ITEM_RESULT)
        if (!string.IsNullOrEmpty(popup.resultNotificationName))
        {
            clNotificationCenter.PostNotification(this, popup.resultNotificationName, resultHashtable);
        }

        // Destroy popup
        RemovePopupInstance(popup);
    }

    // Called when one of the popup's button with action B is hit
    // Action depends from popup type and caller
    public void NTF_POPUP_BTN_PRESSED_B(clNotification notification)
    {
        Hashtable hashtable = notification.pData as Hashtable;
        // Same flow, with result RESULT_BTN_B.
        int id = Convert.ToInt32(hashtable[clMenuTouchComponent.HASHTABLE_STR]);
        clPopup popup = GetPopupInstanceByID(id);
        if (popup == null)
        {
            Debug.Log("WARNING: Notification for btn B press on popup that was not found. id = " + id);
            return;
        }

        /* WARNING: after when this notification runs through all the other listeners
         * the popup instance could have been disposed! Hence the result hashtable is
         * going to be created in this notification method 
         */
        Hashtable resultHashtable = new Hashtable();
        resultHashtable.Add(HASH_RESULT, RESULT_BTN_B);

        // Send back specific notification event (i.e.: NTF_ASK_BUY_ITEM_RESULT)
        if (!string.IsNullOrEmpty(popup.resultNotificationName))
        {
            clNotificationCenter.PostNotification(this, popup.resultNotificationName, resultHashtable);
        }

        RemovePopupInstance(popup);
    }

    // Called when one of the popup's button with action C is hit
    // Action depends from popup type and caller
    public void NTF_POPUP_BTN_PRESSED_C(clNotification notification)
    {
        Hashtable hashtable = notification.pData as Hashtable;
        // Same flow, with result RESULT_BTN_C.
        int id = Convert.ToInt32(hashtable[clMenuTouchComponent.HASHTABLE_STR]);
        clPopup popup = GetPopupInstanceByID(id);
        if (popup == null)
        {
            Debug.Log("WARNING: Notification for btn C press on popup that was not found. id = " + id);
            return;
        }

        /* WARNING: after when this notification runs through all the other listeners
         * the popup instance could have been disposed! Hence the result hashtable is
         * going to be created in this notification method 
         */
        Hashtable resultHashtable = new Hashtable();
        resultHashtable.Add(HASH_RESULT, RESULT_BTN_C);

        // Send back specific notification event (i.e.: NTF_ASK_BUY_ITEM_RESULT)
        if (!string.IsNullOrEmpty(popup.resultNotificationName))
        {
            clNotificationCenter.PostNotification(this, popup.resultNotificationName, resultHashtable);
        }

        RemovePopupInstance(popup);
    }

    // Called when one of the popup's button with action D is hit
    // Action depends from popup type and caller
    public void NTF_POPUP_BTN_PRESSED_D(clNotification notification)
    {
        Hashtable hashtable = notification.pData as Hashtable;
        // Same flow, with result RESULT_BTN_D.
        int id = Convert.ToInt32(hashtable[clMenuTouchComponent.HASHTABLE_STR]);
        clPopup popup = GetPopupInstanceByID(id);
        if (popup == null)
        {
            Debug.Log("WARNING: Notification for btn D press on popup that was not found. id = " + id);
            return;
        }

        /* WARNING: after when this notification runs through all the other listeners
         * the popup instance could have been disposed! Hence the result hashtable is
         * going to be created in this notification method 
         */
        Hashtable resultHashtable = new Hashtable();
        resultHashtable.Add(HASH_RESULT, RESULT_BTN_D);

        // Send back specific notification event (i.e.: NTF_ASK_BUY_ITEM_RESULT)
        if (!string.IsNullOrEmpty(popup.resultNotificationName))
        {
            clNotificationCenter.PostNotification(this, popup.resultNotificationName, resultHashtable);
        }

        RemovePopupInstance(popup);
    }

    /// <summary>
    /// Linear search returning the first match, or null. IDs do not repeat, because the generator
    /// only ever increments.
    /// </summary>
    public clPopup GetPopupInstanceByID(int id)
    {
        foreach (clPopup pop in popupList) {
            if (pop.popupID == id) {
                return pop;
            }
        }
        return null;
    }

    /*************************************************** Mounting popups *********************************************/

    public int RequestPopupOK (int typeID, string caption, string message, string btnText, string resultNotification, bool withShadow = true)
    {
        // The ID is consumed even if instantiation fails, so failed requests leave gaps in the ID
        // sequence. All Request methods return the new ID, or -1 on failure.
        popupGUID_Generator++;

        clPopup popup = null;
        if (!InstantiatePopupPrefab(typeID, ref popup))
        {
            return -1;
        }

        popup.managerRef = this;
        popup.popupType = typeID;
        // popupID must be assigned before the SetButtonXNotification calls, because they copy it
        // into each button's hash.
        popup.popupID = popupGUID_Generator;
        popup.resultNotificationName = resultNotification;
        popup.autoDismiss = false;
        popup.autoDismissTime = 0.0f;
        popup.autoDismissElapsedTime = 0.0f;
        popup.SetCaption(caption);
        popup.SetMessage(message);
        popup.SetButtonAText(btnText);
        popup.SetButtonANotification(NTF_BTN_A);

        if (withShadow) { popup.AttachShadow(); }
        // The popup joins the list only after full setup. Until then, button notifications for it
        // are ignored with a warning.
        popupList.Add(popup);

        return popupGUID_Generator;
    }

    public int RequestPopupYesNo (int typeID, string caption, string message, string btnAText, string btnBText, string resultNotification, bool withShadow = true)
    {
        popupGUID_Generator++;

        clPopup popup = null;
        if (!InstantiatePopupPrefab(typeID, ref popup))
        {
            return -1;
        }

        popup.managerRef = this;
        popup.popupType = typeID;
        popup.popupID = popupGUID_Generator;
        popup.resultNotificationName = resultNotification;
        popup.autoDismiss = false;
        popup.autoDismissTime = 0.0f;
        popup.autoDismissElapsedTime = 0.0f;
        popup.SetCaption(caption);
        popup.SetMessage(message);
        popup.SetButtonAText(btnAText);
        popup.SetButtonANotification(NTF_BTN_A);
        popup.SetButtonBText(btnBText);
        popup.SetButtonBNotification(NTF_BTN_B);
        if (withShadow) { popup.AttachShadow(); }
        popupList.Add(popup);

        return popupGUID_Generator;
    }

    public int RequestPopupYesNoCancel (int typeID, string caption, string message, string btnAText, string btnBText, string btnCText, string resultNotification)
    {
        popupGUID_Generator++;

        clPopup popup = null;
        if (!InstantiatePopupPrefab(typeID, ref popup))
        {
            return -1;
        }

        popup.managerRef = this;
        popup.popupType = typeID;
        popup.popupID = popupGUID_Generator;
        popup.resultNotificationName = resultNotification;
        popup.autoDismiss = false;
        popup.autoDismissTime = 0.0f;
        popup.autoDismissElapsedTime = 0.0f;
        popup.SetCaption(caption);
        popup.SetMessage(message);
        popup.SetButtonAText(btnAText);
        popup.SetButtonANotification(NTF_BTN_A);
        popup.SetButtonBText(btnBText);
        popup.SetButtonBNotification(NTF_BTN_B);
        popup.SetButtonCText(btnCText);
        popup.SetButtonCNotification(NTF_BTN_C);
        // Unlike OK and Yes/No, this variant always gets a shadow.
        popup.AttachShadow();
        popupList.Add(popup);

        return popupGUID_Generator;
    }

    /// <summary>
    /// Sets no caption or texts, only routes buttons A–D and self-cancel, so the prefab must carry
    /// its own labels.
    /// </summary>
    public int RequestPopupCoinPacks(int typeID, string resultNotification)
    {
        popupGUID_Generator++;

        clPopup popup = null;
        if (!InstantiatePopupPrefab(typeID, ref popup))
        {
            return -1;
        }

        popup.managerRef = this;
        popup.popupType = typeID;
        popup.popupID = popupGUID_Generator;
        popup.resultNotificationName = resultNotification;
        popup.autoDismiss = false;
        popup.autoDismissTime = 0.0f;
        popup.autoDismissElapsedTime = 0.0f;
        popup.SetButtonANotification(NTF_BTN_A);
        popup.SetButtonBNotification(NTF_BTN_B);
        popup.SetButtonCNotification(NTF_BTN_C);
        popup.SetButtonDNotification(NTF_BTN_D);
        popup.SetButtonSelfCancelNotification(NTF_BTN_CANCEL);

        popup.AttachShadow();
        popupList.Add(popup);

        return popupGUID_Generator;
    }

    public int RequestPopupNoButtons(int typeID, string caption, string message, string resultNotification, bool autoDismiss = false, float autoDismissAfterElapsedTime = 0.0f)
    {
        popupGUID_Generator++;

        clPopup popup = null;
        if (!InstantiatePopupPrefab(typeID, ref popup))
        {
            return -1;
        }

        popup.managerRef = this;
        popup.popupType = typeID;
        popup.popupID = popupGUID_Generator;
        popup.resultNotificationName = resultNotification;
        // With autoDismiss set, the popup's own counter is expected to call RequestDismissPopUp
        // when the time runs out.
        popup.autoDismiss = autoDismiss;
        popup.autoDismissTime = autoDismissAfterElapsedTime;
        popup.autoDismissElapsedTime = 0.0f;
        popup.SetCaption(caption);
        popup.SetMessage(message);
        popup.AttachShadow();
        popupList.Add(popup);

        return popupGUID_Generator;
    }

    /* This is public because a certain poup can carry on a self-dismissal counter,
     * however its own removal is managed by this manager through this method 
     */
    public bool RequestDismissPopUp(int theID)
    {
        clPopup popup = GetPopupInstanceByID(theID);
        if (popup == null)
        {
            Debug.Log("WARNING: Attempt to dismiss inexistent popup with id: " + theID);
            return false;
        }
        // Dismissing this way posts no result notification, unlike a button press.
        return RemovePopupInstance(popup);
    }
}
