using UnityEngine;

/// <summary>
/// Static, so it is one flag for the whole app, read without an instance.
/// </summary>
public class clMonoBase : MonoBehaviour
{
	// Set by the loader once every manager has been created.
	public static bool pWarmUpDone;
}
