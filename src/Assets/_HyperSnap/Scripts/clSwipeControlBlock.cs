/*
 * Holds one swipe block's index, size and laid-out local position, all written by clSwipeControl,
 * and outlines the block size in the Scene view when selected.
 */
using UnityEngine;

public class clSwipeControlBlock : MonoBehaviour {

	//
	// Members
	//
	
	public int 		index;
	public Vector2 	blockSize;

	public Vector3	originalPosition;

	public bool		showSceneViewGizmos		= true;

	//
	// Methods
	//
	
	private void Start () {
	
	}
	
	private void Update () {
	
	}

	private void OnDrawGizmosSelected()
	{
		if(showSceneViewGizmos == false)
		{
			return;
		}
		
		Gizmos.color = Color.cyan;
		Gizmos.DrawWireCube(transform.position, blockSize);
	}

}
