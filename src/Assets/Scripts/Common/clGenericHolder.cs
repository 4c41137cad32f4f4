/*
 * Caches a GameObject with its transform, MeshRenderer, Animation and T component, all filled in
 * one call by mAssign.
 */
using UnityEngine;

public class clGenericHolder<T> where T : MonoBehaviour {

	public GameObject pObject = null;
	public Transform pTransform = null;
	public MeshRenderer pMeshRender = null;
	public Animation pAnimation = null;
	public T	pScript = null;

	/// <summary>
	/// GetComponent yields null for any missing component, so that field stays null.
	/// </summary>
	public void mAssign(ref GameObject aGameObject) {
		pObject		= aGameObject;
		pTransform	= aGameObject.transform;
		pMeshRender = aGameObject.GetComponent<MeshRenderer>();
		pAnimation	= aGameObject.GetComponent<Animation>();
		pScript		= aGameObject.GetComponent<T>();
	}
}
