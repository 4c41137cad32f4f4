// The stand-in's own engine room: the scene, the player loop in Unity's order, Instantiate's
// cloning, destruction, the Resources registry and the input the player feeds. Not a Unity member:
// the player (player/) and the tests drive the game through it, as the Unity player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		public static TextWriter Out = Console.Out;
		public static string DataPath = Directory.GetCurrentDirectory();

		// While true, new GameObjects are assets (prefabs or a scene not yet loaded): they never wake.
		public static bool PrefabMode;

		// The device's network, set by the player's offline and online commands
		public static bool Offline;

		internal static Dictionary<string, Object> pResources = new Dictionary<string, Object>();
		internal static List<KeyValuePair<string, Object>> pResourceOrder = new List<KeyValuePair<string, Object>>();

		static List<GameObject> pRoots = new List<GameObject>();
		static List<KeyValuePair<float, Object>> pDestroyQueue = new List<KeyValuePair<float, Object>>();
		static List<AudioSource> pAudio = new List<AudioSource>();
		static List<string> pGuiLabels = new List<string>();
		static List<string> pGuiDrawing = new List<string>();
		static Dictionary<string, MethodInfo> pMethodCache = new Dictionary<string, MethodInfo>();
		static List<KeyValuePair<float, Action>> pLater = new List<KeyValuePair<float, Action>>();
		static string pGuiClick;

		// ---------------------------------------------------------------- registry

		public static void Register(string path, Object asset)
		{
			pResources[path] = asset;
			pResourceOrder.Add(new KeyValuePair<string, Object>(path, asset));
		}

		// ---------------------------------------------------------------- scene

		internal static void mAddRoot(GameObject aObject)
		{
			if (!aObject.pIsAsset && !pRoots.Contains(aObject))
			{
				pRoots.Add(aObject);
			}
		}

		internal static void mRemoveRoot(GameObject aObject)
		{
			pRoots.RemoveAll(o => ReferenceEquals(o, aObject));
		}

		public static List<GameObject> Roots
		{
			get { return new List<GameObject>(pRoots); }
		}

		// Every live object of the scene, parents before children.
		internal static List<GameObject> mLiveObjects()
		{
			List<GameObject> lAll = new List<GameObject>();
			foreach (GameObject lRoot in new List<GameObject>(pRoots))
			{
				mCollect(lRoot.transform, lAll);
			}
			return lAll;
		}

		static void mCollect(Transform aTransform, List<GameObject> aAll)
		{
			if (aTransform.gameObject.pDestroyed)
			{
				return;
			}
			aAll.Add(aTransform.gameObject);
			foreach (Transform lChild in new List<Transform>(aTransform.pChildren))
			{
				mCollect(lChild, aAll);
			}
		}

		// Loads a scene built in PrefabMode: its objects become live, then wake as Unity wakes a scene.
		public static void LoadScene(params GameObject[] roots)
		{
			foreach (GameObject lRoot in roots)
			{
				mMakeLive(lRoot);
			}
			foreach (GameObject lRoot in roots)
			{
				mWakeHierarchy(lRoot);
			}
		}

		// An asset hierarchy becomes a live root of the scene (not yet awake).
		static void mMakeLive(GameObject aRoot)
		{
			List<GameObject> lObjects = new List<GameObject>();
			mCollect(aRoot.transform, lObjects);
			foreach (GameObject lObject in lObjects)
			{
				lObject.pIsAsset = false;
				foreach (Component lComponent in lObject.pComponents)
				{
					lComponent.pIsAsset = false;
				}
			}
			mAddRoot(aRoot);
		}

		// ---------------------------------------------------------------- messages

		internal static MethodInfo mFindMethod(Type aType, string aName, Type aArgument)
		{
			string lKey = aType.FullName + ":" + aName + ":" + (aArgument == null ? "-" : aArgument.FullName);
			MethodInfo lMethod;
			if (pMethodCache.TryGetValue(lKey, out lMethod))
			{
				return lMethod;
			}
			for (Type t = aType; t != null && lMethod == null; t = t.BaseType)
			{
				foreach (MethodInfo lCandidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (lCandidate.Name != aName)
					{
						continue;
					}
					ParameterInfo[] lParameters = lCandidate.GetParameters();
					if (aArgument == null ? lParameters.Length == 0 : lParameters.Length == 1 && lParameters[0].ParameterType.IsAssignableFrom(aArgument))
					{
						lMethod = lCandidate;
						break;
					}
				}
			}
			pMethodCache[lKey] = lMethod;
			return lMethod;
		}

		// Calls a message; an exception is logged and the frame goes on, as Unity does.
		internal static bool mCall(Component aTarget, string aName, object aArgument, Type aArgumentType)
		{
			MethodInfo lMethod = mFindMethod(aTarget.GetType(), aName, aArgumentType);
			if (lMethod == null)
			{
				return false;
			}
			try
			{
				lMethod.Invoke(aTarget, aArgumentType == null ? null : new object[] { aArgument });
			}
			catch (TargetInvocationException ex)
			{
				mLogException(ex.InnerException ?? ex);
			}
			return true;
		}

		internal static void mLogException(Exception aException)
		{
			string[] lLines = (aException.StackTrace ?? string.Empty).Split('\n');
			Out.WriteLine(aException.GetType().Name + ": " + aException.Message);
			for (int i = 0; i < lLines.Length && i < 4; i++)
			{
				Out.WriteLine(lLines[i].TrimEnd());
			}
		}

		internal static void mSendMessage(GameObject aObject, string aName, object aValue, bool aWithValue)
		{
			foreach (Component lComponent in new List<Component>(aObject.pComponents))
			{
				if (lComponent is MonoBehaviour && !lComponent.pDestroyed)
				{
					if (!aWithValue || !mCall(lComponent, aName, aValue, aValue == null ? typeof(object) : aValue.GetType()))
					{
						mCall(lComponent, aName, null, null);
					}
				}
			}
		}

		// Awake then OnEnable, once, for a behaviour of an active live object.
		internal static void mWake(Component aComponent)
		{
			MonoBehaviour lBehaviour = aComponent as MonoBehaviour;
			if (ReferenceEquals(lBehaviour, null) || lBehaviour.pDestroyed || lBehaviour.pIsAsset)
			{
				return;
			}
			if (!lBehaviour.pAwoken)
			{
				lBehaviour.pAwoken = true;
				mCall(lBehaviour, "Awake", null, null);
			}
			if (lBehaviour.enabled && !lBehaviour.pEnabledCalled && !lBehaviour.pDestroyed)
			{
				lBehaviour.pEnabledCalled = true;
				mCall(lBehaviour, "OnEnable", null, null);
			}
		}

		internal static void mWakeHierarchy(GameObject aObject)
		{
			if (!aObject.pActiveSelf || aObject.pIsAsset)
			{
				return;
			}
			foreach (Component lComponent in new List<Component>(aObject.pComponents))
			{
				mWake(lComponent);
			}
			foreach (Transform lChild in new List<Transform>(aObject.transform.pChildren))
			{
				mWakeHierarchy(lChild.gameObject);
			}
		}

		static bool mRuns(MonoBehaviour aBehaviour)
		{
			return !aBehaviour.pDestroyed && aBehaviour.pAwoken && aBehaviour.enabled && aBehaviour.gameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> mBehaviours()
		{
			List<MonoBehaviour> lAll = new List<MonoBehaviour>();
			foreach (GameObject lObject in mLiveObjects())
			{
				foreach (Component lComponent in lObject.pComponents)
				{
					MonoBehaviour lBehaviour = lComponent as MonoBehaviour;
					if (!ReferenceEquals(lBehaviour, null))
					{
						lAll.Add(lBehaviour);
					}
				}
			}
			return lAll;
		}

		// ---------------------------------------------------------------- the frame

		// One frame in Unity's order: Start, Update, coroutines, LateUpdate, OnGUI, then destruction.
		public static void RunFrame()
		{
			List<KeyValuePair<float, Action>> lLater = pLater.FindAll(e => e.Key <= Time.time);
			pLater.RemoveAll(e => e.Key <= Time.time);
			foreach (KeyValuePair<float, Action> lAction in lLater)
			{
				try
				{
					lAction.Value();
				}
				catch (Exception ex)
				{
					mLogException(ex);
				}
			}
			List<MonoBehaviour> lBehaviours = mBehaviours();
			foreach (MonoBehaviour lBehaviour in lBehaviours)
			{
				if (mRuns(lBehaviour) && !lBehaviour.pStarted)
				{
					lBehaviour.pStarted = true;
					mCall(lBehaviour, "Start", null, null);
				}
			}
			foreach (MonoBehaviour lBehaviour in lBehaviours)
			{
				if (mRuns(lBehaviour) && lBehaviour.pStarted)
				{
					mCall(lBehaviour, "Update", null, null);
				}
			}
			foreach (MonoBehaviour lBehaviour in lBehaviours)
			{
				if (lBehaviour.pRoutines.Count == 0)
				{
					continue;
				}
				foreach (clRoutine lRoutine in new List<clRoutine>(lBehaviour.pRoutines))
				{
					// Disabling only the behaviour drops all its coroutines here, unlike Unity,
					// where disabling a MonoBehaviour leaves its coroutines running and only
					// deactivating the GameObject or destroying the behaviour stops them.
					if (!mRuns(lBehaviour))
					{
						lBehaviour.pRoutines.Clear();
						break;
					}
					lRoutine.mResume();
				}
			}
			foreach (MonoBehaviour lBehaviour in lBehaviours)
			{
				if (mRuns(lBehaviour) && lBehaviour.pStarted)
				{
					mCall(lBehaviour, "LateUpdate", null, null);
				}
			}
			pGuiDrawing.Clear();
			// OnGUI is called once per frame here, unlike Unity, which calls it several times a
			// frame, once for each GUI event such as layout and repaint.
			foreach (MonoBehaviour lBehaviour in mBehaviours())
			{
				if (mRuns(lBehaviour) && lBehaviour.pStarted)
				{
					mCall(lBehaviour, "OnGUI", null, null);
				}
			}
			pGuiClick = null;
			pGuiLabels.Clear();
			pGuiLabels.AddRange(pGuiDrawing);
			mDestroyDue();
			foreach (AudioSource lSource in new List<AudioSource>(pAudio))
			{
				lSource.mAdvance(Time.deltaTime);
			}
			Time.pTime += Time.deltaTime;
			Input.pKeysDown.Clear();
			Input.pKeysUp.Clear();
		}

		// Runs the answer of an outside service after the delay given (in game time).
		public static void Later(float aDelay, Action aAction)
		{
			pLater.Add(new KeyValuePair<float, Action>(Time.time + aDelay, aAction));
		}

		// The application goes to the background (true) or comes back (false).
		public static void Pause(bool aPaused)
		{
			foreach (MonoBehaviour lBehaviour in mBehaviours())
			{
				if (mRuns(lBehaviour))
				{
					mCall(lBehaviour, "OnApplicationPause", aPaused, typeof(bool));
				}
			}
		}

		// ---------------------------------------------------------------- input

		public static void SetTouches(params Touch[] touches)
		{
			Input.pTouches = touches ?? new Touch[0];
		}

		public static void KeyDown(string aName)
		{
			Input.pKeysDown.Add(aName.ToLowerInvariant());
		}

		public static void KeyUp(string aName)
		{
			Input.pKeysUp.Add(aName.ToLowerInvariant());
		}

		public static void ClickGui(string aLabel)
		{
			pGuiClick = aLabel;
		}

		// The IMGUI controls drawn at the last frame.
		public static List<string> GuiLabels
		{
			get { return new List<string>(pGuiLabels); }
		}

		internal static void mGuiDrawn(string aLabel)
		{
			pGuiDrawing.Add(aLabel);
		}

		internal static bool mGuiClicked(string aLabel)
		{
			mGuiDrawn(aLabel);
			if (pGuiClick != null && aLabel != null && (aLabel == pGuiClick || aLabel.StartsWith(pGuiClick + " ", StringComparison.Ordinal)))
			{
				pGuiClick = null;
				return true;
			}
			return false;
		}

		internal static void mTrackAudio(AudioSource aSource)
		{
			if (!pAudio.Contains(aSource))
			{
				pAudio.Add(aSource);
			}
		}

		// ---------------------------------------------------------------- destruction

		internal static void mScheduleDestroy(Object aObject, float aDelay)
		{
			pDestroyQueue.Add(new KeyValuePair<float, Object>(Time.time + aDelay, aObject));
		}

		static void mDestroyDue()
		{
			List<KeyValuePair<float, Object>> lDue = pDestroyQueue.FindAll(e => e.Key <= Time.time);
			pDestroyQueue.RemoveAll(e => e.Key <= Time.time);
			foreach (KeyValuePair<float, Object> lEntry in lDue)
			{
				mDestroyNow(lEntry.Value);
			}
		}

		static void mDestroyNow(Object aObject)
		{
			if (aObject.pDestroyed)
			{
				return;
			}
			GameObject lObject = aObject as GameObject;
			if (!ReferenceEquals(lObject, null))
			{
				List<GameObject> lAll = new List<GameObject>();
				mCollect(lObject.transform, lAll);
				foreach (GameObject lEach in lAll)
				{
					foreach (Component lComponent in lEach.pComponents)
					{
						mDestroyComponent(lComponent);
					}
					lEach.pDestroyed = true;
				}
				if (!ReferenceEquals(lObject.transform.pParent, null))
				{
					lObject.transform.pParent.pChildren.RemoveAll(t => ReferenceEquals(t, lObject.transform));
				}
				mRemoveRoot(lObject);
				return;
			}
			Component lOwn = aObject as Component;
			if (!ReferenceEquals(lOwn, null) && !(lOwn is Transform))
			{
				mDestroyComponent(lOwn);
				lOwn.gameObject.pComponents.RemoveAll(c => ReferenceEquals(c, lOwn));
				return;
			}
			aObject.pDestroyed = true;
		}

		static void mDestroyComponent(Component aComponent)
		{
			MonoBehaviour lBehaviour = aComponent as MonoBehaviour;
			// Only OnDestroy is sent here, unlike Unity, which also sends OnDisable to an enabled
			// behaviour before destroying it.
			if (!ReferenceEquals(lBehaviour, null) && lBehaviour.pAwoken && !lBehaviour.pDestroyed)
			{
				mCall(lBehaviour, "OnDestroy", null, null);
				lBehaviour.pRoutines.Clear();
			}
			AudioSource lSource = aComponent as AudioSource;
			if (!ReferenceEquals(lSource, null))
			{
				pAudio.Remove(lSource);
			}
			aComponent.pDestroyed = true;
		}

		// ---------------------------------------------------------------- Instantiate

		internal static GameObject mGameObjectOf(Object aObject)
		{
			GameObject lObject = aObject as GameObject;
			return !ReferenceEquals(lObject, null) ? lObject : ((Component)aObject).gameObject;
		}

		// Clones the hierarchy, copies the serialized fields of every component, points references
		// into the original hierarchy at the clones, then wakes the clone as Unity does.
		internal static Object mInstantiate(Object aOriginal)
		{
			GameObject lSource = mGameObjectOf(aOriginal);
			Dictionary<Object, Object> lMap = new Dictionary<Object, Object>(new clIdentity());
			bool lWasPrefabMode = PrefabMode;
			PrefabMode = true;
			GameObject lClone;
			try
			{
				lClone = mCloneTree(lSource, null, lMap);
			}
			finally
			{
				PrefabMode = lWasPrefabMode;
			}
			lClone.name = lSource.name + "(Clone)";
			lClone.transform.localPosition = lSource.transform.position;
			lClone.transform.localRotation = lSource.transform.rotation;
			lClone.transform.localScale = lSource.transform.lossyScale;
			foreach (KeyValuePair<Object, Object> lPair in lMap)
			{
				Component lComponent = lPair.Key as Component;
				if (!ReferenceEquals(lComponent, null) && !(lComponent is Transform))
				{
					mCopyFields(lComponent, (Component)lPair.Value, lMap);
				}
			}
			if (!PrefabMode)
			{
				mMakeLive(lClone);
				mWakeHierarchy(lClone);
			}
			Object lResult;
			return lMap.TryGetValue(aOriginal, out lResult) ? lResult : lClone;
		}

		static GameObject mCloneTree(GameObject aSource, Transform aParent, Dictionary<Object, Object> aMap)
		{
			GameObject lClone = new GameObject(aSource.name);
			lClone.layer = aSource.layer;
			lClone.tag = aSource.tag;
			lClone.pActiveSelf = aSource.pActiveSelf;
			aMap[aSource] = lClone;
			aMap[aSource.transform] = lClone.transform;
			lClone.transform.pParent = aParent;
			if (!ReferenceEquals(aParent, null))
			{
				aParent.pChildren.Add(lClone.transform);
			}
			lClone.transform.localPosition = aSource.transform.localPosition;
			lClone.transform.localRotation = aSource.transform.localRotation;
			lClone.transform.localScale = aSource.transform.localScale;
			foreach (Component lComponent in aSource.pComponents)
			{
				if (lComponent is Transform || lComponent.pDestroyed)
				{
					continue;
				}
				Component lCopy = (Component)Activator.CreateInstance(lComponent.GetType(), true);
				lCopy.mAttach(lClone);
				lClone.pComponents.Add(lCopy);
				Behaviour lBehaviour = lComponent as Behaviour;
				if (!ReferenceEquals(lBehaviour, null) && !lBehaviour.enabled)
				{
					((Behaviour)lCopy).enabled = false;
				}
				aMap[lComponent] = lCopy;
			}
			foreach (Transform lChild in aSource.transform.pChildren)
			{
				mCloneTree(lChild.gameObject, lClone.transform, aMap);
			}
			return lClone;
		}

		static IEnumerable<FieldInfo> mSerializedFields(Type aType)
		{
			for (Type t = aType; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo lField in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (lField.IsInitOnly || lField.IsNotSerialized || lField.Name.StartsWith("<", StringComparison.Ordinal))
					{
						continue;
					}
					if (t.Namespace == "UnityEngine" || t.Namespace == "TMPro")
					{
						if (lField.IsPublic && mSerializable(lField.FieldType))
						{
							yield return lField;
						}
						continue;
					}
					if ((lField.IsPublic || lField.IsDefined(typeof(SerializeField), false)) && mSerializable(lField.FieldType))
					{
						yield return lField;
					}
				}
			}
		}

		static bool mSerializable(Type aType)
		{
			if (aType.IsPrimitive || aType.IsEnum || aType == typeof(string) || typeof(Object).IsAssignableFrom(aType))
			{
				return true;
			}
			if (aType.IsArray)
			{
				return aType.GetArrayRank() == 1 && mSerializable(aType.GetElementType());
			}
			if (aType.IsGenericType && aType.GetGenericTypeDefinition() == typeof(List<>))
			{
				return mSerializable(aType.GetGenericArguments()[0]);
			}
			if (aType.Namespace == "UnityEngine" && aType.IsValueType)
			{
				return true;
			}
			return aType.IsSerializable && !typeof(Delegate).IsAssignableFrom(aType) && (aType.Namespace == null || !aType.Namespace.StartsWith("System", StringComparison.Ordinal));
		}

		static void mCopyFields(Component aSource, Component aTarget, Dictionary<Object, Object> aMap)
		{
			foreach (FieldInfo lField in mSerializedFields(aSource.GetType()))
			{
				lField.SetValue(aTarget, mCopyValue(lField.GetValue(aSource), lField.FieldType, aMap));
			}
		}

		// Copies a value as Unity's serializer round trip does: objects inside the clone are
		// remapped, collections and serializable classes are copied, null strings become empty.
		static object mCopyValue(object aValue, Type aType, Dictionary<Object, Object> aMap)
		{
			if (typeof(Object).IsAssignableFrom(aType))
			{
				Object lObject = aValue as Object;
				Object lMapped;
				if (!ReferenceEquals(lObject, null) && aMap.TryGetValue(lObject, out lMapped))
				{
					return lMapped;
				}
				return aValue;
			}
			if (aType == typeof(string))
			{
				return aValue ?? string.Empty;
			}
			if (aType.IsArray)
			{
				Type lElement = aType.GetElementType();
				Array lSource = aValue as Array;
				Array lCopy = Array.CreateInstance(lElement, lSource == null ? 0 : lSource.Length);
				for (int i = 0; i < lCopy.Length; i++)
				{
					lCopy.SetValue(mCopyValue(lSource.GetValue(i), lElement, aMap), i);
				}
				return lCopy;
			}
			if (aType.IsGenericType && aType.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type lElement = aType.GetGenericArguments()[0];
				IList lCopy = (IList)Activator.CreateInstance(aType);
				if (aValue != null)
				{
					foreach (object lItem in (IList)aValue)
					{
						lCopy.Add(mCopyValue(lItem, lElement, aMap));
					}
				}
				return lCopy;
			}
			if (aType.IsPrimitive || aType.IsEnum || aType.Namespace == "UnityEngine")
			{
				return aValue;
			}
			object lInstance = Activator.CreateInstance(aType, true);
			if (aValue != null)
			{
				foreach (FieldInfo lField in aType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (lField.IsPublic || lField.IsDefined(typeof(SerializeField), false))
					{
						lField.SetValue(lInstance, mCopyValue(lField.GetValue(aValue), lField.FieldType, aMap));
					}
				}
			}
			return lInstance;
		}

		// A new component's serialized lists start empty, as Unity's serializer leaves them.
		internal static void mStartEmptyLists(Component aComponent)
		{
			foreach (FieldInfo lField in mSerializedFields(aComponent.GetType()))
			{
				if (lField.FieldType.IsGenericType && lField.FieldType.GetGenericTypeDefinition() == typeof(List<>) && lField.GetValue(aComponent) == null)
				{
					lField.SetValue(aComponent, Activator.CreateInstance(lField.FieldType));
				}
			}
		}

		sealed class clIdentity : IEqualityComparer<Object>
		{
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		// ---------------------------------------------------------------- coroutines

		public sealed class clRoutine
		{
			readonly MonoBehaviour pOwner;
			readonly IEnumerator pRoutine;
			internal readonly Coroutine pHandle = new Coroutine();
			float pResumeAt = -1.0f;

			internal clRoutine(MonoBehaviour aOwner, IEnumerator aRoutine)
			{
				pOwner = aOwner;
				pRoutine = aRoutine;
			}

			internal void mStep()
			{
				bool lMore;
				try
				{
					lMore = pRoutine.MoveNext();
				}
				catch (Exception ex)
				{
					mLogException(ex);
					lMore = false;
				}
				if (!lMore)
				{
					pOwner.pRoutines.Remove(this);
					return;
				}
				// Any yield other than WaitForSeconds resumes on the next frame here. Unity
				// instead waits for a yielded Coroutine or IEnumerator to finish before it
				// resumes.
				WaitForSeconds lWait = pRoutine.Current as WaitForSeconds;
				pResumeAt = lWait != null ? Time.time + lWait.pSeconds : -1.0f;
			}

			internal void mResume()
			{
				if (!pOwner.pRoutines.Contains(this) || Time.time + 0.0001f < pResumeAt)
				{
					return;
				}
				mStep();
			}
		}

		// ---------------------------------------------------------------- images

		internal static byte[] mBlankPng(int aWidth, int aHeight)
		{
			MemoryStream lRaw = new MemoryStream();
			byte[] lRow = new byte[1 + aWidth * 3];
			for (int y = 0; y < aHeight; y++)
			{
				lRaw.Write(lRow, 0, lRow.Length);
			}
			MemoryStream lPng = new MemoryStream();
			lPng.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			byte[] lHeader = new byte[13];
			mPutInt(lHeader, 0, aWidth);
			mPutInt(lHeader, 4, aHeight);
			lHeader[8] = 8;
			lHeader[9] = 2;
			mChunk(lPng, "IHDR", lHeader);
			MemoryStream lDeflated = new MemoryStream();
			using (ZLibStream lZip = new ZLibStream(lDeflated, CompressionLevel.Optimal, true))
			{
				lRaw.Position = 0;
				lRaw.CopyTo(lZip);
			}
			mChunk(lPng, "IDAT", lDeflated.ToArray());
			mChunk(lPng, "IEND", new byte[0]);
			return lPng.ToArray();
		}

		static void mPutInt(byte[] aBuffer, int aOffset, int aValue)
		{
			aBuffer[aOffset] = (byte)(aValue >> 24);
			aBuffer[aOffset + 1] = (byte)(aValue >> 16);
			aBuffer[aOffset + 2] = (byte)(aValue >> 8);
			aBuffer[aOffset + 3] = (byte)aValue;
		}

		static void mChunk(Stream aStream, string aType, byte[] aData)
		{
			byte[] lLength = new byte[4];
			mPutInt(lLength, 0, aData.Length);
			aStream.Write(lLength, 0, 4);
			byte[] lBody = new byte[4 + aData.Length];
			for (int i = 0; i < 4; i++)
			{
				lBody[i] = (byte)aType[i];
			}
			Array.Copy(aData, 0, lBody, 4, aData.Length);
			aStream.Write(lBody, 0, lBody.Length);
			uint lCrc = 0xFFFFFFFF;
			foreach (byte b in lBody)
			{
				lCrc ^= b;
				for (int k = 0; k < 8; k++)
				{
					lCrc = (lCrc & 1) != 0 ? 0xEDB88320 ^ (lCrc >> 1) : lCrc >> 1;
				}
			}
			byte[] lCrcBytes = new byte[4];
			mPutInt(lCrcBytes, 0, (int)~lCrc);
			aStream.Write(lCrcBytes, 0, 4);
		}
	}
}
