using UnityEngine;

// The stone: thrown by the hand with what the upgrades and the precision give, it flies along z,
// skips on the water, meets the enemies of the factory and, when it stops, ends the run.
public class clJumper : MonoBehaviour
{
	public enum ePlayerState
	{
		IDLE,
		FLYING,
		STOPPED,
	}

	private const float cSPEED_TO_VELOCITY = 3.0f;
	private const float cSTRENGTH_TO_VELOCITY = 1.0f;
	private const float cGRAVITY = 10.0f;
	private const float cBOUNCE_LOSS = 0.25f;
	private const float cSKIP_FRICTION = 0.95f;
	private const float cMIN_SKIP_RATIO = 0.2f;
	private const float cPERFECT_POWER = 1.2f;
	private const float cHIT_SLOWDOWN = 0.5f;
	private const float cSTEER_PER_PIXEL = 0.05f;
	private const float cSTEER_LIMIT = 19.0f;		// The outer obstacle lane and half an obstacle

	// Distance score of one unit of z (the best-score marker divides by it)
	public readonly float cTRANSFORM_Z_SCORE_MULT = 1.0f;

	public static bool isFlying;

	public ePlayerState currentState;
	public int skipCounter;

	public Transform pStonePivot;

	private Vector3 pStartPosition;
	private float pVelocityZ;
	private float pVelocityY;
	private float pLaunchVelocityY;
	private float pBounce;
	private float pGravity;
	private int pHitCount;
	private int pStoneIndex = -1;
	private bool pSteerTouch;
	private float pSteerTouchX;

	public void Init()
	{
		pStartPosition = transform.position;
		currentState = ePlayerState.IDLE;
		isFlying = false;
		skipCounter = 0;
		pHitCount = 0;

		UpdateCharacter(false);
		clGameRefs.pEngine.pScript.UpdateBestScoreLocatorPosition();
	}

	public void Finish()
	{
		isFlying = false;
		currentState = ePlayerState.STOPPED;
	}

	// Shows the stone selected in the shop
	public void UpdateCharacter(bool aForce)
	{
		int lIndex = clGameRefs.pProfileManager.mGetShopIndex();
		if (lIndex == pStoneIndex && !aForce)
		{
			return;
		}

		foreach (Transform lChild in pStonePivot)
		{
			Destroy(lChild.gameObject);
		}

		GameObject lStone = Instantiate(Resources.Load("StonesExport/" + clShopAssets.instance.gameStones[lIndex])) as GameObject;
		lStone.transform.parent = pStonePivot;
		lStone.transform.localPosition = Vector3.zero;
		lStone.transform.localRotation = Quaternion.identity;
		pStoneIndex = lIndex;
	}

	public void Fly()
	{
		clIdleManager lIdle = clIdleManager.GetInstance();
		clPrecision lPrecision = clGameRefs.pEngine.pScript.precision;

		float lPower = lPrecision.pPerfectThrow ? cPERFECT_POWER : 0.8f + 0.2f * lPrecision.pThrowPrecision;

		pVelocityZ = lIdle.GetSpeedForCurrentLevel() * cSPEED_TO_VELOCITY * lPower;
		pVelocityY = lIdle.GetStrengthForCurrentLevel() * cSTRENGTH_TO_VELOCITY * lPower;
		pLaunchVelocityY = pVelocityY;

		// A harder throw flies higher and longer, a skilled one skips more: both grow slower than the
		// upgrades, so that a run stays short
		pGravity = cGRAVITY * Mathf.Sqrt(pVelocityY / (10.0f * cSTRENGTH_TO_VELOCITY));
		pBounce = 1.0f - cBOUNCE_LOSS / Mathf.Sqrt(lIdle.GetSkippingForCurrentLevel());

		currentState = ePlayerState.FLYING;
		isFlying = true;
		skipCounter = 0;
		pHitCount = 0;

		clGameRefs.pEngine.pScript.enemyDispenser.StartHeuristicMode();
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_THROW_1);
		clTutorial.ActivateSteerTutorial();

