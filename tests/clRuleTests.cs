using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// The game's rules that play rests on, related cases grouped.
public class clRuleTests
{
	private static string mNewFolder()
	{
		string lFolder = clGameHost.cDATA;
		Directory.CreateDirectory(lFolder);
		StandIn.DataPath = lFolder;
		return lFolder;
	}

	[Fact]
	public void Notifications_ReachEachObserverByName()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clObserver lFirst = new GameObject("First").AddComponent<clObserver>();
		clObserver lSecond = new GameObject("Second").AddComponent<clObserver>();
		clObserver lSilent = new GameObject("Silent").AddComponent<clObserver>();
		clNotificationCenter.AddObserver(lFirst, "NTF_WITH");
		clNotificationCenter.AddObserver(lFirst, "NTF_WITH");
		clNotificationCenter.AddObserver(lSecond, "NTF_WITH");
		clNotificationCenter.AddObserver(lFirst, "NTF_WITHOUT");
		clNotificationCenter.AddObserver(lSilent, "NTF_NOBODY_ANSWERS");

		// With the data, once per observer even when added twice
		Hashtable lData = new Hashtable();
		lData.Add("result", 2);
		clNotificationCenter.PostNotification(lFirst, "NTF_WITH", lData);
		Assert.Equal(1, lFirst.pCalls);
		Assert.Same(lData, lFirst.pData);
		Assert.Equal(1, lSecond.pCalls);

		// Without an argument; and no method of that name is silent
		clNotificationCenter.PostNotification(lFirst, "NTF_WITHOUT");
		Assert.Equal(2, lFirst.pCalls);
		clNotificationCenter.PostNotification(lFirst, "NTF_NOBODY_ANSWERS");

		// A handler that removes an observer: this post still reaches it, the next does not
		lFirst.pRemoveOnCall = lSecond;
		clNotificationCenter.PostNotification(lFirst, "NTF_WITH");
		Assert.Equal(2, lSecond.pCalls);
		clNotificationCenter.PostNotification(lFirst, "NTF_WITH");
		Assert.Equal(2, lSecond.pCalls);

