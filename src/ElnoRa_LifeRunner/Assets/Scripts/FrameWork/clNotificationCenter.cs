using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// Delivers a notification by name: on each observer registered for that name it calls the method
// named like the notification, with the notification or with no argument, as SendMessage does.
public class clNotificationCenter
{
	private static Dictionary<string, List<Component>> pObservers = new Dictionary<string, List<Component>>();

	public static void AddObserver(Component aObserver, string aName)
	{
		List<Component> lObservers;
		if (!pObservers.TryGetValue(aName, out lObservers))
		{
			lObservers = new List<Component>();
			pObservers.Add(aName, lObservers);
		}

		if (lObservers.FindIndex(o => ReferenceEquals(o, aObserver)) == -1)
		{
			lObservers.Add(aObserver);
		}
	}

	public static void RemoveObserver(Component aObserver, string aName)
	{
		List<Component> lObservers;
		if (pObservers.TryGetValue(aName, out lObservers))
		{
			lObservers.RemoveAll(o => ReferenceEquals(o, aObserver));
		}
	}

	public static void PostNotification(Component aSender, string aName)
	{
		PostNotification(aSender, aName, null);
	}

	public static void PostNotification(Component aSender, string aName, Hashtable aData)
	{
		List<Component> lObservers;
		if (string.IsNullOrEmpty(aName) || !pObservers.TryGetValue(aName, out lObservers))
		{
			return;
		}

		clNotification lNotification = new clNotification(aSender, aName, aData);

		// Handlers add and remove observers while the notification runs: go over a copy
		foreach (Component lObserver in lObservers.ToArray())
		{
			if (lObserver == null)
			{
				lObservers.RemoveAll(o => ReferenceEquals(o, lObserver));
				continue;
			}

			mDeliver(lObserver, lNotification);
		}
	}

	private static void mDeliver(Component aObserver, clNotification aNotification)
	{
		MethodInfo lWithArgument = null;
		MethodInfo lWithout = null;

		for (Type lType = aObserver.GetType(); lType != null && lWithArgument == null && lWithout == null; lType = lType.BaseType)
		{
			foreach (MethodInfo lMethod in lType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (lMethod.Name != aNotification.pName)
				{
					continue;
				}

				ParameterInfo[] lParameters = lMethod.GetParameters();
				if (lParameters.Length == 1 && lParameters[0].ParameterType.IsAssignableFrom(typeof(clNotification)))
				{
					lWithArgument = lMethod;
				}
				else if (lParameters.Length == 0)
				{
					lWithout = lMethod;
				}
			}
		}

		try
		{
			if (lWithArgument != null)
			{
				lWithArgument.Invoke(aObserver, new object[] { aNotification });
			}
			else if (lWithout != null)
			{
				lWithout.Invoke(aObserver, null);
			}
		}
		catch (TargetInvocationException ex)
		{
			Debug.Log("clNotificationCenter::" + aNotification.pName + " -> Exception: " + ex.InnerException);
		}
	}
}
