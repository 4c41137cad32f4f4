using UnityEngine;

public class clTakeStoreScreenshots : MonoBehaviour 
{
	static int DEBUG_storeScreenshotID = 0;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Called once per frame, after all updates
	void LateUpdate()
	{
		// capture a screenshot
		if(Input.GetKeyUp("a"))
		{
			DEBUG_storeScreenshotID++;

			string path = Application.dataPath + "/" + "screenshots" + "/";
			// The ID is incremented first, so files run screen_01 … screen_09, screen_10.
			string filename = (DEBUG_storeScreenshotID >= 10) ? "screen_" + DEBUG_storeScreenshotID : "screen_0" + DEBUG_storeScreenshotID;

			// Factor 3 triples the capture resolution.
			Application.CaptureScreenshot(path + filename + ".png", 3);
		}
	}
}
