using UnityEngine;

/// <summary>
/// Base for popups. The virtual setters default to doing nothing, so the manager can call any of
/// them on any popup type.
/// </summary>
public class clPopup : MonoBehaviour
{
	public clPopupManager managerRef;
	public int popupType;
	public int popupID;
	public float zOrder;
	
	public string resultNotificationName;
	
	//AutoDismiss Property 
	public bool autoDismiss;
	/// <summary>
	/// In seconds. Elapsed time accumulates frame deltas.
	/// </summary>
	public float autoDismissTime;
	public float autoDismissElapsedTime;

	public clFadeShadow shadowInstance;
	public clMenuPositionComponent pivot;
	
	public void Update()
	{
		if (autoDismiss == true)
		{
			autoDismissElapsedTime += Time.deltaTime;
			
			if (autoDismissElapsedTime >= autoDismissTime)
			{
				// Cleared before the request, so the dismiss is asked for only once while the
				// popup lives on.
				autoDismiss = false;
				managerRef.RequestDismissPopUp(popupID);
			}
		}
	}
	
	/// <summary>
	/// WillCleanup runs while managerRef is still set, so overrides can use it.
	/// </summary>
	public void Cleanup()
	{
		WillCleanup();
		managerRef = null;

		if (shadowInstance != null)
		{
			shadowInstance.RequestfadeOut();
		}
	}
	
	/// <summary>
	/// pivot must be assigned. Both positions share the z, so showing and hiding keep the depth.
	/// </summary>
	public void SetZorder(float value)
	{
		zOrder = value;
		
		pivot.showingPosition.z = value;
		pivot.hiddenPosition.z = value;
	}
	
	public void AttachShadow()
	{
		// Uses the current zOrder, so call SetZorder first.
		GameObject shObj = GameObject.Instantiate(managerRef.pShadowPrefab.gameObject);
		
		shObj.transform.position += new Vector3(0,0,zOrder + 0.5f);//Behind The Popup.
		
		shadowInstance = shObj.GetComponent<clFadeShadow>();
	}
	
	public virtual void SetCaption(string captionString)
	{
		//Overriden in the child those using it.
	}
	
	public virtual void SetMessage(string textString)
	{
		//Overriden in the child those using it.
	}

	public virtual void SetButtonAText(string textString)
	{
		//Overriden in the child those using it.
	}
	
	public virtual void SetButtonBText(string textString)
	{
		//Overriden in the child those using it.
	}
	
	public virtual void SetButtonCText(string textString)
	{
		//Overriden in the child those using it.
	}
	
	public virtual void SetButtonDText(string textString)
	{
		//Overriden in the child those using it.
	}

	public virtual void SetButtonANotification(string notificationName)
	{
		//Overriden in the child those using it.
	}
	
	public virtual void SetButtonBNotification(string notificationName)
	{
		//Overriden in the child those using it.
	}
	
	public virtual void SetButtonCNotification(string notificationName)
	{
		//Overriden in the child those using it.
	}
	
	public virtual void SetButtonDNotification(string notificationName)
	{
		//Overriden in the child those using it.
	}
	
	public virtual void SetButtonInputBlockerNotification(string notificationName)
	{
		//Overriden in the child those using it.
	}

	public virtual void SetButtonSelfCancelNotification(string notificationName)
	{
		//Overriden in the child those using it.
	}
	
	public virtual void WillCleanup()
	{
		//Overriden in the child those using it.
	}
}
