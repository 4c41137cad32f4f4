/*
 * A popup with only a caption and a message. Start logs any missing reference, and the setters
 * write the text directly.
 */
using UnityEngine;
using TMPro;

public class clPopupNoButtons : clPopup
{
    public TextMeshPro caption;
    public TextMeshPro message;

    private void Start()	
    {
        if (pivot == null || caption == null || message == null)
        {
            Debug.Log("ERROR: Null components found on popup: "  + gameObject.name);
        }
    }

    public override void SetCaption (string captionString)
    {
        caption.text = captionString;
    }

    public override void SetMessage (string textString)
    {
        message.text = textString;
    }
}
