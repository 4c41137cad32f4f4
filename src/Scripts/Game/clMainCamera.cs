using UnityEngine;

// The game camera: follows the stone during a run and goes back to its place for the next one.
public class clMainCamera : MonoBehaviour
{
	private const float cFOLLOW_DISTANCE = 12.0f;

	public Camera pCamera;

	private Vector3 pStartPosition;

	private void Awake()
	{
		pCamera = GetComponent<Camera>();
		pStartPosition = transform.position;

		// Register as the managers do: the game manager cached the camera before this was added
		GameObject lObject = gameObject;
		clGameRefs.pMainCamera = new clGenericHolder<clMainCamera>();
		clGameRefs.pMainCamera.mAssign(ref lObject);
	}

	public void mReset()
	{
		transform.position = pStartPosition;
	}

	private void LateUpdate()
	{
		if (!clJumper.isFlying)
		{
			return;
		}

		float lFollowZ = clGameRefs.pEngine.pScript.jumper.transform.position.z - cFOLLOW_DISTANCE;
		if (lFollowZ > transform.position.z)
		{
			transform.position = new Vector3(pStartPosition.x, pStartPosition.y, lFollowZ);
		}
	}
}
