/*
 * Drives a three-button popup (A, B, C) built on clPopup: the setters fill its TextMeshPro
 * caption, message and button labels and give each button a touch-up notification name. Each
 * button's notification hash is the popup's `popupID` as text, so whoever observes the
 * notification can tell which popup instance sent the press. The UI references are assigned in the
 * Inspector, and `Start` only reports when any of them is missing.
 */
using UnityEngine;
using TMPro;

public class clPopupYesNoCancel : clPopup
{
    //========================================================================================
    //========================================================================================
    // Setup UI
    //========================================================================================
    //========================================================================================
    void Start()
    {
        // This check only logs the first time the component starts. It does not stop the popup
        // from working, and none of the setters below check their field before writing to it.
        if (pivot == null || 
            caption == null || 
            message == null || 
            buttonA == null || 
            buttonAText == null || 
            buttonB == null || 
            buttonBText == null || 
            buttonC == null || 
            buttonCText == null) 
            Debug.Log("ERROR: Null components found on popup: " + gameObject.name);
    }



    //========================================================================================
    //========================================================================================
    // Implement Interface
    //========================================================================================
    //========================================================================================
    public override void SetCaption(string captionString)
    {
        // Each setter writes straight into its Inspector-assigned component. Calling them before
        // `Start` has run still works, because they do not depend on anything `Start` does.
        caption.text = captionString;
    }

    public override void SetMessage(string textString)
    {
        message.text = textString;
    }

    public override void SetButtonAText(string textString)
    {
        buttonAText.text = textString;
    }

    public override void SetButtonANotification(string notificationName)
    {
        buttonA.touchUpNotification = notificationName;
        // The hash is built from `popupID` at the moment this setter runs. Set the popup's ID
        // first, because a later change to the ID is not copied into buttons that are already
        // wired.
        buttonA.touchNotificationHash = popupID.ToString();
    }

    public override void SetButtonBText(string textString)
    {
        buttonBText.text = textString;
    }

    public override void SetButtonBNotification(string notificationName)
    {
        buttonB.touchUpNotification = notificationName;
        // Same wiring as button A. All three buttons carry the same hash, so the notification name
        // is what tells the presses apart.
        buttonB.touchNotificationHash = popupID.ToString();
    }

    public override void SetButtonCText(string textString)
    {
        buttonCText.text = textString;
    }

    public override void SetButtonCNotification(string notificationName)
    {
        buttonC.touchUpNotification = notificationName;
        buttonC.touchNotificationHash = popupID.ToString();
    }

    //========================================================================================
    //========================================================================================
    // Generic components
    //========================================================================================
    //========================================================================================
    public TextMeshPro caption;
    /// <summary>
    /// All of these are expected to be assigned in the Inspector. A, B and C each pair a touch
    /// component, which sends the notification, with the label that shows its text.
    /// </summary>
    public TextMeshPro message;
    public clMenuTouchComponent buttonA;
    public TextMeshPro buttonAText;

    public clMenuTouchComponent buttonB;
    public TextMeshPro buttonBText;

    public clMenuTouchComponent buttonC;
    public TextMeshPro buttonCText;
}
