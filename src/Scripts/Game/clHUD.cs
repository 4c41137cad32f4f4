/*
 * Score and token display that slides into view when created and back out when hidden, each move
 * taking 0.25 seconds with smoothstep easing. Start picks horizontal positions from the camera
 * aspect, places both entries at the off-screen height and begins the slide in. mUpdateValues
 * rewrites a label only when its cached number differs from clGameData.
 */
using UnityEngine;
using System;
using VacuumShaders.LittlePlanet;

public class clHUD : MonoBehaviour
{
	#region Constants
	/// <summary>
	/// The entries' off-screen and in-view heights, with separate values when
	/// clMenuCamera.isIphoneX is set.
	/// </summary>
	private float cPOSITION_Y_OUT = !clMenuCamera.isIphoneX ? 5.8f : 6.2f;
	private float cPOSITION_Y_IN = !clMenuCamera.isIphoneX ? 4.44f : 5.15f;

	#endregion
	
	#region Structures
	[System.Serializable]
	public class clEntry
	{
		public Transform pTransform;
		public TextMesh pValue;
		
		/// <summary>
		/// Last value written to pValue; mUpdateValues compares against it to skip unchanged text.
		/// </summary>
		[HideInInspector]
		public int pNumber;
	}
	#endregion
	
	#region Enumerations
	private enum enPrgCtrl
	{
		Null = 0,
		In,
		Idle,
		Out,
	}
	#endregion
	
	#region Variables
	private enPrgCtrl pPrgCtrl;
	
	private float pTime;
	private int pARIdx;
	
	private Transform pTransform;
	#endregion
	
	#region Public Variables
	public clEntry pPoints;
	public clEntry pTokens;

	/// <summary>
	/// X positions indexed by the aspect bucket chosen in Start, with index 0 for the widest
	/// screens.
	/// </summary>
	float[] cPOINTS_POSX = new float[]{ -3.45f, -3.05f,-2.74f, -2.72f, -2.65f, -2.55f, -2.46f };
	float[] cTOKENS_POSX = new float[]{ 3f, 2.6f,2.3f, 2.3f, 2.2f, 2.12f, 2.05f };


	#endregion

	/// <summary>
	/// pTime / 0.25 gives progress, and Mathf.SmoothStep clamps it, so an overshoot on the last
	/// frame lands exactly at the in-view height; at pTime 0.125 the entries sit halfway. Reaching
	/// 1 resets the timer and sets Idle.
	/// </summary>
	private void mMoveIn()
	{
		pTime += Time.deltaTime;
		float NormalizedTime = pTime / 0.25f;
		
		float lToY = Mathf.SmoothStep(cPOSITION_Y_OUT, cPOSITION_Y_IN, NormalizedTime);
		
		pPoints.pTransform.position = new Vector3(pPoints.pTransform.position.x, lToY, pPoints.pTransform.position.z);
		pTokens.pTransform.position = new Vector3(pTokens.pTransform.position.x, lToY, pTokens.pTransform.position.z);

		if (NormalizedTime >= 1)
		{
			pTime = 0;
			pPrgCtrl = enPrgCtrl.Idle;
		}
	}
	
	/// <summary>
	/// Mirror of mMoveIn, ending at the off-screen height.
	/// </summary>
	private void mMoveOut()
	{
		pTime += Time.deltaTime;
		float NormalizedTime = pTime / 0.25f;
		
		float lToY = Mathf.SmoothStep(cPOSITION_Y_IN, cPOSITION_Y_OUT, NormalizedTime);
		
		pPoints.pTransform.position = new Vector3(pPoints.pTransform.position.x, lToY, pPoints.pTransform.position.z);
		pTokens.pTransform.position = new Vector3(pTokens.pTransform.position.x, lToY, pTokens.pTransform.position.z);
		
		if (NormalizedTime >= 1)
		{
			pTime = 0;
			pPrgCtrl = enPrgCtrl.Idle;
		}
	}
	
	#region Public Methods
	public void mEnabled(bool aEnabled)
	{
	}
	
	public void mUpdateValues()
	{
		if (pPoints.pNumber != clGameData.pProperties.pPoints)
		{
			pPoints.pNumber = clGameData.pProperties.pPoints;
			pPoints.pValue.text = clAuxFunctions.mFormatValue(pPoints.pNumber);
		}
		
		if (pTokens.pNumber != clGameData.pProperties.pTokens)
		{
			pTokens.pNumber = clGameData.pProperties.pTokens;
			pTokens.pValue.text = clAuxFunctions.mFormatValue(pTokens.pNumber);
		}
	}
	
	public void mHide()
	{
		pPrgCtrl = enPrgCtrl.Out;
	}
	#endregion
	
	#region MonoBehaviour Functions
	private void Awake()
	{
		pTransform = transform;
	}
	
	void Start()
	{
		var HUDAspect = clGameRefs.pMainCamera.pScript.pCamera.aspect;

		var HUDPosIndex = 0;
		// Later checks overwrite earlier ones, so the index comes from the highest threshold met:
		// aspect 0.6 gives 3, 0.5 gives 6, and both below 0.46 and from 0.75 upward give 0.
		if (HUDAspect >= 0.46f) HUDPosIndex = 6;
		if (HUDAspect >= 0.56f) HUDPosIndex = 5;
		if (HUDAspect >= 0.58f) HUDPosIndex = 4;
		if (HUDAspect >= 0.6f) HUDPosIndex = 3;
		if (HUDAspect >= 0.62f) HUDPosIndex = 2;
		if (HUDAspect >= 0.66f) HUDPosIndex = 1;
		if (HUDAspect >= 0.75f) HUDPosIndex = 0;

		pPoints.pTransform.position = new Vector3 (cPOINTS_POSX [HUDPosIndex], cPOSITION_Y_OUT,
			pPoints.pTransform.position.z);
		pTokens.pTransform.position = new Vector3 (cTOKENS_POSX [HUDPosIndex], cPOSITION_Y_OUT, 
			pTokens.pTransform.position.z);

		mUpdateValues();
		pPrgCtrl = enPrgCtrl.In;
	}
	
	private void Update()
	{
		switch (pPrgCtrl)
		{
		case enPrgCtrl.In: mMoveIn(); break;
		case enPrgCtrl.Out: mMoveOut(); break;
		}
	}
	#endregion
}
