/*
 * Lazily created single instance that exposes leaderboard and sign-in calls. Initialization,
 * showing the leaderboard, reporting a score and the Google Play helpers all have empty bodies, so
 * only the authentication check returns data.
 */
using UnityEngine;

public class clGameCenterWrapper {

    private const bool cENABLED = false;

    private static string cANDROID_LEADERBOARD_ID = "xxxxxxxxxxxxxxx";
    private static string cIOS_LEADERBOARD_ID = "com.calvora.stoneskimming.leaderboard";

    private static clGameCenterWrapper instance;

    public static clGameCenterWrapper pInstance {
        get {
            // Created on first access; later reads return the same object.
            if (instance == null) {
                instance = new clGameCenterWrapper();
            }
            return instance;
        }
    }    

    public clGameCenterWrapper() {	   
	}

    public void mInitialize() {
    }

    private static bool isGooglePlaySignedIn;
    private const int GOOGLE_ACTION_NONE = -1;
    private const int GOOGLE_ACTION_LEADERBOARD_SHOW = 0;
    private const int GOOGLE_ACTION_LEADERBOARD_POST_SCORE = 1;
    private int googlePlayActionRequestType = GOOGLE_ACTION_NONE;

    public bool mIsUserAuthenticated() {
		bool lRet = false;
        // Non-Android platforms report false; on Android the static sign-in flag is returned.
        if ( Application.platform == RuntimePlatform.Android ) {
            lRet = clGameCenterWrapper.isGooglePlaySignedIn;
		}
		return lRet;
	}

	public void mShowLeaderboard() {
	}

	public void mReportScore(long aScore, string aLeaderBoardName) {
	}

    // ###############################################
    // ### GOOGLE PLAY
    // ###############################################    

	private void GooglePlaySignIn() {
	}
	
	private void GoogleShowLeaderboard() {
	}

}
