using System.Collections.Generic;
using UnityEngine;

// The root of the world objects: one parent folder per game element type, made on first use.
public class clPlayfield : MonoBehaviour
{
	private Dictionary<int, Transform> pFolders = new Dictionary<int, Transform>();

	public Transform mGetParentFolder(int aElementType)
	{
		Transform lFolder;
		if (!pFolders.TryGetValue(aElementType, out lFolder))
		{
			lFolder = new GameObject("Folder_" + aElementType).transform;
			lFolder.parent = transform;
			pFolders[aElementType] = lFolder;
		}

		return lFolder;
	}
}
