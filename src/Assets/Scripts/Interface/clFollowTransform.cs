/*
 * Keeps this object at the target's position plus a fixed world-space offset. The position is
 * recomputed in LateUpdate, so the target's own movement for the frame has already been applied.
 */
using UnityEngine;

public class clFollowTransform : MonoBehaviour
{
	public Transform targetTransform;
	public Vector3 offset;
	
	public Vector3 currentPosition;
	
	
	// Use this for initialization
	private void Start()
	{
		// Start only fills currentPosition; the object itself does not move until the first
		// LateUpdate.
		this.currentPosition = new Vector3(
			this.targetTransform.position.x + this.offset.x,
			this.targetTransform.position.y + this.offset.y,
			this.targetTransform.position.z + this.offset.z
		);
		
	}
	
	// Update is called once per frame
	private void LateUpdate()
	{
		this.currentPosition = new Vector3(
			this.targetTransform.position.x + this.offset.x,
			this.targetTransform.position.y + this.offset.y,
			this.targetTransform.position.z + this.offset.z
		);
		
		
		this.transform.position = this.currentPosition;
	}
}
