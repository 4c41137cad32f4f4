using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// What a player does, one short test each, through the player's scene, frames and commands.
public class clPlayTests
{
	[Fact]
	public void Start_ShowsTheSplashAndPercentage_ThenTheMainMenu()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();

		lGame.mRun("wait 1");
		Assert.Contains("SplashTitle texture=Splash_iPhone6", lGame.mScreen());

		lGame.mRun("wait 4.2");
		Assert.Matches("^[0-9]+$", lGame.mText("LoadingText"));

		Assert.DoesNotContain("Exception", lGame.mRun("wait 3"));
		string lScreen = lGame.mScreen();
		Assert.Contains("PlayButton sprite=button [tap]", lScreen);
		Assert.DoesNotContain("Loader", lScreen);
		Assert.True(File.Exists(lGame.mFile("profiles.dat")));
		Assert.True(File.Exists(lGame.mFile("sound.dat")));
	}

	[Fact]
	public void MainMenu_SoundRateLikeAndSettings()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mRun("wait 9");

		lGame.mRun("tap SoundButton");
		Assert.Contains("SoundButton sprite=sound_off", lGame.mScreen());
		Assert.Equal(new byte[] { 0, 0 }, File.ReadAllBytes(lGame.mFile("sound.dat")));

		Assert.Contains("OpenURL: market://details?id=com.calvora.generic", lGame.mRun("tap RateButton"));
		Assert.False(clGameRefs.pProfileManager.mGetRateEnabled());

		Assert.Contains("OpenURL: https://www.facebook.com/calvora", lGame.mRun("tap LikeButton"));
		string lOffline = lGame.mRun("offline", "tap LikeButton", "wait 1", "screen");
		Assert.DoesNotContain("OpenURL", lOffline);
		Assert.Contains("Message text=\"无网络连接\"", lOffline);
		lGame.mRun("tap OkButton", "wait 1");
		Assert.DoesNotContain("PopupOk", lGame.mScreen());

		// Options from the main menu go back to it, and Play still starts a run
		lGame.mRun("tap SettingsButton", "wait 2");
		Assert.Contains("SubOptions(Clone)", lGame.mScreen());
		Assert.DoesNotContain("Exception", lGame.mRun("tap BackButton", "wait 2"));
		Assert.Contains("SubMain(Clone)", lGame.mScreen());
		lGame.mRun("tap PlayButton", "wait 3");
		Assert.Contains("Hand sprite=hand", lGame.mScreen());
	}

	[Fact]
	public void Run_TheStoneSkipsAndSteers_TheCameraProgressAndDispenserFollow()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();
		Assert.Equal("0m", lGame.mText("ProgressCurrent"));

		lGame.mRun("drag 0.5 0.6 0.5 0.45 0.3", "wait 2");
		clEngine lEngine = clGameRefs.pEngine.pScript;
		Assert.Contains("TutorialSteer sprite=tutorialsteer", lGame.mScreen());
		Assert.Equal(0.0f, lEngine.jumper.transform.position.x);

		// A sideways swipe steers the stone, ends the hint, and goes no farther than the outer lane
		lGame.mRun("drag 0.5 0.5 0.8 0.5 0.3", "wait 0.2");
		Assert.True(lEngine.jumper.transform.position.x > 0.0f);
		Assert.DoesNotContain("TutorialSteer", lGame.mScreen());
		Assert.False(clGameRefs.pProfileManager.mGetTutorialSteer());
		lGame.mRun("drag 0.0 0.5 1.0 0.5 0.3", "wait 1.2");
		Assert.Equal(19.0f, lEngine.jumper.transform.position.x);

		Assert.True(clJumper.isFlying);
		Assert.True(lEngine.jumper.skipCounter > 0);
		int lMetres = int.Parse(lGame.mText("ProgressCurrent").TrimEnd('m'));
		Assert.True(lMetres > 50);
		Assert.True(clGameRefs.pMainCamera.pTransform.position.z > lMetres - 20);
		Assert.True(lEngine.theInterface.gaugeProgress.value > 0.1f);
		Assert.Contains(lEngine.enemyFactory.enemyArray, e => !e.IsAvailable() && e.transform.position.z > lMetres);

		lGame.mRun("wait 10");
		Assert.False(clJumper.isFlying);
		Assert.Contains("PopupEndRun(Clone)", lGame.mScreen());
		lGame.mRestart(nameof(mRunAfterTheSteerHint));
	}

	// The hint is not shown again, and a run with no swipe stays in the middle
	private static void mRunAfterTheSteerHint(string aData)
	{
		clGameHost lAgain = new clGameHost(aData);
		lAgain.mStartRun();
		lAgain.mRun("drag 0.5 0.6 0.5 0.45 0.3", "wait 2");
		Assert.True(clJumper.isFlying);
		Assert.DoesNotContain("TutorialSteer", lAgain.mScreen());
		Assert.Equal(0.0f, clGameRefs.pEngine.pScript.jumper.transform.position.x);
	}

	[Fact]
	public void EndOfRun_SavesScoreAndBest_CollectsTheMoney_ThenTheNextRunBegins()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();
		lGame.mThrow();

		string lScreen = lGame.mScreen();
		Assert.DoesNotContain("CollectDoubleButton", lScreen);
		int lScore = clGameRefs.pProfileManager.mGetScoreBest();
		Assert.True(lScore > 0);
		Assert.Equal("$" + lScore, lGame.mText("Amount"));
		Assert.Equal(0, clGameRefs.pProfileManager.mGetShopTokens());

		lGame.mRun("tap CollectButton", "wait 4");
		Assert.Equal(lScore, clGameRefs.pProfileManager.mGetShopTokens());
		Assert.Equal(lScore.ToString(), lGame.mText("Currency"));
		Assert.Equal(lScore.ToString(), lGame.mText("Best"));
		Assert.Equal("0m", lGame.mText("ProgressCurrent"));
		Assert.Equal(1, clGameRefs.pProfileManager.mGetGamesPlayed());
	}

	[Fact]
	public void Upgrades_SpendMoneyAndRaiseTheLevel()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();
		lGame.mDebug("MONEY1000");
		Assert.Equal("等级 1", lGame.mText("TabLevel"));

		lGame.mRun("tap UpgradeButton");
		Assert.Equal("等级 2", lGame.mText("TabLevel"));
		Assert.Equal("800", lGame.mText("Currency"));
		Assert.Equal(1, clGameRefs.pProfileManager.mGetIdleData().strengthLevel);

		lGame.mRun("tap TabSkipping", "tap UpgradeButton");
		Assert.Equal("打水漂", lGame.mText("TabTitle"));
		Assert.Equal("等级 2", lGame.mText("TabLevel"));
		Assert.Equal(1, clGameRefs.pProfileManager.mGetIdleData().skippingLevel);
		Assert.Equal(600, clGameRefs.pProfileManager.mGetShopTokens());
	}

	[Fact]
	public void OfflineEarnings_AfterAnHourAway_AreOfferedAndCollected()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mRun("wait 9");
		clTestFiles.mAgeProfile(lGame.mFile("profiles.dat"), TimeSpan.FromHours(1));
		lGame.mRestart("mOfflineEarningsAfterRestart");
	}

	private static void mOfflineEarningsAfterRestart(string aData)
	{
		clGameHost lAgain = new clGameHost(aData);
		lAgain.mRun("wait 9");
		Assert.Equal("$180", lAgain.mText("Amount"));
		Assert.Contains("CollectOfflineButton", lAgain.mScreen());

		lAgain.mRun("tap CollectOfflineButton", "wait 1");
		Assert.DoesNotContain("PopupOfflineEarnings", lAgain.mScreen());
		Assert.Equal(180, clGameRefs.pProfileManager.mGetShopTokens());
	}

	[Fact]
	public void Shop_StoreRefusesRealMoney_MarkersTravel_OwnedStonesAreSelected()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();
		lGame.mRun("tap ShopButton", "wait 2");
		clSwipeControl lSwipe = clSubShop.GetInstance().swipeControl;
		Assert.Equal(0, lSwipe.GetActiveIndex());

		lGame.mRun("tap MarkerUltimate", "wait 3");
		int lUltimate = lSwipe.GetActiveIndex();
		Assert.Equal(clSubShop.cProductMetaData[38].productID, ((clSWBStoreProduct)lSwipe.blocks[lUltimate]).productID);

		lGame.mRun("tap BuyButton", "wait 0.2");
		Assert.Equal("正在连接商店...", lGame.mText("Message"));
		lGame.mRun("wait 1");
		Assert.Equal("交易失败。\n请重试。", lGame.mText("Message").Replace("\\n", "\n"));
		Assert.False(clGameRefs.pProfileManager.mGetShopPurchaseState(38));
		lGame.mRun("tap OkButton", "wait 1", "tap BackButton", "wait 2");
		Assert.DoesNotContain("SubShop", lGame.mScreen());

		lGame.mDebug("CHAR_UNLOCK");
		lGame.mRun("tap ShopButton", "wait 2");
		lGame.mRun("drag 0.7 0.62 0.3 0.62 0.3", "wait 2");
		int lSelected = clGameRefs.pProfileManager.mGetShopIndex();
		Assert.NotEqual(0, lSelected);

		lGame.mRun("tap BackButton", "wait 2");
		Assert.Contains("Stone_" + lSelected.ToString("00") + "_Model", lGame.mScreen());
	}

	[Fact]
	public void NoAdsAndRestore_AreRefusedByTheStore()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();

		Assert.Contains("VoodooSauce.Purchase: noadsStoneSkimming", lGame.mRun("tap NoAdsButton", "wait 0.2"));
		Assert.Equal("请稍候", lGame.mText("Caption"));
		lGame.mRun("wait 1");
		Assert.Equal("错误", lGame.mText("Caption"));
		Assert.False(clGameRefs.pProfileManager.mGetNoAds());
		Assert.Contains("NoAdsButton", lGame.mRun("tap OkButton", "wait 1", "screen"));

		Assert.Contains("VoodooSauce.RestorePurchases", lGame.mRun("tap RestoreButton", "wait 0.2"));
		Assert.Equal("请稍候", lGame.mText("Caption"));
		lGame.mRun("wait 1");
		Assert.Equal("错误", lGame.mText("Caption"));
		Assert.DoesNotContain("PopupSpinner", lGame.mScreen());
	}

	[Fact]
	public void DailyChallenge_UnlocksCountsCompletesAndIsCollected()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		// A player past the tutorial who owns a challenge stone, with day 1 waiting to unlock
		clGameHost lGame = new clGameHost();
		lGame.mRun("wait 9");
		clProfileManagerDefs.stIdleData lIdle = clGameRefs.pProfileManager.mGetIdleData();
		lIdle.strengthLevel = 1;
		clGameRefs.pProfileManager.mSetIdleData(lIdle);
		lGame.mSetDay(0, true, DateTime.Now.AddMinutes(-1));
		lGame.mRestart("mDailyChallengeAfterRestart");
	}

	private static void mDailyChallengeAfterRestart(string aData)
	{
		clGameHost lAgain = new clGameHost(aData);
		lAgain.mStartRun();
		Assert.Equal("玩3次", lAgain.mText("Message"));
		lAgain.mRun("tap OkButton", "wait 1");

		string lScreens = string.Empty;
		for (int i = 0; i < 3; i++)
		{
			lAgain.mRun("drag 0.5 0.6 0.5 0.45 0.3");
			for (int t = 0; t < 28; t++)
			{
				lScreens += lAgain.mRun("wait 0.5", "screen");
			}
			lAgain.mRun("tap CollectButton", "wait 4");
		}
		Assert.Contains("FeedbackText text=\"挑战完成！\"", lScreens);

		lAgain.mRun("tap MissionsButton", "wait 2");
		Assert.Equal("第 1天", lAgain.mText("MissionTitle"));
		lAgain.mRun("tap CollectButton", "wait 1.5");
		Assert.Contains("PopupUnlockChar(Clone)", lAgain.mScreen());
		int lStone = clGameRefs.pProfileManager.mGetShopIndex();
		Assert.True(lStone > 42 && clGameRefs.pProfileManager.mGetShopPurchaseState(lStone));

		lAgain.mRun("tap OkButton", "wait 1");
		lAgain.mRun("drag 0.7 0.58 0.2 0.58 0.3", "wait 2");
		Assert.Equal("第 2天", lAgain.mText("MissionTitle"));
		Assert.StartsWith("解锁倒计时 15:5", lAgain.mText("MissionDesc"));
		Assert.Equal(1, clTestFiles.mReadMissionIndex(lAgain.mFile("ms.dat")));
	}

	[Fact]
	public void Options_SoundTutorialAndTheDebugFeatures()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();
		lGame.mOpenDebugFeatures();
		Assert.Equal("DEBUG", lGame.mText("Message"));
		Assert.Equal(new byte[] { 1, 1 }, File.ReadAllBytes(lGame.mFile("sound.dat")));

		lGame.mRun("tap DbgMONEY10K", "tap DbgLVL_UP5", "tap DbgLVL_DN", "tap DbgLANG", "tap DbgCHAR_UNLOCK", "tap DbgCOHORTS", "wait 6", "tap DbgNEXT_MISSION");
		Assert.Equal(10000, clGameRefs.pProfileManager.mGetShopTokens());
		Assert.Equal(4, clIdleManager.GetInstance().speedLevel);
		Assert.Equal(10, clGameRefs.pProfileManager.mGetPrefsLanguage());
		Assert.True(clGameRefs.pProfileManager.mGetShopPurchaseState(51));
		Assert.Equal("Cohorts\\nON", lGame.mText("CohortsValue"));
		Assert.Equal(0, clMissionSystem.GetInstance().GetMissionSystemSlotState());

		lGame.mRun("tap DbgNEXT_MISSION");
		Assert.Equal(1, clTestFiles.mReadMissionIndex(lGame.mFile("ms.dat")));

		lGame.mRun("tap CloseButton", "wait 1", "tap ResetTutorialButton", "wait 0.5");
		Assert.Equal("the tutorial will show\\nnext time you play", lGame.mText("Message"));
		Assert.True(clGameRefs.pProfileManager.mGetTutorial());

		lGame.mRun("tap OkButton", "wait 1", "tap BackButton", "wait 2");
		string lScreen = lGame.mScreen();
		Assert.DoesNotContain("SubOptions", lScreen);
		Assert.Contains("MissionsButton sprite=button [tap]", lScreen);
		Assert.Contains("Hand sprite=hand", lScreen);
	}

	[Fact]
	public void Tutorial_AfterTheFirstRun_AsksForAnUpgradeBeforeTheNextThrow()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();
		lGame.mDebug("MONEY1000");
		lGame.mThrow();
		lGame.mRun("tap CollectButton", "wait 4");

		Assert.Equal("升级你的石头", lGame.mText("TutorialUpgradeText"));
		Assert.Contains("SettingsButton sprite=button\n", lGame.mScreen());
		lGame.mThrow();
		Assert.DoesNotContain("PopupEndRun", lGame.mScreen());

		lGame.mRun("tap UpgradeButton", "wait 0.5");
		Assert.DoesNotContain("TutorialUpgradeText", lGame.mScreen());
		lGame.mThrow();
		Assert.Contains("PopupEndRun", lGame.mScreen());
	}

	[Fact]
	public void ScreensThatCallersOpen_WorkWhenAsked()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mStartRun();
		lGame.mThrow();
		lGame.mRun("tap CollectButton", "wait 4");
		int lBest = clGameRefs.pProfileManager.mGetScoreBest();

		clGameRefs.pMenuManager.RequestMenuIndex(clMenuManager.SUB_IDX_GAME_OVER);
		lGame.mRun("wait 2");
		Assert.Equal("最佳", lGame.mText("BestLabel"));
		Assert.Equal(lBest.ToString("N0"), lGame.mText("BestValue"));
		lGame.mRun("tap TryAgainButton", "wait 4");
		Assert.DoesNotContain("SubGameOver", lGame.mScreen());
		Assert.Equal("0m", lGame.mText("ProgressCurrent"));

		clGameRefs.pMenuManager.RequestMenuIndex(clMenuManager.SUB_IDX_PAUSE);
		lGame.mRun("wait 1");
		Assert.Contains("gui: Close on Command", lGame.mScreen());
		lGame.mRun("gui Close on Command", "wait 1");
		Assert.DoesNotContain("SubPause", lGame.mScreen());

		clResultObserver lObserver = new GameObject("Observer").AddComponent<clResultObserver>();
		clNotificationCenter.AddObserver(lObserver, "NTF_TEST_RESULT");
		clPopupManager lPopups = clGameRefs.pMenuManager.pPopupManager;

		lPopups.RequestPopupYesNo(clPopupManager.POPUP_ID_YES_NO_A, "Title", "Sure?", "Yes", "No", "NTF_TEST_RESULT");
		lGame.mRun("wait 0.5");
		Assert.Equal("Sure?", lGame.mText("Message"));
		lGame.mRun("tap NoButton", "wait 0.5");
		Assert.Equal(clPopupManager.RESULT_BTN_B, lObserver.pResult);

		lPopups.RequestPopupYesNoCancel(clPopupManager.POPUP_ID_YES_NO_CANCEL_A, "Title", "Really?", "Yes", "No", "Cancel", "NTF_TEST_RESULT");
		lGame.mRun("wait 0.5", "tap CancelButton", "wait 0.5");
		Assert.Equal(clPopupManager.RESULT_BTN_C, lObserver.pResult);
		Assert.Equal(0, lPopups.GetPopupCount());

		lPopups.RequestPopupYesNo(clPopupManager.POPUP_ID_NEWSFEED, string.Empty, string.Empty, string.Empty, string.Empty, "NTF_NEWSFEED_RESULT");
		Assert.Contains("OpenURL: " + clGameRefs.pNewsManager.pStoreURL, lGame.mRun("wait 0.5", "tap GetNowButton"));

		clEngine lEngine = clGameRefs.pEngine.pScript;
		clGameRefs.pMenuManager.RequestMenuIndex(clMenuManager.SUB_IDX_TUTORIAL);
		lGame.mRun("wait 1", "tap GoButton", "wait 4");
		Assert.NotSame(lEngine, clGameRefs.pEngine.pScript);
	}

	[Fact]
	public void SavedData_SurvivesARestart()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mRun("wait 9", "tap SoundButton", "tap PlayButton", "wait 3");
		lGame.mThrow();
		lGame.mRun("tap CollectButton", "wait 4");
		Assert.True(clGameRefs.pProfileManager.mGetShopTokens() > 0);
		File.WriteAllText(lGame.mFile("money.txt"), clGameRefs.pProfileManager.mGetShopTokens().ToString());
		lGame.mRestart("mSavedDataAfterRestart");
	}

	private static void mSavedDataAfterRestart(string aData)
	{
		string lMoney = File.ReadAllText(Path.Combine(aData, "money.txt"));
		clGameHost lAgain = new clGameHost(aData);
		lAgain.mRun("wait 9");
		Assert.Contains("SoundButton sprite=sound_off", lAgain.mScreen());
		lAgain.mRun("tap PlayButton", "wait 3");
		Assert.Equal(lMoney, lAgain.mText("Currency"));
		Assert.Equal(lMoney, lAgain.mText("Best"));
		Assert.True(File.Exists(lAgain.mFile("ms.dat")));
	}

	[Fact]
	public void StoreScreenshots_KeyASavesNumberedPngs()
	{
		if (clGameHost.mRunIsolated())
		{
			return;
		}
		clGameHost lGame = new clGameHost();
		lGame.mRun("wait 1", "key a", "key a");

		byte[] lPng = File.ReadAllBytes(lGame.mFile("screenshots/screen_02.png"));
		Assert.True(File.Exists(lGame.mFile("screenshots/screen_01.png")));
		Assert.Equal(0x89, lPng[0]);
		Assert.Equal(720 * 3, lPng[16] << 24 | lPng[17] << 16 | lPng[18] << 8 | lPng[19]);
	}
}

public class clResultObserver : MonoBehaviour
{
	public int pResult = -1;

	public void NTF_TEST_RESULT(clNotification aNotification)
	{
		pResult = (int)aNotification.pData[clPopupManager.HASH_RESULT];
	}
}
