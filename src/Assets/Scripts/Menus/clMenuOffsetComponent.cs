/*
 * At start, shifts the object along its own axes by iPhoneX when clMenuCamera.isIphoneX is set.
 */
using UnityEngine;

public class clMenuOffsetComponent : MonoBehaviour
{
    [Header("Device offsets")]
    public Vector3 iPhoneX;

	// Use this for initialization
	void Start ()
    {
		if (clMenuCamera.isIphoneX)
        {
            transform.Translate(iPhoneX, Space.Self);
        }
	}
}
