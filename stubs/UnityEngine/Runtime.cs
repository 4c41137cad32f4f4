// Stand-in for Unity's runtime services that the game's scripts call: Time, Input, Screen,
// SystemInfo, Application, Debug, Resources, Physics2D, LayerMask, IMGUI (GUI, GUILayout), Gizmos,
// the attributes, and AndroidJavaClass. It plays an Android phone (720 x 1280); there is no renderer,
// no browser and no Java VM, so those calls are written to the output instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	/// <summary>
	/// Time advances in fixed steps of 1/60 s times timeScale, unlike Unity's measured frame time,
	/// and the other services answer from fixed values or from state the player sets (touches,
	/// keys, resources, clicks, the offline flag).
	/// </summary>
	public static class Time
	{
		internal const float cSTEP = 1.0f / 60.0f;
		internal static float pTime;
		public static float timeScale = 1.0f;

		public static float deltaTime
		{
			get { return cSTEP * timeScale; }
		}

		public static float time
		{
			get { return pTime; }
		}
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
	}

	public static class Input
	{
		internal static Touch[] pTouches = new Touch[0];
		internal static HashSet<string> pKeysDown = new HashSet<string>();
		internal static HashSet<string> pKeysUp = new HashSet<string>();

		public static int touchCount
		{
			get { return pTouches.Length; }
		}

		public static Touch[] touches
		{
			get { return (Touch[])pTouches.Clone(); }
		}

		public static Touch GetTouch(int index)
		{
			return pTouches[index];
		}

		public static Vector3 mousePosition
		{
			get { return pTouches.Length > 0 ? (Vector3)pTouches[0].position : Vector3.zero; }
		}

		/// <summary>
		/// Always false in this stub; Unity reads the named button from the project's input
		/// settings.
		/// </summary>
		public static bool GetButton(string buttonName)
		{
			return false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return pKeysDown.Contains(key.ToString().ToLowerInvariant());
		}

		public static bool GetKeyUp(string name)
		{
			return pKeysUp.Contains(name.ToLowerInvariant());
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 720; }
		}

		public static int height
		{
			get { return 1280; }
		}
	}

	public enum DeviceType
	{
		Unknown = 0,
		Handheld = 1,
		Console = 2,
		Desktop = 3,
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType
		{
			get { return DeviceType.Handheld; }
		}
	}

	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2,
	}

	public static class Application
	{
		public static NetworkReachability internetReachability
		{
			get { return StandIn.Offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}

		public static bool isWebPlayer
		{
			get { return false; }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static string persistentDataPath
		{
			get { return StandIn.DataPath; }
		}

		public static string dataPath
		{
			get { return StandIn.DataPath; }
		}

		// There is no browser: the URL is written to the output.
		public static void OpenURL(string url)
		{
			StandIn.Out.WriteLine("OpenURL: " + url);
		}

		// There is no renderer: a blank PNG of the screen's size (times superSize) is written.
		public static void CaptureScreenshot(string filename, int superSize)
		{
			int lScale = superSize < 1 ? 1 : superSize;
			string lFolder = Path.GetDirectoryName(filename);
			if (!string.IsNullOrEmpty(lFolder))
			{
				Directory.CreateDirectory(lFolder);
			}
			File.WriteAllBytes(filename, StandIn.mBlankPng(Screen.width * lScale, Screen.height * lScale));
			StandIn.Out.WriteLine("CaptureScreenshot: " + filename);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			StandIn.Out.WriteLine(message);
		}

		/// <summary>
		/// The context object is ignored here; Unity uses it to point at that object from the
		/// console in the editor.
		/// </summary>
		public static void Log(object message, Object context)
		{
			StandIn.Out.WriteLine(message);
		}
	}

	// Answers from what the player registered under each path.
	public static class Resources
	{
		public static Object Load(string path)
		{
			Object lAsset;
			return StandIn.pResources.TryGetValue(path, out lAsset) ? lAsset : null;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> lFound = new List<Object>();
			string lPrefix = path.TrimEnd('/') + "/";
			foreach (KeyValuePair<string, Object> lEntry in StandIn.pResourceOrder)
			{
				if (lEntry.Key.StartsWith(lPrefix, StringComparison.Ordinal) && systemTypeInstance.IsInstanceOfType(lEntry.Value))
				{
					lFound.Add(lEntry.Value);
				}
			}
			return lFound.ToArray();
		}
	}

	public struct LayerMask
	{
		static string[] cLAYERS = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "MenuCamera", "SwipeControl" };

		public static int NameToLayer(string layerName)
		{
			return Array.IndexOf(cLAYERS, layerName);
		}
	}

	public static class Physics2D
	{
		public static Collider2D OverlapPoint(Vector2 point)
		{
			return OverlapPoint(point, -1);
		}

		// The enabled box of an active object that holds the point; the nearest in z wins.
		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			BoxCollider2D lBest = null;
			foreach (GameObject lObject in StandIn.mLiveObjects())
			{
				if ((layerMask & (1 << lObject.layer)) == 0 || !lObject.activeInHierarchy)
				{
					continue;
				}
				foreach (Component lComponent in lObject.pComponents)
				{
					// Only BoxCollider2D components are tested in this stub; Unity's query matches
					// the point against every kind of 2D collider.
					BoxCollider2D lBox = lComponent as BoxCollider2D;
					if (ReferenceEquals(lBox, null) || lBox.pDestroyed || !lBox.enabled || !lBox.mContains(point))
					{
						continue;
					}
					if (ReferenceEquals(lBest, null) || lBox.transform.position.z < lBest.transform.position.z)
					{
						lBest = lBox;
					}
				}
			}
			return lBest;
		}
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;

		public static void DrawTexture(Rect position, Texture image)
		{
		}
	}

	// Immediate-mode controls return their value; a control whose label the player clicked
	// returns the click once, at the next OnGUI.
	public static class GUILayout
	{
		/// <summary>
		/// The width and height given are ignored here, while Unity's options constrain the
		/// control's layout.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void EndScrollView() { }

		/// <summary>
		/// The position comes back unchanged in this stub; Unity returns it as the user has
		/// scrolled.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			StandIn.mGuiDrawn(text);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return StandIn.mGuiClicked(text);
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			return StandIn.mGuiClicked(text) ? !value : value;
		}

		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
		{
			for (int i = 0; i < texts.Length; i++)
			{
				if (StandIn.mGuiClicked(texts[i]))
				{
					selected = i;
				}
			}
			return selected;
		}

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			return Toolbar(selected, texts, options);
		}
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HeaderAttribute : Attribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type;

		public RequireComponent(Type requiredComponent)
		{
			m_Type = requiredComponent;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	// There is no Java VM: a static call is written to the output and does nothing, and there is
	// no Java reference to release.
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string pClassName;

		public AndroidJavaObject(string className)
		{
			pClassName = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			StandIn.Out.WriteLine("AndroidJavaClass " + pClassName + "." + methodName + "(" + string.Join(", ", args ?? new object[0]) + ")");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
