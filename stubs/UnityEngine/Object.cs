// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour). Unity is not rebuilt: this holds the members the game's scripts call
// and does for real what they rely on (hierarchy, activation, messages, Instantiate, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool pDestroyed;
		internal bool pIsAsset;
		string pName = string.Empty;

		public virtual string name
		{
			get { return pName; }
			set { pName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool lANull = ReferenceEquals(a, null) || a.pDestroyed;
			bool lBNull = ReferenceEquals(b, null) || b.pDestroyed;
			if (lANull || lBNull)
			{
				return lANull && lBNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !(o == null);
		}

		public override bool Equals(object other)
		{
			Object lOther = other as Object;
			if (lOther == null && other != null)
			{
				return false;
			}
			return this == lOther;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static Object Instantiate(Object original)
		{
			if (ReferenceEquals(original, null) || original.pDestroyed)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			return StandIn.mInstantiate(original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object lClone = Instantiate(original);
			Transform lTransform = StandIn.mGameObjectOf(lClone).transform;
			lTransform.position = position;
			lTransform.rotation = rotation;
			return lClone;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0.0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null))
			{
				StandIn.mScheduleDestroy(obj, t);
			}
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj, 0.0f);
		}

		public static void DestroyObject(Object obj, float t)
		{
			Destroy(obj, t);
		}

		/// <summary>
		/// This does nothing here, whereas Unity keeps the object alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object FindObjectOfType(Type type)
		{
			Object[] lFound = FindObjectsOfType(type);
			return lFound.Length > 0 ? lFound[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> lFound = new List<Object>();
			foreach (GameObject lObject in StandIn.mLiveObjects())
			{
				if (!lObject.activeInHierarchy)
				{
					continue;
				}
				if (type.IsAssignableFrom(typeof(GameObject)))
				{
					lFound.Add(lObject);
					continue;
				}
				foreach (Component lComponent in lObject.pComponents)
				{
					if (type.IsInstanceOfType(lComponent))
					{
						lFound.Add(lComponent);
					}
				}
			}
			Array lArray = Array.CreateInstance(type, lFound.Count);
			for (int i = 0; i < lFound.Count; i++)
			{
				lArray.SetValue(lFound[i], i);
			}
			return (Object[])lArray;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> pComponents = new List<Component>();
		internal bool pActiveSelf = true;
		Transform pTransform;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			pIsAsset = StandIn.PrefabMode;
			pTransform = new Transform();
			pTransform.mAttach(this);
			pComponents.Add(pTransform);
			StandIn.mAddRoot(this);
		}

		public Transform transform
		{
			get { return pTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return pActiveSelf; }
		}

		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = pTransform; !ReferenceEquals(t, null); t = t.pParent)
				{
					if (!t.gameObject.pActiveSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (pActiveSelf == value)
			{
				return;
			}
			pActiveSelf = value;
			if (value && activeInHierarchy)
			{
				StandIn.mWakeHierarchy(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent lRequire in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(lRequire.m_Type) == null)
				{
					AddComponent(lRequire.m_Type);
				}
			}
			Component lComponent = (Component)Activator.CreateInstance(type, true);
			StandIn.mStartEmptyLists(lComponent);
			lComponent.mAttach(this);
			pComponents.Add(lComponent);
			if (!pIsAsset && activeInHierarchy)
			{
				StandIn.mWake(lComponent);
			}
			return lComponent;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component lComponent in pComponents)
			{
				if (!lComponent.pDestroyed && type.IsInstanceOfType(lComponent))
				{
					return lComponent;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> lFound = new List<T>();
			foreach (Component lComponent in pComponents)
			{
				if (!lComponent.pDestroyed && lComponent is T)
				{
					lFound.Add((T)(object)lComponent);
				}
			}
			return lFound.ToArray();
		}

		public void SendMessage(string methodName)
		{
			StandIn.mSendMessage(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			StandIn.mSendMessage(this, methodName, value, true);
		}
	}

	public class Component : Object
	{
		GameObject pGameObject;

		internal void mAttach(GameObject aObject)
		{
			pGameObject = aObject;
			pIsAsset = aObject.pIsAsset;
		}

		public GameObject gameObject
		{
			get { return pGameObject; }
		}

		public Transform transform
		{
			get { return pGameObject.transform; }
		}

		public override string name
		{
			get { return pGameObject.name; }
			set { pGameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return pGameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return pGameObject.GetComponents<T>();
		}

		public void SendMessage(string methodName)
		{
			pGameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			pGameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		bool pEnabled = true;

		public bool enabled
		{
			get { return pEnabled; }
			set
			{
				if (pEnabled == value)
				{
					return;
				}
				pEnabled = value;
				if (value && !pIsAsset && gameObject.activeInHierarchy)
				{
					StandIn.mWake(this);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool pAwoken;
		internal bool pEnabledCalled;
		internal bool pStarted;
		internal readonly List<StandIn.clRoutine> pRoutines = new List<StandIn.clRoutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			StandIn.clRoutine lRoutine = new StandIn.clRoutine(this, routine);
			pRoutines.Add(lRoutine);
			lRoutine.mStep();
			return lRoutine.pHandle;
		}
	}

	public enum Space
	{
		World = 0,
		Self = 1,
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform pParent;
		internal readonly List<Transform> pChildren = new List<Transform>();

		Vector3 pLocalPosition = Vector3.zero;
		Quaternion pLocalRotation = Quaternion.identity;
		Vector3 pLocalScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return pLocalPosition; }
			set { pLocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return pLocalRotation; }
			set { pLocalRotation = value; }
		}

		public Vector3 localScale
		{
			get { return pLocalScale; }
			set { pLocalScale = value; }
		}

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 lParent = ReferenceEquals(pParent, null) ? Vector3.one : pParent.lossyScale;
				return new Vector3(lParent.x * pLocalScale.x, lParent.y * pLocalScale.y, lParent.z * pLocalScale.z);
			}
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(pParent, null) ? pLocalRotation : pParent.rotation * pLocalRotation; }
			set { pLocalRotation = ReferenceEquals(pParent, null) ? value : Quaternion.Inverse(pParent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return ReferenceEquals(pParent, null) ? pLocalPosition : pParent.TransformPoint(pLocalPosition); }
			set { pLocalPosition = ReferenceEquals(pParent, null) ? value : pParent.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Transform parent
		{
			get { return pParent; }
			set
			{
				Vector3 lPosition = position;
				Quaternion lRotation = rotation;
				Vector3 lScale = lossyScale;
				if (!ReferenceEquals(pParent, null))
				{
					pParent.pChildren.Remove(this);
				}
				else
				{
					StandIn.mRemoveRoot(gameObject);
				}
				pParent = value;
				if (!ReferenceEquals(value, null))
				{
					value.pChildren.Add(this);
				}
				else
				{
					StandIn.mAddRoot(gameObject);
				}
				Vector3 lParentScale = ReferenceEquals(value, null) ? Vector3.one : value.lossyScale;
				pLocalScale = new Vector3(mDivide(lScale.x, lParentScale.x), mDivide(lScale.y, lParentScale.y), mDivide(lScale.z, lParentScale.z));
				position = lPosition;
				rotation = lRotation;
				if (!ReferenceEquals(value, null) && !gameObject.pIsAsset && gameObject.activeInHierarchy)
				{
					StandIn.mWakeHierarchy(gameObject);
				}
			}
		}

		static float mDivide(float a, float b)
		{
			return b == 0.0f ? a : a / b;
		}

		internal Vector3 TransformPoint(Vector3 local)
		{
			Vector3 lScale = lossyScale;
			Vector3 lScaled = new Vector3(local.x * lScale.x, local.y * lScale.y, local.z * lScale.z);
			return position + rotation * lScaled;
		}

		public Vector3 InverseTransformPoint(Vector3 world)
		{
			Vector3 lLocal = Quaternion.Inverse(rotation) * (world - position);
			Vector3 lScale = lossyScale;
			return new Vector3(mDivide(lLocal.x, lScale.x), mDivide(lLocal.y, lScale.y), mDivide(lLocal.z, lScale.z));
		}

		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z), Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				position = position + rotation * translation;
			}
			else
			{
				position = position + translation;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(pChildren).GetEnumerator();
		}
	}

	public class Coroutine : YieldInstruction
	{
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float pSeconds;

		public WaitForSeconds(float seconds)
		{
			pSeconds = seconds;
		}
	}
}
