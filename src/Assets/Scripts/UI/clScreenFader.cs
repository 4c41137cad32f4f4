/*
 * Draws full-screen overlays in a solid colour whose alpha moves linearly from a begin value to an
 * end value over a duration, keyed by GUI depth. Callers poll the static mFade each frame: the
 * first call for a depth creates the fade, and later calls report whether it is still running. A
 * finished fade can be removed at that point or through mFadeKill. Update advances the fades and
 * OnGUI draws them; once no fade remains, the component destroys its cached textures and its own
 * GameObject, and the Instance property creates a new one on demand.
 */
using UnityEngine;
using System.Collections.Generic;


// ********** ********** ********** ********** ********** ********** ********** ********** ********** ********** //
// persists it's own life
// ********** ********** ********** ********** ********** ********** ********** ********** ********** ********** //

public class clScreenFader : MonoBehaviour
{
	//---------- CONSTS ----------
	private const int cTEXTURE_WIDTH		= 128;
	private const int cTEXTURE_HEIGHT		= 128;
	private const int cTEXTURE_SIZE			= cTEXTURE_WIDTH * cTEXTURE_HEIGHT;


	//---------- STRUCTURES ----------
	public enum enFadeState
	{
		Null,
		Fading,
		Done,
	}
	
	public struct stFade
	{
		/// <summary>
		/// Cleared when the fade finishes, so Update stops advancing it. The entry stays in the
		/// list, drawn at its end alpha, until it is removed.
		/// </summary>
		public bool					pEnabled;
		public enFadeState			pSate;
		public float				pDuration;
		/// <summary>
		/// Set to 1 / pDuration, so pTime runs from 0 to 1 over pDuration seconds.
		/// </summary>
		public float				pFrequency;
		public float				pTime;
		public Texture2D			pTexture;
		public stFadeGUI			pGUI;
	}
	
	public struct stFadeGUI
	{
		public int					pDepth;
		public stFadeGUIAlpha		pAlpha;
	}
	
	public struct stFadeGUIAlpha
	{
		public float				pBegin;
		public float				pCurrent;
		public float				pEnd;
	}
	
	public struct stTexture
	{
		public Color				pColor;
		public Texture2D			pT2D;
	}
	

	//---------- VARIABLES ----------
	private bool pEnabled;

	/// <summary>
	/// mFade searches for an existing depth before adding, so calls made through it keep one entry
	/// per depth.
	/// </summary>
	private List<stFade>			pFadeList		= new List<stFade>();
	/// <summary>
	/// Caches one texture per colour, shared by all fades of that colour.
	/// </summary>
	private List<stTexture>			pTextureList	= new List<stTexture>();

	private static clScreenFader	pInstance;
	
	
	//---------- PROPERTIES ----------
	private static  clScreenFader Instance
	{
		get
		{
			if(pInstance == null)
			{ 
				// Reuses an instance already in the scene before creating a new GameObject.
				pInstance = FindObjectOfType(typeof(clScreenFader)) as clScreenFader;
				if(pInstance == null)
				{ 
					pInstance = new GameObject("ScreenFader").AddComponent<clScreenFader>();
				}
			}
			return pInstance;
		}
	}
	
	
	//---------- FUNCTIONS ----------
	private Texture2D mGetTexture(Color aColor)
	{
		// A new colour allocates one 128 by 128 texture, which lasts until the fader destroys
		// itself.
		Texture2D tmp_t = null;
		foreach (stTexture sT in Instance.pTextureList)
		{
			if(sT.pColor == aColor)
			{
				tmp_t = sT.pT2D;
				break;
			}
		}
		if(tmp_t == null)
		{
			stTexture tmp_sT;
			tmp_sT.pColor = aColor;
			tmp_sT.pT2D = new Texture2D(cTEXTURE_WIDTH, cTEXTURE_HEIGHT, TextureFormat.ARGB32, false);
			
			Color32[] tmp_c32 = new Color32[cTEXTURE_SIZE];
			for (int i = 0; i < cTEXTURE_SIZE; i++)
			{
				tmp_c32[i] = aColor;
			}
			tmp_sT.pT2D.SetPixels32(tmp_c32);			
			tmp_sT.pT2D.Apply();
			
			pTextureList.Add(tmp_sT);
			
			tmp_t = tmp_sT.pT2D;
		}
		return tmp_t;
	}

