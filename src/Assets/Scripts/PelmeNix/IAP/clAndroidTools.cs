using UnityEngine;

public static class clAndroidTools {
    //====================================== PUBLIC FUNCTIONS ================================================	
    public static bool mIsConnected() {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    public static void mCallFacebook()
    {
        Application.OpenURL(clGameDefs.cCALVORA_FACEBOOK_PAGE);
    }
}
