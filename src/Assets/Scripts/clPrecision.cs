using UnityEngine;

// The precision gauge beside the hand: its needle swings while it waits for the throw; the throw is
// judged where the needle stands, and a throw in the middle of the gauge is perfect.
public class clPrecision : MonoBehaviour
{
	public const int cINPUT_MODE_TAP = 0;
	public const int cINPUT_MODE_SLINGSHOT = 1;

	private const int cSTATE_IDLE = 0;
	private const int cSTATE_THROWN = 1;
	private const int cSTATE_FINISHED = 2;

	private const float cNEEDLE_SPEED = 3.0f;
	private const float cPERFECT_RANGE = 0.1f;

	// Whether the gauge shows before the player aims (set by the hand that is used)
	public static bool initialVisualState = true;

	public GameObject pVisuals;
	public Transform pNeedle;
	public float pNeedleTravel = 1.0f;

	// Perfect throws in a row, over the runs
	public int perfectCounter;
	private static int pPerfectsInARow;

	// Where the needle stood at the throw: 1 in the middle of the gauge, 0 at its ends
	public float pThrowPrecision;
	public bool pPerfectThrow;

	private int pInputMode;
	private int pState;
	private bool pInputEnabled = true;
	private bool pHiddenByMenu;
	private bool pVisualsState;
	private float pNeedleTime;
	private float pNeedleValue;

	public void SetInputMode(int aMode)
	{
		pInputMode = aMode;
	}

	public void Init()
	{
		pState = cSTATE_IDLE;
		pNeedleTime = 0.0f;
		pHiddenByMenu = false;
		SetVisualsState(initialVisualState);
	}

	public void Finish()
	{
		pState = cSTATE_FINISHED;
		SetVisualsState(false);
	}

	// Waiting for the throw
	public bool IsIdle()
	{
		return pState == cSTATE_IDLE;
	}

	public void IdleStateHide()
	{
		pHiddenByMenu = true;
		mApplyVisuals();
	}

	public void IdleStateShow()
	{
		pHiddenByMenu = false;
		SetVisualsState(true);
	}

	public void SetVisualsState(bool aState)
	{
		pVisualsState = aState;
		mApplyVisuals();
	}

	public void TutorialSetInputEnabled(bool aEnabled)
	{
		pInputEnabled = aEnabled;
	}

	// The slingshot was released: the needle is judged where it stands
	public void ExternalTouchDown()
	{
		if (pInputMode == cINPUT_MODE_SLINGSHOT)
		{
			mJudge();
		}
	}

	private void mApplyVisuals()
	{
		pVisuals.SetActive(pVisualsState && !pHiddenByMenu && pState == cSTATE_IDLE);
	}

	private void mJudge()
	{
		if (pState != cSTATE_IDLE || !pInputEnabled)
		{
			return;
		}

		pThrowPrecision = 1.0f - Mathf.Abs(pNeedleValue);
		pPerfectThrow = Mathf.Abs(pNeedleValue) < cPERFECT_RANGE;

		if (pPerfectThrow)
		{
			perfectCounter = ++pPerfectsInARow;
			clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_PERFECT_PRECISION);
			clGameRefs.pEngine.pScript.handManager.FirePerfectStage1Particles();
			clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_PERFECT, 1, null);
		}
		else
		{
			perfectCounter = pPerfectsInARow = 0;
		}

		pState = cSTATE_THROWN;
		mApplyVisuals();
	}

	private void Update()
	{
		if (pState != cSTATE_IDLE)
		{
			return;
		}

		pNeedleTime += Time.deltaTime;
		pNeedleValue = Mathf.Sin(pNeedleTime * cNEEDLE_SPEED);
		pNeedle.localPosition = new Vector3(pNeedleValue * pNeedleTravel, pNeedle.localPosition.y, pNeedle.localPosition.z);

		// Tap mode: a tap judges the needle and throws through the hand
		if (pInputMode == cINPUT_MODE_TAP && !pHiddenByMenu && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began &&
		    clGameRefs.pMenuManager.pPopupManager.GetPopupCount() == 0)
		{
			mJudge();

			if (pState == cSTATE_THROWN)
			{
				clGameRefs.pEngine.pScript.handManager.ThrowStone();
			}
		}
	}
}
