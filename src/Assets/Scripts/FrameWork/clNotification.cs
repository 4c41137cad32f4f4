using System.Collections;
using UnityEngine;

// What a posted notification carries to its observers.
public class clNotification
{
	public Component pSender;
	public string pName;
	/// <summary>
	/// Null when posted without data.
	/// </summary>
	public Hashtable pData;

	public clNotification(Component aSender, string aName, Hashtable aData)
	{
		pSender = aSender;
		pName = aName;
		pData = aData;
	}
}
