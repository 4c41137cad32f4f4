/*
 * Runs a staged tutorial from one static instance. Start picks a stage from the best score, two
 * A/B flags, upgrade levels and token count, shows that stage's object and locks parts of the
 * interface. Update waits for the stage's goal (a throw for stage 0, any upgrade for stage 1),
 * unlocks input and clears the stage. Other code can query IsDisabled, start stage 2 or destroy
 * the tutorial. When the steer tutorial is enabled, finishing stage 0 or 1 keeps the object alive
 * for it.
 */
using UnityEngine;
using TMPro;

public class clTutorial : MonoBehaviour {

	public static clTutorial instance;

	public GameObject[] stages;

	public TextMeshPro txtTap, txtUpgrade, txtSteer;

	public int activeStage;

	private bool steerTutorial;


	void Awake()
	{
		instance = this;
	}
	void Start () 
	{
		txtTap.text = clLocStrings.cLST_TAP[clGameData.pLocalization.pLanguageIdx];
		txtUpgrade.text = clLocStrings.cLST_UPGRADE[clGameData.pLocalization.pLanguageIdx];
		Debug.Log ("kd add clLocStrings.cLST_STEER[clGameData.pLocalization.pLanguageIdx] : " + clLocStrings.cLST_STEER[clGameData.pLocalization.pLanguageIdx]);
		// The steer label starts blank; only the tap and upgrade labels are localized here.
		txtSteer.text = string.Empty;

		steerTutorial = clAbTests.SteerTutorial() && clGameRefs.pProfileManager.mGetTutorialSteer();

		// -1 means no stage is active, which IsDisabled reports as disabled.
		activeStage = -1;
		for (int i = 0; i < stages.Length; i++) {
			stages [i].SetActive (false);
		}

		if (clGameRefs.pProfileManager.mGetScoreBest () == 0) {
			//только поставили игру

			if (clAbTests.Slingshot () == true) {
				if (steerTutorial == false) {
					HideAndDestroy ();
				}
				return;
			} else {
				//В
				activeStage = 0;
				stages [0].SetActive (true);
				clGameRefs.pEngine.pScript.theInterface.TutorialSetTabButtonInputEnabled (false);
			}
		} else {
			clIdleManager manager = clIdleManager.GetInstance ();

			// Stage 1 is chosen only when no upgrade has been bought yet and the tokens already
			// cover the first strength upgrade.
			if (manager.strengthLevel == 0 && manager.speedLevel == 0 && manager.skippingLevel == 0 && manager.offlineLevel == 0 && clGameRefs.pProfileManager.mGetShopTokens() >= manager.GetStrengthUpgradeCost()) {
				//в процессе первого тутора

				activeStage = 1;
				stages [1].SetActive (true);

				clGameRefs.pEngine.pScript.precision.TutorialSetInputEnabled (false);
				clGameRefs.pEngine.pScript.theInterface.ActivateTab (clInterface.cTAB_STRENGTH);
				clGameRefs.pEngine.pScript.theInterface.TutorialSetTabButtonInputEnabled (false);
			}
			else
			{
				if (steerTutorial == false) {
					HideAndDestroy ();
				}
			}
		}
	}
	
	void Update ()
	{
		switch (activeStage) {
		case 0:
			//В. тычок
			if (clGameRefs.pEngine.pScript.handManager.throwed == true) {
				stages [0].SetActive (false);
				activeStage = -1;

				if (steerTutorial == false) {
					HideAndDestroy ();
				}
			}

			break;
		case 1:
			//подсвечиваем вкладку улучшений. До этого момента, до апдейта улучшения - все заложлочено 
			if (clIdleManager.GetInstance ().strengthLevel > 0 || clIdleManager.GetInstance ().speedLevel > 0 || clIdleManager.GetInstance ().skippingLevel > 0 || clIdleManager.GetInstance ().offlineLevel > 0) {
				clGameRefs.pEngine.pScript.precision.TutorialSetInputEnabled (true);
				clGameRefs.pEngine.pScript.theInterface.TutorialSetTabButtonInputEnabled (true);

				stages [1].SetActive (false);
				activeStage = -1;

				if (steerTutorial == false) {
					HideAndDestroy ();
				}

				if (clGameRefs.pEngine != null && clGameRefs.pEngine.pScript != null && clGameRefs.pEngine.pScript.theInterface != null) {
					clGameRefs.pEngine.pScript.theInterface.EvaluateNewDailyChallengeAvailable ();
					clGameRefs.pEngine.pScript.theInterface.HintEnableMissionWarning ();
				}
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Clears instance at once while the object is destroyed 0.1 s later, so IsDisabled turns true
	/// immediately and further calls do nothing.
	/// </summary>
	public static void HideAndDestroy()
	{
		if (instance == null) {
			return;
		}

		Object.DestroyObject (instance.gameObject, 0.1f);
		instance = null;
	}

	public static bool IsDisabled()
	{
		if (instance == null) {
			return true;
		}
		if (instance.activeStage == -1) {
			return true;
		}
		return false;
	}

	public static void ActivateSteerTutorial()
	{
		if (instance == null) {
			return;
		}

		// Update has no case for stage 2, so it stays shown until HideSteerTutorial destroys the
		// tutorial; stages needs at least three entries.
		instance.activeStage = 2;
		instance.stages[2].SetActive(true);
	}

	public static void HideSteerTutorial()
	{
		if (instance == null) {
			return;
		}

		HideAndDestroy ();
	}
}