		if (lPrecision.pPerfectThrow)
		{
			mFireParticle(clGameDefs.cPARTICLE_PERFECT_SPEED_BURST);
		}
	}

	public void Process()
	{
		if (currentState != ePlayerState.FLYING)
		{
			return;
		}

		float lDelta = Time.deltaTime * clEngine.scrollFactor;
		Vector3 lFrom = transform.position;

		pVelocityY -= pGravity * lDelta;
		Vector3 lTo = new Vector3(lFrom.x, lFrom.y + pVelocityY * lDelta, lFrom.z + pVelocityZ * lDelta);

		mSteer(ref lTo);
		if (lTo.y <= 0.0f && pVelocityY < 0.0f)
		{
			lTo.y = 0.0f;
			mTouchWater();
		}

		transform.position = lTo;
		mMeetEnemies(lFrom.z, lTo);

		int lScore = mGetScore();
		clGameData.pProperties.pPoints = lScore;
		clGameRefs.pGameManager.mEventPlayerPoints();
		clGameRefs.pEngine.pScript.theInterface.UpdateProgress(lScore);

		if (currentState != ePlayerState.FLYING)
		{
			mEndRun();
		}
	}

	// A touch that moves sideways moves the stone with it; the first move ends the steer hint
	private void mSteer(ref Vector3 aTo)
	{
		if (Input.touchCount == 0)
		{
			pSteerTouch = false;
			return;
		}

		float lTouchX = Input.GetTouch(0).position.x;
		if (pSteerTouch && lTouchX != pSteerTouchX)
		{
			aTo.x = Mathf.Clamp(aTo.x + (lTouchX - pSteerTouchX) * cSTEER_PER_PIXEL, -cSTEER_LIMIT, cSTEER_LIMIT);
			if (clGameRefs.pProfileManager.mGetTutorialSteer())
			{
				clTutorial.HideSteerTutorial();
				clGameRefs.pProfileManager.mSetSteerTutorial(false);
				clGameRefs.pProfileManager.mSaveData();
			}
		}

		pSteerTouch = true;
		pSteerTouchX = lTouchX;
	}

	private int mGetScore()
	{
		return (int)((transform.position.z - pStartPosition.z) * cTRANSFORM_Z_SCORE_MULT);
	}

	// The stone skips while it comes down fast enough, else it sinks
	private void mTouchWater()
	{
		pVelocityY = -pVelocityY * pBounce;

		if (pVelocityY < cMIN_SKIP_RATIO * pLaunchVelocityY)
		{
			currentState = ePlayerState.STOPPED;
			clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_SINK);
			mFireParticle(clGameDefs.cPARTICLE_SPLASH_FINAL);
			return;
		}

		pVelocityZ *= cSKIP_FRICTION;
		skipCounter++;
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_SKIP);
		mFireParticle(clGameDefs.cPARTICLE_SPLASH);
		clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_STONE_SKIP, 1, null);
	}

	// Meets every live enemy whose box the stone went through at this step
	private void mMeetEnemies(float aFromZ, Vector3 aTo)
	{
		clEnemyBase[] lEnemies = clGameRefs.pEngine.pScript.enemyFactory.enemyArray;

		for (int i = 0; i < lEnemies.Length && currentState == ePlayerState.FLYING; i++)
		{
			clEnemyBase lEnemy = lEnemies[i];
			if (lEnemy.IsAvailable() || lEnemy.IsDoneWithThePlayer())
			{
				continue;
			}

			BoxCollider lBox = mGetContactBox(lEnemy);
			if (lBox == null)
			{
				continue;
			}

			Vector3 lCentre = lBox.transform.position;
			Vector3 lHalf = lBox.size * 0.5f;
			if (aTo.z < lCentre.z - lHalf.z || aFromZ > lCentre.z + lHalf.z || Mathf.Abs(aTo.x - lCentre.x) > lHalf.x || aTo.y > lCentre.y + lHalf.y)
			{
				continue;
			}

			mMeetEnemy(lEnemy);
		}
	}

	// The box of the enemy, or of its active mesh
	private BoxCollider mGetContactBox(clEnemyBase aEnemy)
	{
		BoxCollider lBox = aEnemy.GetComponent<BoxCollider>();

		foreach (Transform lChild in aEnemy.transform)
		{
			if (lChild.gameObject.activeSelf && lChild.GetComponent<BoxCollider>() != null)
			{
				lBox = lChild.GetComponent<BoxCollider>();
			}
		}

		return lBox;
	}

	private void mMeetEnemy(clEnemyBase aEnemy)
	{
		switch (aEnemy.factoryType)
		{
			case clEnemyFactory.cENEMY_COIN:
				aEnemy.NotifyPlayerContact();
				aEnemy.NotifyTakeDamage(1.0f);
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_COLLECT);
				clGameRefs.pGameManager.mEventPlayerPoints();
				break;

			case clEnemyFactory.cENEMY_OBSTACLE:
			case clEnemyFactory.cENEMY_BIG_OBSTACLE:
				int lSubtype = (aEnemy is clEnemy_B) ? ((clEnemy_B)aEnemy).activeMeshIndex : ((aEnemy is clEnemy_D) ? ((clEnemy_D)aEnemy).activeMeshIndex : 0);
				aEnemy.NotifyPlayerContact();
				aEnemy.NotifyTakeDamage(1.0f);
				pHitCount++;
				pVelocityZ *= cHIT_SLOWDOWN;
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_HIT);
				clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_HIT_OBSTACLE, lSubtype, null);
				break;

			case clEnemyFactory.cENEMY_LAND_PATCH:
				aEnemy.NotifyPlayerContact();
				currentState = ePlayerState.STOPPED;
				clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_MUD);
				mFireParticle(clGameDefs.cPARTICLE_HIT_MUD);
				clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_END_MUD, 1, null);
				break;

			case clEnemyFactory.cENEMY_JUMP_BOOST:
				aEnemy.NotifyPlayerContact();
				pVelocityY = pLaunchVelocityY;
				mFireParticle(clGameDefs.cPARTICLE_JUMP_BOOST_ACTIVATE);
				break;

			default:
				aEnemy.NotifyPlayerContact();
				break;
		}
	}

	private void mEndRun()
	{
		isFlying = false;
		int lScore = mGetScore();

		clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_PLAY_GAME, 1, null);
		clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_SCORE, lScore, null);
		if (pHitCount == 0)
		{
			clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_END_NO_HIT, 1, null);
		}

		clGameRefs.pEngine.pScript.theInterface.EventEndRun(lScore);
		clIdleManager.GetInstance().EventEndRun(lScore);
	}

	private void mFireParticle(string aParticle)
	{
		GameObject lParticle = Instantiate(Resources.Load(clGameDefs.cPREFAB_PARTICLE_PATH + aParticle)) as GameObject;
		lParticle.name = aParticle;
		lParticle.transform.parent = clGameRefs.pEngine.pTransform;
		lParticle.transform.position = transform.position;
	}
}
