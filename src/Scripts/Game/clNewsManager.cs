using UnityEngine;

public class clNewsManager : MonoBehaviour
{
	// Results of the newsfeed popup: its first button opens the store
	public enum STATE
	{
		STATE_OK = clPopupManager.RESULT_BTN_A,
		STATE_ERROR = clPopupManager.RESULT_BTN_B,
	}

	public string pStoreURL;
}
