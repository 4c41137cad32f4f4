// Stand-in for Unity's built-in components that the game's scripts use: camera, colliders,
// renderers, text, particles, animation and audio. Nothing is drawn or heard; each holds its state
// (text, colour, sprite, clip, playing for the clip's length, triggers) for the scripts and the player.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5.0f;
		float pAspect = -1.0f;

		public float aspect
		{
			get { return pAspect > 0.0f ? pAspect : (float)Screen.width / Screen.height; }
			set { pAspect = value; }
		}

		public static Camera main
		{
			get
			{
				foreach (GameObject lObject in StandIn.mLiveObjects())
				{
					if (lObject.tag != "MainCamera" || !lObject.activeInHierarchy)
					{
						continue;
					}
					Camera lCamera = lObject.GetComponent<Camera>();
					if (lCamera != null && lCamera.enabled)
					{
						return lCamera;
					}
				}
				return null;
			}
		}

		// Orthographic projection of a screen point (pixels, 0,0 bottom left) onto the camera's plane.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 lOrigin = transform.position;
			float lHalfHeight = orthographicSize;
			float lHalfWidth = orthographicSize * aspect;
			return new Vector3(
				lOrigin.x + (position.x / Screen.width * 2.0f - 1.0f) * lHalfWidth,
				lOrigin.y + (position.y / Screen.height * 2.0f - 1.0f) * lHalfHeight,
				lOrigin.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 lOrigin = transform.position;
			float lHalfHeight = orthographicSize;
			float lHalfWidth = orthographicSize * aspect;
			return new Vector3(
				((position.x - lOrigin.x) / lHalfWidth + 1.0f) * 0.5f * Screen.width,
				((position.y - lOrigin.y) / lHalfHeight + 1.0f) * 0.5f * Screen.height,
				position.z - lOrigin.z);
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = new Vector2(1.0f, 1.0f);

		internal bool mContains(Vector2 point)
		{
			Vector3 lScale = transform.lossyScale;
			Vector3 lCentre = transform.position;
			float lCx = lCentre.x + offset.x * lScale.x;
			float lCy = lCentre.y + offset.y * lScale.y;
			float lHalfW = Math.Abs(size.x * lScale.x) * 0.5f;
			float lHalfH = Math.Abs(size.y * lScale.y) * 0.5f;
			return point.x >= lCx - lHalfW && point.x <= lCx + lHalfW && point.y >= lCy - lHalfH && point.y <= lCy + lHalfH;
		}
	}

	public class Renderer : Component
	{
		public Bounds bounds
		{
			get { return new Bounds(transform.position, transform.lossyScale); }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
		public Texture2D texture;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			Sprite lSprite = new Sprite();
			lSprite.texture = texture;
			lSprite.name = texture != null ? texture.name : string.Empty;
			return lSprite;
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public enum TextureFormat
	{
		ARGB32 = 5,
		RGB565 = 7,
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}

		public void SetPixels32(Color32[] colors)
		{
		}

		public void Apply()
		{
		}

		// Reads the size from a PNG header; other images keep the size given.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length == 0)
			{
				return false;
			}
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P')
			{
				width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			}
			return true;
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public class ParticleSystem : Component
	{
		public int particleCount;

		public void Emit(int count)
		{
			particleCount += count;
		}
	}

	public class Animation : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		public float speed = 1.0f;
		internal readonly Dictionary<string, int> pIntegers = new Dictionary<string, int>();
		internal readonly List<int> pTriggers = new List<int>();

		public static int StringToHash(string name)
		{
			int lHash = 17;
			foreach (char c in name)
			{
				lHash = lHash * 31 + c;
			}
			return lHash;
		}

		public void SetInteger(string name, int value)
		{
			pIntegers[name] = value;
		}

		public void SetTrigger(int id)
		{
			pTriggers.Add(id);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1.0f;
	}

	// Plays for the clip's length (or for ever when looping) in game time; nothing is heard.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1.0f;
		public float pitch = 1.0f;
		public int timeSamples;
		public float time;
		internal bool pPlaying;
		internal float pDelay;

		public bool isPlaying
		{
			get { return pPlaying && clip != null && pDelay <= 0.0f; }
		}

		public void Play()
		{
			pPlaying = clip != null;
			pDelay = 0.0f;
			time = 0.0f;
			StandIn.mTrackAudio(this);
		}

		public void PlayDelayed(float delay)
		{
			Play();
			pDelay = delay;
		}

		public void Pause()
		{
			pPlaying = false;
		}

		public void Stop()
		{
			pPlaying = false;
			time = 0.0f;
		}

		internal void mAdvance(float aDelta)
		{
			if (!pPlaying || clip == null)
			{
				return;
			}
			if (pDelay > 0.0f)
			{
				pDelay -= aDelta;
				return;
			}
			time += aDelta;
			if (time >= clip.length)
			{
				if (loop)
				{
					time -= clip.length;
				}
				else
				{
					Stop();
				}
			}
		}
	}
}