	/*
	============
	mAddFade
	============
	*/
	private void mAddFade(int aGUIDepth, Color aColor, float aAlphaBegin, float aAlphaEnd, float aDuration)
	{
		stFade tmp_fade;
		tmp_fade.pEnabled 				= true;
		tmp_fade.pSate 					= enFadeState.Fading;
		tmp_fade.pDuration				= aDuration;
		tmp_fade.pFrequency 			= 1 / aDuration;
		tmp_fade.pTime 					= 0;
		tmp_fade.pTexture 				= Instance.mGetTexture(aColor);
		
		stFadeGUI tmp_fade_GUI			= new stFadeGUI();
		tmp_fade.pGUI					= tmp_fade_GUI;
		tmp_fade.pGUI.pDepth 			= aGUIDepth;
		tmp_fade.pGUI.pAlpha.pBegin 	= aAlphaBegin;
		// pCurrent starts at the begin alpha, so OnGUI can draw the fade before its first update.
		tmp_fade.pGUI.pAlpha.pCurrent 	= aAlphaBegin;
		tmp_fade.pGUI.pAlpha.pEnd 		= aAlphaEnd;
		
		Instance.pFadeList.Add(tmp_fade);
	}
	
	/*
	============
	mUpdateFade
	============
	*/
	private void mUpdateFade(ref stFade aFade, float aAlphaBegin, float aAlphaEnd, float aDuration)
	{
		// Restarts the timer with new endpoints but leaves pCurrent alone, so the next Update
		// moves it to near the new begin alpha.
		aFade.pEnabled 				= true;
		aFade.pSate 				= enFadeState.Fading;
		aFade.pDuration				= aDuration;
		aFade.pFrequency 			= 1 / aDuration;
		aFade.pTime 				= 0;
		aFade.pGUI.pAlpha.pBegin 	= aAlphaBegin;
		aFade.pGUI.pAlpha.pEnd 		= aAlphaEnd;
	}
	
	/*
	============
	mDelFade
	============
	*/
	private void mDelFade(int aGUIDepth)
	{
		for(int i = Instance.pFadeList.Count - 1; i >= 0; i--)
		{
			stFade tmp_fade = Instance.pFadeList[i];
			if(tmp_fade.pGUI.pDepth == aGUIDepth)
			{
				Instance.pFadeList.Remove(Instance.pFadeList[i]);
				break;
			}
		}
	}
	
	/*
	============
	mFadeKill
	============
	*/
	public static void mFadeKill(int aGUIDepth)
	{
		Instance.mDelFade(aGUIDepth);
	}
	
	/*
	============
	mFade
	============
	*/
	public static bool mFade(int aGUIDepth, Color aColor, float aAlphaBegin, float aAlphaEnd, float aDuration, bool aKillWhenDone)
	{
		for(int i = 0; i < Instance.pFadeList.Count; i++)
		{
			stFade tmp_fade = Instance.pFadeList[i];
			if(tmp_fade.pGUI.pDepth == aGUIDepth)
			{
				// Different alphas restart the fade; identical alphas keep its progress. A changed
				// colour or duration alone is ignored.
				if(tmp_fade.pGUI.pAlpha.pBegin != aAlphaBegin || tmp_fade.pGUI.pAlpha.pEnd != aAlphaEnd)
				{
					Instance.mUpdateFade(ref tmp_fade, aAlphaBegin, aAlphaEnd, aDuration);
					Instance.pFadeList[i] = tmp_fade;
				}
				
				switch(tmp_fade.pSate)
				{
				case enFadeState.Done:
					{
						// The entry is removed only when aKillWhenDone is true; after that the
						// next call with this depth starts a new fade.
						if(aKillWhenDone)
						{
							Instance.mDelFade(aGUIDepth);
						}
						return false;
					}
				case enFadeState.Fading: {return true;}
				}
				return false;
			}
		}
		
		// An unknown depth starts a new fade and reports true.
		Instance.mAddFade(aGUIDepth, aColor, aAlphaBegin, aAlphaEnd, aDuration);
		return true;
	}


