using UnityEngine;

public class clMenuCamera : MonoBehaviour
{
	private const float cNOTCHED_SCREEN_RATIO = 2.0f;

	// Known from the screen's shape when the first scene wakes, before any menu or HUD reads it
	public static bool isIphoneX;

	void Awake()
	{
		isIphoneX = ((float)Screen.height / Screen.width) >= cNOTCHED_SCREEN_RATIO;
	}
}
