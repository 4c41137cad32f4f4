/*
 * Shows a news-feed popup whose image comes from newsfeed.jpg in the app save path, with buttons A
 * and B wired to manager notifications. Start puts the image on the sprite renderer. The caption,
 * message and button-text setters do nothing. NTF_BTN_GET_NOW opens the news manager's store URL.
 */
using UnityEngine;
using System.IO;
using TMPro;

public class clPopupNewsfeed : clPopup
{
    public SpriteRenderer newsFeedImage;
    public clMenuTouchComponent buttonA;
    public clMenuTouchComponent buttonB;

    /// <summary>
    /// Only the starting texture size; LoadImage resizes the texture to the decoded image.
    /// </summary>
    private const int cPHOTO_SIZE = 512;

    private void Start()	
    {
        mApplyProfilePicture(ref newsFeedImage);
    }

    // Deprecated function
    public override void SetCaption (string captionString)
    {
        // Do nothing
    }

    // Deprecated function
    public override void SetMessage (string textString)
    {
        // Do nothing
    }

    // Deprecated function
    public override void SetButtonAText (string textString)
    {
        // Do nothing
    }

    public override void SetButtonANotification (string notificationName)
    {
        buttonA.touchUpNotification = notificationName;
        buttonA.touchNotificationHash = popupID.ToString();
    }

    // Deprecated function
    public override void SetButtonBText (string textString)
    {
        // Do nothing
    }

    public override void SetButtonBNotification (string notificationName)
    {
        buttonB.touchUpNotification = notificationName;
        buttonB.touchNotificationHash = popupID.ToString();
    }

    /// <summary>
    /// If the file is missing, the caller's texture stays as it was.
    /// </summary>
    public static void mApplyProfilePicture(ref Texture2D aTexture2D)
    {
        string imagePath = clAuxFunctions.mGetApplicationSavePath() + "newsfeed.jpg";
        if (File.Exists(imagePath))
        {
            byte[] fileData = File.ReadAllBytes(imagePath);
            aTexture2D.LoadImage(fileData);
        }
    }

    public static void mApplyProfilePicture(ref SpriteRenderer aSpriteRenderer)
    {
        string imagePath = clAuxFunctions.mGetApplicationSavePath() + "newsfeed.jpg";
        if (File.Exists(imagePath))
        {
            byte[] fileData = File.ReadAllBytes(imagePath);
            // A new texture is made for each call, and LoadImage replaces its size and format with
            // the image's own.
            Texture2D userImageTexture = new Texture2D(cPHOTO_SIZE, cPHOTO_SIZE, TextureFormat.RGB565, false);
            userImageTexture.LoadImage(fileData);
            clAuxFunctions.mSetTextureOnSpriteRenderer(userImageTexture, aSpriteRenderer);
        }
    }

    public void NTF_BTN_GET_NOW()
    {
        // The URL comes from clGameRefs.pNewsManager at the moment of the press.
        Application.OpenURL(clGameRefs.pNewsManager.pStoreURL);
    }


}