	/*
	============
	Awake
	============
	*/
	private void Awake()
	{
		if(pInstance == null)
		{
			pInstance = this;
			// Only the first instance is kept across scene loads; a later instance awaking while
			// one exists is not registered.
			DontDestroyOnLoad(gameObject);
		}
	}
	
	/*
	============
	Start
	============
	*/
	private void Start()
	{
		// Update does nothing until Start has run.
		pEnabled = true;
	}

	/*
	============
	Update
	============
	*/
	private void Update()
	{
		if(pEnabled)
		{
			for(int i = 0; i < Instance.pFadeList.Count; i++)
			{
				stFade tmp_fade = Instance.pFadeList[i];
				if(tmp_fade.pEnabled)
				{
					bool tmp_done = false;

					// While time is paused, fades still advance by a fixed 0.016 seconds per
					// frame.
					float tmp_dt = Time.timeScale != 0 ? Time.deltaTime : 0.016f;
					tmp_fade.pTime = tmp_fade.pTime + (tmp_fade.pFrequency * tmp_dt);
					// Example: a duration of 0.5 gives frequency 2. At 60 frames per second pTime
					// rises about 0.033 per frame, so a fade from 0 to 1 reaches 1 after about 30
					// frames. Mathf.Lerp clamps pTime above 1.
					tmp_fade.pGUI.pAlpha.pCurrent = Mathf.Lerp(tmp_fade.pGUI.pAlpha.pBegin, tmp_fade.pGUI.pAlpha.pEnd, tmp_fade.pTime);

					// A -> B
					if(tmp_fade.pGUI.pAlpha.pBegin < tmp_fade.pGUI.pAlpha.pEnd)
					{
						if(tmp_fade.pGUI.pAlpha.pCurrent >= tmp_fade.pGUI.pAlpha.pEnd)
						{
							tmp_done = true;
						}
					}

					// B -> A
					if(tmp_fade.pGUI.pAlpha.pBegin > tmp_fade.pGUI.pAlpha.pEnd)
					{
						if(tmp_fade.pGUI.pAlpha.pCurrent <= tmp_fade.pGUI.pAlpha.pEnd)
						{
							tmp_done = true;
						}
					}

					if(tmp_done)
					{
						// Snaps to the exact end value.
						tmp_fade.pGUI.pAlpha.pCurrent = tmp_fade.pGUI.pAlpha.pEnd;

						tmp_fade.pEnabled 	= false;
						tmp_fade.pSate 		= enFadeState.Done;
					}
					// List elements are structs, so the modified copy must be written back.
					Instance.pFadeList[i] = tmp_fade;
				}
			}
			
			// With no fades left, the static reference is cleared and the textures and GameObject
			// are destroyed; the next static call builds a fresh fader.
			if(Instance.pFadeList.Count == 0)
			{
				pInstance = null;
				
				foreach (stTexture sT in pTextureList)
				{
					Destroy(sT.pT2D);
				}
				Destroy(gameObject);
			}
		}
	}
	
	/*
	============
	OnGUI
	============
	*/
	private void OnGUI()
	{
		foreach (stFade tmp_f in Instance.pFadeList)
		{
			stFade f = tmp_f;
			if (f.pGUI.pAlpha.pCurrent > 0)
			{
				GUI.depth = f.pGUI.pDepth;
				// A white tint with the fade's alpha keeps the texture's own colour. GUI.color is
				// reset afterwards for later GUI code.
				GUI.color = new Color(1.0f, 1.0f, 1.0f, f.pGUI.pAlpha.pCurrent);
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), f.pTexture);
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	/*
	============
	OnApplicationQuit
	============
	*/
	private void OnApplicationQuit()
	{
		pInstance = null;
	}
}
