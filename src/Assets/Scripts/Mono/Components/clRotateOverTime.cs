/*
 * Spins an object without end by setting an absolute rotation every frame. The angle is the start
 * angles plus `rotationVector` (degrees per second on each axis) times `Time.time`, applied in
 * world or local space. An optional random sign, chosen once in `Start`, can reverse the spin.
 */
using UnityEngine;
using System;
using TMPro;

public class clRotateOverTime : MonoBehaviour {

    public Vector3 rotationVector;
    public bool randomDirection;
    /// <summary>
    /// Chooses whether `Start` and `Update` use localRotation or world rotation. It is read on
    /// every frame, but the start angles were captured in whichever space it named at `Start`.
    /// </summary>
    public bool local;

    private Vector3 initialRotation;
    /// <summary>
    /// Only read when `randomDirection` is true. In that case it is set to +1 or -1 in `Start`, and
    /// otherwise it stays 0.
    /// </summary>
    private float rotationDirection;


    //========================================================================================
    //========================================================================================
    // Initialization Stuff.
    //========================================================================================
    //========================================================================================
    void Start()
	{
        initialRotation = local ? transform.localRotation.eulerAngles : transform.eulerAngles;

        if (randomDirection)
        {
            // The integer overload of Range excludes its upper bound, so it returns 0 or 1 with
            // equal odds, giving +1 or -1.
            rotationDirection = UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1;
        }
	}



    //========================================================================================
    //========================================================================================
    // Update functions
    //========================================================================================
    //========================================================================================

    //
    // Update is just called at rendering
    //
    void Update()
    {
        if (!randomDirection)
        {
            if (!local)
            {
                // The angle comes from the time since the game started, not from time since this
                // object appeared, so a late-spawned object jumps ahead on its first frame.
                // Example: rotationVector (0,180,0) at Time.time = 2 gives the start yaw plus 360,
                // which is a half-turn every second. Because nothing is added up frame by frame,
                // the angle never drifts.
                transform.rotation = Quaternion.Euler(initialRotation + rotationVector * Time.time);
            }
            else
            {
                transform.localRotation = Quaternion.Euler(initialRotation + rotationVector * Time.time);
            }
        }
        else
        {
            if (!local)
            {
                transform.rotation = Quaternion.Euler(initialRotation + rotationVector * Time.time * rotationDirection);
            }
            else
            {
                // The same formula with the sign applied. With a direction of -1, a vector of
                // (0,180,0) turns the object the opposite way at the same speed.
                transform.localRotation = Quaternion.Euler(initialRotation + rotationVector * Time.time * rotationDirection);
            }
        }
    }
}