		// A destroyed observer is skipped
		clNotificationCenter.AddObserver(lSecond, "NTF_WITH");
		UnityEngine.Object.Destroy(lSecond.gameObject);
		StandIn.RunFrame();
		lFirst.pRemoveOnCall = null;
		clNotificationCenter.PostNotification(lFirst, "NTF_WITH");
		Assert.Equal(2, lSecond.pCalls);
		Assert.Equal(5, lFirst.pCalls);
	}

	[Fact]
	public void Profile_OlderVersionsLoadAndAreSavedAsTheCurrentOne()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		string lFolder = mNewFolder();
		string lPath = Path.Combine(lFolder, clProfileManagerDefs.cDATA_FILENAME);

		// Version 1: 38 products, no jump points, no vibration, skip-tap or steer flags
		clTestFiles.mWriteProfile(lPath, 1, 500, 321, 5, 38, 3);
		clProfileManager lProfile = new GameObject("Profile1").AddComponent<clProfileManager>();
		Assert.Equal(500, lProfile.mGetShopTokens());
		Assert.Equal(321, lProfile.mGetScoreBest());
		Assert.Equal(5, lProfile.mGetShopIndex());
		Assert.True(lProfile.mGetShopPurchaseState(37));
		Assert.False(lProfile.mGetShopPurchaseState(38));
		Assert.Equal(0, lProfile.mGetShopJumpPoints());
		Assert.True(lProfile.mGetSkipTapTutorial());
		Assert.True(lProfile.mGetTutorialSteer());
		Assert.Equal(3, lProfile.mGetIdleData().strengthLevel);
		Assert.Equal(0, lProfile.mGetGamesPlayed());

		lProfile.mSaveData();
		byte[] lSaved = File.ReadAllBytes(lPath);
		Assert.Equal(clProfileManagerDefs.cDATA_VERSION, BitConverter.ToInt32(lSaved, 0));
		Assert.Equal(135, lSaved.Length);

		// Version 3: 42 products and jump points
		clTestFiles.mWriteProfile(lPath, 3, 10, 20, 41, 42, 0);
		lProfile = new GameObject("Profile3").AddComponent<clProfileManager>();
		Assert.True(lProfile.mGetShopPurchaseState(41));
		Assert.False(lProfile.mGetShopPurchaseState(42));
		Assert.Equal(7, lProfile.mGetShopJumpPoints());
		Assert.Equal(41, lProfile.mGetShopIndex());

		// A new player owns the first stone only
		File.Delete(lPath);
		lProfile = new GameObject("ProfileNew").AddComponent<clProfileManager>();
		Assert.True(lProfile.mGetShopPurchaseState(0));
		Assert.False(lProfile.mGetShopPurchaseState(1));
		Assert.True(File.Exists(lPath));
	}

	[Fact]
	public void Upgrades_CostGrowsByPowerThenByTheLinearTable()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clIdleManager lIdle = new GameObject("Idle").AddComponent<clIdleManager>();

		int[] lLevels = { 0, 1, 18, 19, 80, 199 };
		long[] lCosts = { 200, 232, (long)(200 * Mathf.Pow(1.16f, 18)), (long)(200 * 19 * 1.03f) - 1000, (long)(200 * 80 * 1.1f), 200 * 199 * 3 };
		for (int i = 0; i < lLevels.Length; i++)
		{
			lIdle.strengthLevel = lLevels[i];
			lIdle.speedLevel = lLevels[i];
			lIdle.skippingLevel = lLevels[i];
			lIdle.offlineLevel = lLevels[i];
			Assert.Equal(lCosts[i], lIdle.GetStrengthUpgradeCost());
			Assert.Equal(lCosts[i], lIdle.GetSpeedUpgradeCost());
			Assert.Equal(lCosts[i], lIdle.GetSkippingUpgradeCost());
			Assert.Equal(lCosts[i], lIdle.GetOfflineUpgradeCost());
		}

		// The targets step by 500 past the best distance
		lIdle.targetLevel = 0;
		Assert.Equal(500, lIdle.GetCurrentTarget());
		Assert.Equal(1500, lIdle.GetNewTarget(1000));
		Assert.Equal(2, lIdle.targetLevel);
	}

	[Fact]
	public void Upgrades_WithoutMoneyOrAtTheMaximum_DoNothing()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();
		Assert.Contains("UpgradeButton sprite=button\n", lGame.mScreen());
		lGame.mRun("tap UpgradeButton");
		Assert.Equal(0, clIdleManager.GetInstance().strengthLevel);

		lGame.mDebug("MONEY10K");
		clIdleManager.GetInstance().strengthLevel = clIdleManager.cMAX_LEVEL;
		clGameRefs.pEngine.pScript.theInterface.ActivateTab(clInterface.cTAB_STRENGTH);
		Assert.Equal("满级", lGame.mText("TabLevel"));
		lGame.mRun("tap UpgradeButton");
		Assert.Equal(clIdleManager.cMAX_LEVEL, clIdleManager.GetInstance().strengthLevel);
		Assert.Equal(10000, clGameRefs.pProfileManager.mGetShopTokens());
	}

	[Fact]
	public void OfflineEarnings_StartAtTwoMinutesAndStopAtADay()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clIdleManager lIdle = new GameObject("Idle").AddComponent<clIdleManager>();

		Assert.Equal(0, lIdle.GetOfflineEarningsForMinutes(1));
		Assert.Equal(6, lIdle.GetOfflineEarningsForMinutes(2));
		Assert.Equal(3 * 1440, lIdle.GetOfflineEarningsForMinutes(5000));

		lIdle.offlineLevel = 5;
		Assert.Equal(7 * 60, lIdle.GetOfflineEarningsForMinutes(60));
	}

	// A mission system over the profile of a player who owns a challenge stone
	private static clMissionSystem mMissions(int aMission, bool aLocked, DateTime aUnlockTime)
	{
		string lFolder = mNewFolder();
		new GameObject("Profile").AddComponent<clProfileManager>().mSetShopPurchaseState(42, true);
		clTestFiles.mWriteMissions(Path.Combine(lFolder, "ms.dat"), aMission, 0, false, aLocked, aUnlockTime);
		clMissionSystem lMissions = new GameObject("Missions").AddComponent<clMissionSystem>();
		StandIn.RunFrame();
		return lMissions;
	}

	[Fact]
	public void Missions_CountTheirOwnEventsAndComplete()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		// Day 8: hit a fridge (obstacle 5)
		clMissionSystem lMissions = mMissions(7, false, DateTime.Now);
		Assert.Equal(-1, clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_HIT_OBSTACLE, clEnemy_B.cOBSTACLE_FLAMINGO, null));
		Assert.Equal(-1, clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_STONE_SKIP, 1, null));
		Assert.Equal(1, clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_HIT_OBSTACLE, clEnemy_B.cOBSTACLE_FRIDGE, null));
		Assert.Equal(-1, clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_HIT_OBSTACLE, clEnemy_B.cOBSTACLE_FRIDGE, null));
		Assert.False(clMissionSystem.IsCurrentMissionReadyToCollect());
		clMissionSystem.EvaluateMissionSlotsCompletion();
		Assert.True(clMissionSystem.IsCurrentMissionReadyToCollect());
		Assert.Equal(2, lMissions.GetMissionSystemSlotState());

		// Collected: the next day waits 16 hours, locked
		lMissions.MoveToNextMission(true);
		clMissionSystem.ReloadMissionSlot();
		Assert.Equal(1, lMissions.GetMissionSystemSlotState());
		Assert.Equal(-1, clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_END_MUD, 1, null));
		Assert.InRange((clMissionSystem.GetCurrentMissionUnlockTime() - DateTime.Now).TotalHours, 15.9, 16.0);
	}

	[Fact]
	public void Missions_WithinOneGameStartAgainEachRun()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		// Day 5: skip 6 times in 1 game
		mMissions(4, false, DateTime.Now);
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(0, clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_STONE_SKIP, 1, null));
		}
		clMissionSystem.ResetMissionSlotsForNewRun();
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(0, clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_STONE_SKIP, 1, null));
		}
		Assert.Equal(1, clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_STONE_SKIP, 1, null));
	}

	[Fact]
	public void Missions_LockedUntilTheirTime()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clMissionSystem lMissions = mMissions(0, true, DateTime.Now.AddMinutes(5));
		Assert.Equal(-1, clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_PLAY_GAME, 1, null));
		Assert.False(clMissionSystem.IsCurrentMissionReadyToUnlock());

		lMissions = mMissions(0, true, DateTime.Now.AddMinutes(-5));
		Assert.Equal(0, lMissions.GetMissionSystemSlotState());
		Assert.True(clInterface.requestDailyRewardPopup);
		Assert.Equal(0, clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_PLAY_GAME, 1, null));
	}

	[Fact]
	public void EndOfRun_ReachingTheTargetUnlocksTheNextStone()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();
		lGame.mDebug("LVL_UP5", "LVL_UP5");
		lGame.mRun("drag 0.5 0.6 0.5 0.45 0.3", "wait 40");

		Assert.True(clGameRefs.pProfileManager.mGetScoreBest() >= 500);
		Assert.Contains("PopupUnlockChar(Clone)", lGame.mScreen());
		Assert.True(clGameRefs.pProfileManager.mGetShopPurchaseState(1));
		Assert.Equal(1, clGameRefs.pProfileManager.mGetShopIndex());

		lGame.mRun("tap OkButton", "wait 1");
		Assert.Contains("PopupEndRun(Clone)", lGame.mScreen());
		lGame.mRun("tap CollectButton", "wait 4");
		int lTarget = clIdleManager.GetInstance().GetCurrentTarget();
		Assert.True(lTarget > clGameRefs.pProfileManager.mGetScoreBest());
		Assert.Equal(lTarget.ToString(), lGame.mText("ProgressTarget"));
		Assert.Contains("Stone_01_Model", lGame.mScreen());
	}

	// An enemy of that type straight ahead of the stone, at z
	private static clEnemyBase mPlaceAhead(int aType, float aZ)
	{
		clEngine lEngine = clGameRefs.pEngine.pScript;
		clEnemyBase lEnemy = lEngine.enemyFactory.enemyArray[lEngine.enemyDispenser.SpawnEnemy(aType)];
		lEnemy.StartEnemy((int)aZ, 0);
		lEnemy.transform.position = new Vector3(0.0f, 0.0f, aZ);
		return lEnemy;
	}

	[Fact]
	public void EndOfRun_AnObstacleIsHit_AndMudEndsTheRun()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mRun("wait 9");
		lGame.mSetDay(9, false, DateTime.Now);
		lGame.mRestart("mObstacleAndMud");
	}

	private static void mObstacleAndMud(string aData)
	{
		// Day 10: hit a pink flamingo 2 times
		clGameHost lGame = new clGameHost(aData);
		lGame.mStartRun();
		clEnemy_B lObstacle = (clEnemy_B)mPlaceAhead(clEnemyFactory.cENEMY_OBSTACLE, 60.0f);
		for (int i = 0; i < lObstacle.objectsToActivate.Length; i++)
		{
			lObstacle.objectsToActivate[i].SetActive(i == clEnemy_B.cOBSTACLE_FLAMINGO);
			lObstacle.objectsToActivate[i].GetComponent<BoxCollider>().size = new Vector3(6.0f, 100.0f, 60.0f);
		}
		lObstacle.activeMeshIndex = clEnemy_B.cOBSTACLE_FLAMINGO;
		lGame.mThrow();
		Assert.Equal(1, clMissionSystem.missionSlot.executedAmount);
		lGame.mRun("tap CollectButton", "wait 4");

		// A land patch in the way: the stone stops in it
		clEnemy_C lLand = (clEnemy_C)mPlaceAhead(clEnemyFactory.cENEMY_LAND_PATCH, 60.0f);
		lLand.objectsToActivate[lLand.activeMeshIndex].GetComponent<BoxCollider>().size = new Vector3(40.0f, 100.0f, 60.0f);
		lGame.mThrow();
		Assert.InRange(clGameRefs.pProfileManager.mGetScoreCurrent(), 29, 35);
		Assert.Contains("PopupEndRun(Clone)", lGame.mScreen());
	}

	[Fact]
	public void Precision_TheNeedleInTheMiddleMakesAPerfectThrow()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mRun("wait 9");
		lGame.mSetDay(2, false, DateTime.Now);
		lGame.mRestart("mPerfectThrow");
	}

	// The slingshot's release judges the needle where it stands
	private static void mReleaseWhen(clGameHost aGame, Func<float, bool> aNeedle)
	{
		clPrecision lPrecision = clGameRefs.pEngine.pScript.precision;
		for (int i = 0; i < 300 && !aNeedle(lPrecision.pNeedle.localPosition.x); i++)
		{
			aGame.pPlayer.mRunFrames(1);
		}
		lPrecision.ExternalTouchDown();
	}

	private static void mPerfectThrow(string aData)
	{
		// Day 3: a perfect throw
		clGameHost lGame = new clGameHost(aData);
		lGame.mStartRun();
		clPrecision lPrecision = clGameRefs.pEngine.pScript.precision;
		mReleaseWhen(lGame, x => Mathf.Abs(x) > 0.5f);
		Assert.False(lPrecision.pPerfectThrow);
		Assert.Equal(0, lPrecision.perfectCounter);
		Assert.False(lPrecision.IsIdle());
		Assert.Equal(0, clMissionSystem.missionSlot.missionDone);

		lGame.mRun("drag 0.5 0.6 0.5 0.45 0.3", "wait 14", "tap CollectButton", "wait 4");
		mReleaseWhen(lGame, x => Mathf.Abs(x) < 0.05f);
		lPrecision = clGameRefs.pEngine.pScript.precision;
		Assert.True(lPrecision.pPerfectThrow);
		Assert.Equal(1, lPrecision.perfectCounter);
		Assert.Equal(1, clMissionSystem.missionSlot.missionDone);
	}

	[Fact]
	public void Shop_AStoneForMoneyIsBoughtOnlyWithEnoughMoney()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		// The shipped shop sells no stone for money: stone 5 gets a price of 300
		clSubShop.cProductMetaData[5] = new clSubShop.stProductMetaData(5, clSubShop.META_PRODUCT_CAT_REGULAR, 300, 0, 0, string.Empty);
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();

		lGame.mRun("tap ShopButton", "wait 2", "tap MarkerRegular", "wait 3");
		Assert.Equal("300", lGame.mText("CostRegular"));
		lGame.mRun("tap BuyButton", "wait 1");
		Assert.False(clGameRefs.pProfileManager.mGetShopPurchaseState(5));
		Assert.DoesNotContain("PopupUnlockChar", lGame.mScreen());
		lGame.mRun("tap BackButton", "wait 2");

		lGame.mDebug("MONEY1000");
		lGame.mRun("tap ShopButton", "wait 2", "tap MarkerRegular", "wait 3", "tap BuyButton", "wait 1");
		Assert.Contains("PopupUnlockChar(Clone)", lGame.mScreen());
		Assert.True(clGameRefs.pProfileManager.mGetShopPurchaseState(5));
		Assert.Equal(5, clGameRefs.pProfileManager.mGetShopIndex());
		Assert.Equal(700, clGameRefs.pProfileManager.mGetShopTokens());
	}

	[Fact]
	public void Store_APaidAnswerIsApplied()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();
		VoodooSauce.AnswerPaidForTest(clIAPManager.cPRODUCT_NOADS);
		Assert.Contains("VoodooSauce.EnablePremium", lGame.mRun("tap NoAdsButton", "wait 1"));
		Assert.True(clGameRefs.pProfileManager.mGetNoAds());
		Assert.DoesNotContain("PopupSpinner", lGame.mScreen());

		VoodooSauce.AnswerPaidForTest(clIAPManager.cPRODUCT_CHAR_01);
		lGame.mRun("tap ShopButton", "wait 2", "tap MarkerUltimate", "wait 3", "tap BuyButton", "wait 1");
		Assert.True(clGameRefs.pProfileManager.mGetShopPurchaseState(clSubShop.GetProductIDFromSKU(clIAPManager.cPRODUCT_CHAR_01)));
	}
}

public class clObserver : MonoBehaviour
{
	public int pCalls;
	public Hashtable pData;
	public clObserver pRemoveOnCall;

	public void NTF_WITH(clNotification aNotification)
	{
		pCalls++;
		pData = aNotification.pData;
		if (pRemoveOnCall != null)
		{
			clNotificationCenter.RemoveObserver(pRemoveOnCall, "NTF_WITH");
		}
	}

	public void NTF_WITHOUT()
	{
		pCalls++;
	}
}
