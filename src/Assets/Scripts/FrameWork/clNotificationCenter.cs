using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Delivers a notification by name: on each observer registered for that name it calls the method
// named like the notification, with the notification or with no argument, as SendMessage does.
public class clNotificationCenter
{
	/// <summary>
	/// Static and keyed by notification name, shared by every caller.
	/// </summary>
	private static Dictionary<string, List<Component>> pObservers = new Dictionary<string, List<Component>>();

	public static void AddObserver(Component aObserver, string aName)
	{
		List<Component> lObservers;
		if (!pObservers.TryGetValue(aName, out lObservers))
		{
			lObservers = new List<Component>();
			pObservers.Add(aName, lObservers);
		}

		// Duplicate registrations are ignored, so each observer gets one call per post.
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
		// Null, empty and unregistered names are dropped silently.
		if (string.IsNullOrEmpty(aName) || !pObservers.TryGetValue(aName, out lObservers))
		{
			return;
		}

		clNotification lNotification = new clNotification(aSender, aName, aData);

		// Handlers add and remove observers while the notification runs: go over a copy
		foreach (Component lObserver in lObservers.ToArray())
		{
			// A destroyed Component compares equal to null, so it is pruned from the live list.
			if (lObserver == null)
			{
				lObservers.RemoveAll(o => ReferenceEquals(o, lObserver));
				continue;
			}

			// With default options, an observer without a matching method logs an error.
			lObserver.SendMessage(aName, lNotification);
		}
	}
}
