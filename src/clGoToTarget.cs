/*
 * Moves its object in a straight line from a start position to a target object over a set time,
 * driven by clInterpolator, and posts a notification on arrival. A trip begins either in Start
 * when actOnStart is set or through GoToTarget. Update lerps toward the target's current position,
 * so a moving target is followed.
 */
using UnityEngine;
using System.Collections;

public class clGoToTarget : MonoBehaviour {
	public const string cHASH_KEY = "goToHashKey";

	public enum eState
	{
		IDLE,
		TRAVEL,
		DONE
	};

	public bool hideWhenDone = true;
	//Inputs
	public GameObject target;
	public float timeToTarget;
	public string notification;
	public string hashData;
	
	public bool actOnStart;
	public bool useEngineScrollFactor;
	
	public float startDelay;
	
	//Properties
	public eState currentState;
	
	private clInterpolator interpolator;
	private Vector3 startPos;
	
	private void Awake()
	{
		// Built from inspector values; GoToTarget replaces the time and delay before each trip.
		interpolator = new clInterpolator(timeToTarget, 0.0f, startDelay, useEngineScrollFactor);
	}
	
	// Use this for initialization
	private void Start () {
		if(actOnStart)
		{
			currentState = eState.TRAVEL;
			interpolator.start();
			startPos = transform.position;
		}
		else
		{
			currentState = eState.IDLE;
		}
	}
	
	public void GoToTarget(Vector3 startPos_, GameObject go, float timeToTarget_, float startDelay_, string arrivalNotification, string hashData_)
	{
		startPos = startPos_;
		transform.position = startPos;
		target = go;
		timeToTarget = timeToTarget_;
		notification = arrivalNotification;
		hashData = hashData_;
		interpolator.updateParameters(timeToTarget_, 0.0f, startDelay_);
		interpolator.start();
		
		currentState = eState.TRAVEL;
	}
	
	private void Update()
	{
		switch(currentState)
		{
		case eState.TRAVEL:
			int phase = interpolator.process();
			//update position
			transform.position = Vector3.Lerp(startPos, target.transform.position, interpolator.currentIntepolationValue);
			// Arrival is taken as the interpolator reporting DIR_CHANGED. The notification is sent
			// only when named, with hashData under cHASH_KEY when that is non-empty, and the
			// object is moved far away if hideWhenDone is set.
			if(phase == clInterpolator.DIR_CHANGED) //done
			{
				currentState = eState.DONE;
				if(notification.CompareTo(string.Empty) != 0)
				{
					if(hashData.CompareTo(string.Empty) != 0)
					{
						Hashtable dataHash = new Hashtable();
						dataHash.Add(cHASH_KEY, hashData);
						clNotificationCenter.PostNotification(this, notification, dataHash);
					}
					else
					{
						clNotificationCenter.PostNotification(this, notification);
					}
				}
				if(hideWhenDone)
				{
					transform.position = new Vector3(5000, 0, 0);
				}
			}
			break;
		}
	}

	public void SetAtPos(Vector3 p)
	{
		transform.position = p;
	}
}
