/*
 * Static device helpers that return fixed defaults: network availability true, empty strings for
 * country, language, SKU and player ID, and zero free memory. Apart from the two-argument
 * mShareMedia, which forwards, every void method has an empty body.
 */
using UnityEngine;
using System;

public class clIOSTools {
    /// <summary>
    /// Strength levels accepted by Impact.
    /// </summary>
    public enum ImpactFeedback {
        Light,
        Midium,
        Heavy
    };

    //====================================== PUBLIC FUNCTIONS ================================================	
    public static bool mGetNetworkAvailability() {
        bool lRet = true;
        return lRet;
    }

    public static string mGetCountryCode() {
        string lRet = string.Empty;
        return (lRet);
    }

    public static string mGetLanguageCode() {
        string lRet = string.Empty;
        return (lRet);
    }

    public static int mGetFreeMemory() {
        int lRet = 0;
        return (lRet);
    }

    /// <summary>
    /// aSKU keeps whatever value the caller passed in.
    /// </summary>
    public static void mGetProductSKU(String aProduct, ref String aSKU) {
    }

    public static string mGetProductSKU(String aProduct) {
        string lRet = string.Empty;
        return (lRet);
    }

    public static string mGetGameCenterID(String aID) {
        string lRet = string.Empty;
        return lRet;
    }

    public static void mCallFacebook()
    {
    }

    public static void mAddNotification(String aTitle, String aBody, String aCancelLabel, String aFirstLabel, String aSecondLabel)
    {
	}

    /// <summary>
    /// Forwards to the three-argument overload with no texture.
    /// </summary>
    public static void mShareMedia(string text, string theUrl)
    {
        mShareMedia(text, theUrl, null);
    }

    public static void mShareMedia(string text, string theUrl, Texture2D texture)
    {
    }

    public static void mInAppRateSystem() {
    }

    public static void Impact(ImpactFeedback feedback) {
    }
}
