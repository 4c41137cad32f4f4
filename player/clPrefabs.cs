/*
 * Builds game objects in code and hands each loadable one to StandIn.Register under a
 * Resources-style path. mBuildAll is the single entry point. It first fills the three static
 * prefab fields, then builds the managers, engine, sub menus, popups and loose assets in turn. The
 * field order matters because mManagers wires pMissionFeedbackPrefab into the mission system.
 * Every builder combines clBuild helpers (mObject, mSprite, mTmp, mText, mButton, mPivot, mFader)
 * into a hierarchy, adds the script component, and points the script's fields at the children it
 * just made. The name tables at the top match the keys used in the registrations below, so the two
 * change together.
 */
using TMPro;
using UnityEngine;
using VacuumShaders.CurvedWorld;

// The Resources prefabs the scripts load, and the prefabs their serialized fields hold: each is the
// plainest object the scripts' GetComponent calls and field reads need, with blank placeholders
// for the art and the values without which the scripts can't work.
public static class clPrefabs
{
	/// <summary>
	/// Each of the seven names matches, in the same order, a key registered under Menus/SubMenus/
	/// in mSubMenus. Adding a menu therefore means adding an entry here and a builder and
	/// registration there.
	/// </summary>
	public static readonly string[] cSUB_MENUS = { "SubMain", "SubOptions", "SubGameOver", "SubTutorial", "SubPause", "SubShop", "SubMissions" };

	/// <summary>
	/// The nineteen names match, in order, the registrations under Menus/Popups/ in mPopups.
	/// Several of them share one builder there, so an entry here is a key rather than a distinct
	/// layout.
	/// </summary>
	public static readonly string[] cPOPUPS =
	{
		"PopupOk", "PopupYesNo", "PopupYesNoCancel", "PopupNoButtons", "PopupOkPitch", "PopupSpinner", "PopupUnlockChar",
		"PopupEarnedStars", "PopupJustSpinner", "PopupSocialShare", "PopupNewsfeed", "PopupHint", "PopupMissionReward",
		"PopupStats", "PopupPushNotification", "PopupDebugFeatures", "PopupEndRun", "PopupOfflineEarnings", "PopupDailyChallengeUnlocked",
	};

	// In clGameDefs' cSOUND_ order
	public static readonly string[] cSOUNDS =
	{
		"00_ClickTap", "01_Collect", "02_NewHighscore", "03_Sink", "04_Skip", "05_UnlockChar", "06_TargetReached",
		"07_PerfectPrecision", "08_HyperThrow", "09_Throw1", "10_Throw2", "11_Throw3", "12_Upgrade", "13_Hit", "14_Mud",
		"15_WaterLoop", "16_WindLoop", "17_Fireworks", "18_MissionCompleted", "19_Buildup", "20_SnapEcho", "21_HapticL",
		"22_HapticM", "23_HapticH", "24_Aplause",
	};

	/// <summary>
	/// mAssets registers each name under clGameDefs.cPREFAB_PARTICLE_PATH plus the name, while the
	/// built object itself is named with a PAR_ prefix. The registration key and the object name
	/// therefore differ.
	/// </summary>
	public static readonly string[] cPARTICLES =
	{
		"Splash", "SplashFinal", "CollectMoney", "SkipTap", "SkipBurst", "PerfectSpeedBurst", "SplashMud", "TabFlash",
		"PerfectStage1", "JumpBoostActivate",
	};

	/// <summary>
	/// mShadow returns the clFadeShadow component rather than its GameObject, so this field holds
	/// the script.
	/// </summary>
	public static clFadeShadow pShadowPrefab;
	/// <summary>
	/// Must be set before mManagers runs, because the mission system's feedbackPrefab is copied
	/// from this field while the managers are built. Left null at that point, that field would stay
	/// null.
	/// </summary>
	public static GameObject pMissionFeedbackPrefab;
	public static GameObject pPositiveDeathPrefab;

	/// <summary>
	/// Fills the static fields and then registers everything. The order matters where a builder
	/// reads a field set earlier, as mManagers reads pMissionFeedbackPrefab. A second call builds a
	/// fresh set of objects and calls Register again with the same keys.
	/// </summary>
	public static void mBuildAll()
	{
		pShadowPrefab = mShadow();
		pMissionFeedbackPrefab = mMissionFeedback();
		pPositiveDeathPrefab = clBuild.mParticle("PositiveDeath");

		mManagers();
		mGame();
		mSubMenus();
		mPopups();
		mAssets();
	}

	// ---------------------------------------------------------------- managers

	static void mManagers()
	{
		// Eight AudioSources are attached first, so they are already on the object when
		// clSoundManager is added after them.
		GameObject lSound = clBuild.mObject("SoundManager", null);
		for (int i = 0; i < 8; i++)
		{
			lSound.AddComponent<AudioSource>();
		}
		lSound.AddComponent<clSoundManager>();
		StandIn.Register("Managers/SoundManager", lSound);

		GameObject lProfile = clBuild.mObject("ProfileManager", null);
		lProfile.AddComponent<clProfileManager>();
		StandIn.Register("Managers/ProfileManager", lProfile);

		GameObject lAds = clBuild.mObject("AdManager", null);
		lAds.AddComponent<clAdManager>();
		StandIn.Register("Managers/AdManager", lAds);

		GameObject lNews = clBuild.mObject("NewsManager", null);
		// pStoreURL is set straight on the component AddComponent returns, from
		// clGameDefs.cRATE_APP_URL_ADR.
		lNews.AddComponent<clNewsManager>().pStoreURL = clGameDefs.cRATE_APP_URL_ADR;
		StandIn.Register("Managers/NewsManager", lNews);

		// The idle manager and the mission system need the profile, which the loader creates first
		GameObject lGame = clBuild.mObject("GameManager", null);
		// All three scripts share one GameObject, registered as Managers/GameManager. The mission
		// system's feedbackPrefab is the mission feedback prefab that mBuildAll built before
		// calling mManagers.
		lGame.AddComponent<clGameManager>();
		lGame.AddComponent<clIdleManager>();
		lGame.AddComponent<clMissionSystem>().feedbackPrefab = pMissionFeedbackPrefab;
		StandIn.Register("Managers/GameManager", lGame);

		GameObject lPlayfield = clBuild.mObject("Playfield", null);
		lPlayfield.AddComponent<clPlayfield>();
		StandIn.Register("Playfield", lPlayfield);

		GameObject lHud = clBuild.mObject("HUD", null);
		// Both HUD entries are new clHUD.clEntry objects. Each entry's pTransform is the transform
		// of its own text rather than a separate child. Points sit at x -3 and tokens at x 3, both
		// at y 5.8.
		clHUD lHudScript = lHud.AddComponent<clHUD>();
		lHudScript.pPoints = new clHUD.clEntry();
		lHudScript.pPoints.pValue = clBuild.mText("HudPoints", lHud.transform, -3.0f, 5.8f);
		lHudScript.pPoints.pTransform = lHudScript.pPoints.pValue.transform;
		lHudScript.pTokens = new clHUD.clEntry();
		lHudScript.pTokens.pValue = clBuild.mText("HudTokens", lHud.transform, 3.0f, 5.8f);
		lHudScript.pTokens.pTransform = lHudScript.pTokens.pValue.transform;
		StandIn.Register("HUD", lHud);
	}

	static clFadeShadow mShadow()
	{
		// A half-transparent black sprite. Its fader runs between that same half alpha and fully
		// clear, with 0.25 as the fade argument.
		GameObject lShadow = clBuild.mObject("Shadow", null);
		SpriteRenderer lSprite = lShadow.AddComponent<SpriteRenderer>();
		lSprite.sprite = clBuild.mSpriteAsset("shadow");
		lSprite.color = new Color(0.0f, 0.0f, 0.0f, 0.5f);
		clMenuColorFader lFader = clBuild.mFader(lShadow, 0.25f);
		lFader.fadedInColor = new Color(0.0f, 0.0f, 0.0f, 0.5f);
		lFader.fadedOutColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		// Covers the screen: what lies behind it takes no taps
		lShadow.AddComponent<BoxCollider2D>().size = new Vector2(7.2f, 12.8f);
		// clFadeShadow is added last, so the renderer, the fader and the collider are already on
		// the object when it attaches.
		return lShadow.AddComponent<clFadeShadow>();
	}

	static GameObject mMissionFeedback()
	{
		// The root sits at y 2 and z -4. The banner and the text each get their own 0.3 fader, so
		// each can be faded on its own.
		GameObject lRoot = clBuild.mObject("MissionFeedback", null, 0.0f, 2.0f, -4.0f);
		clMissionFeedback lFeedback = lRoot.AddComponent<clMissionFeedback>();
		SpriteRenderer lBase = clBuild.mSprite("FeedbackBanner", lRoot.transform, 0.0f, 0.0f);
		lFeedback.baseFader = clBuild.mFader(lBase.gameObject, 0.3f);
		lFeedback.text = clBuild.mTmp("FeedbackText", lRoot.transform, 0.0f, 0.0f);
		lFeedback.textFader = clBuild.mFader(lFeedback.text.gameObject, 0.3f);
		return lRoot;
	}

	// ---------------------------------------------------------------- game

	static void mGame()
	{
		// Five prefabs go under Game/: two hand rigs, two precision gauges made by one builder
		// under different names, and the engine.
		StandIn.Register("Game/HandRootSlingshot", mHandSlingshot());
		StandIn.Register("Game/HandRootOriginal", mHandOriginal());
		StandIn.Register("Game/PrecisionOriginal", mPrecision("PrecisionOriginal"));
		StandIn.Register("Game/PrecisionRadial", mPrecision("PrecisionRadial"));
		StandIn.Register("Game/Engine", mEngine());
	}

	static GameObject mHandSlingshot()
	{
		GameObject lRoot = clBuild.mObject("HandRootSlingshot", null);
		clHandManagerSlingshot lHand = lRoot.AddComponent<clHandManagerSlingshot>();
		// The hand sprite at y -2.5 carries the sub Animator. The attach point sits 0.5 above it
		// at y -2, and a pull-helper sprite at y -1 is stored as helperRoot.
		lHand.subAnimator = clBuild.mSprite("Hand", lRoot.transform, 0.0f, -2.5f).gameObject.AddComponent<Animator>();
		lHand.jumperAttachPoint = clBuild.mObject("AttachPoint", lRoot.transform, 0.0f, -2.0f, 0.0f).transform;
		lHand.helperRoot = clBuild.mSprite("PullHelper", lRoot.transform, 0.0f, -1.0f).gameObject;
		return lRoot;
	}

	/// <summary>
	/// Same hand and attach point as the slingshot rig, but with an Animator on the root itself as
	/// rootAnimator and no pull helper.
	/// </summary>
	static GameObject mHandOriginal()
	{
		GameObject lRoot = clBuild.mObject("HandRootOriginal", null);
		clHandManagerOriginal lHand = lRoot.AddComponent<clHandManagerOriginal>();
		lHand.rootAnimator = lRoot.AddComponent<Animator>();
		lHand.subAnimator = clBuild.mSprite("Hand", lRoot.transform, 0.0f, -2.5f).gameObject.AddComponent<Animator>();
		lHand.jumperAttachPoint = clBuild.mObject("AttachPoint", lRoot.transform, 0.0f, -2.0f, 0.0f).transform;
		return lRoot;
	}

	/// <summary>
	/// The two precision prefabs differ only in root name. The needle is a child of the gauge
	/// sprite, so deactivating pVisuals hides the needle with it.
	/// </summary>
	static GameObject mPrecision(string aName)
	{
		GameObject lRoot = clBuild.mObject(aName, null, 0.0f, -1.5f, 0.0f);
		clPrecision lPrecision = lRoot.AddComponent<clPrecision>();
		lPrecision.pVisuals = clBuild.mSprite("PrecisionGauge", lRoot.transform, 0.0f, 0.0f).gameObject;
		lPrecision.pNeedle = clBuild.mSprite("PrecisionNeedle", lPrecision.pVisuals.transform, 0.0f, 0.0f).transform;
		return lRoot;
	}

	/// <summary>
	/// The factory must exist before mEnemies fills its arrays. The enemy prefabs themselves are
	/// built as separate roots with a null parent, not under the engine.
	/// </summary>
	static GameObject mEngine()
	{
		GameObject lRoot = clBuild.mObject("Engine", null);
		clEngine lEngine = lRoot.AddComponent<clEngine>();

		lEngine.enemyFactory = clBuild.mObject("EnemyFactory", lRoot.transform).AddComponent<clEnemyFactory>();
		mEnemies(lEngine.enemyFactory);
		lEngine.enemyDispenser = clBuild.mObject("EnemyDispenser", lRoot.transform).AddComponent<clEnemyDispenser>();

		// The jumper sits at y 1 under the engine, with an empty StonePivot child stored as its
		// pStonePivot.
		GameObject lJumper = clBuild.mObject("Jumper", lRoot.transform, 0.0f, 1.0f, 0.0f);
		lEngine.jumper = lJumper.AddComponent<clJumper>();
		lEngine.jumper.pStonePivot = clBuild.mObject("StonePivot", lJumper.transform).transform;

		lEngine.handAngleRootTransform = clBuild.mPivot("HandRoot", lRoot.transform, Vector3.zero, new Vector3(0.0f, -12.0f, 0.0f), false).transform;
		lEngine.bestScoreLocator = clBuild.mSprite("BestScoreMarker", lRoot.transform, 0.0f, 0.0f).transform;
		// mInterface builds the whole in-game interface, tutorial hints included, under the engine
		// root and stores it as theInterface.
		lEngine.theInterface = mInterface(lRoot.transform);
		return lRoot;
	}

	// The 31 enemy types: 0 coin, 1 to 26 patterns, 27 obstacle, 28 land patch, 29 big obstacle, 30 jump boost
	static void mEnemies(clEnemyFactory aFactory)
	{
		// Both arrays are sized 31, one slot per enemy type index. Every slot must be filled
		// before the loop at the end of this method, which reads each entry's transform.
		aFactory.enemyPrefabs = new clEnemyBase[31];
		aFactory.enemyTypeCacheCount = new int[31];

		// The coin keeps its SpriteRenderer in theSprite and gets a 2x2x2 box collider. Its cache
		// count is 4, against 2 for most types.
		GameObject lCoin = clBuild.mObject("Coin", null);
		clCoin lCoinScript = lCoin.AddComponent<clCoin>();
		lCoinScript.theSprite = lCoin.AddComponent<SpriteRenderer>();
		lCoin.AddComponent<BoxCollider>().size = new Vector3(2.0f, 2.0f, 2.0f);
		aFactory.enemyPrefabs[clEnemyFactory.cENEMY_COIN] = lCoinScript;
		aFactory.enemyTypeCacheCount[clEnemyFactory.cENEMY_COIN] = 4;

		// Every pattern index gets the same clEnemy_A script and a 4x1x4 collider. Only the object
		// name differs, formatted with two digits, so index 5 becomes Pattern_05.
		for (int i = clEnemyFactory.cENEMY_A; i <= clEnemyFactory.cENEMY_Z; i++)
		{
			GameObject lPattern = clBuild.mObject("Pattern_" + i.ToString("00"), null);
			aFactory.enemyPrefabs[i] = lPattern.AddComponent<clEnemy_A>();
			lPattern.AddComponent<BoxCollider>().size = new Vector3(4.0f, 1.0f, 4.0f);
			aFactory.enemyTypeCacheCount[i] = 2;
		}

		GameObject lObstacle = clBuild.mObject("Obstacle", null);
		clEnemy_B lObstacleScript = lObstacle.AddComponent<clEnemy_B>();
		// The obstacle holds 18 mesh children, ObstacleMesh_00 to ObstacleMesh_17, as
		// objectsToActivate, each with a 6x3x4 collider. Its cache count of 6 is the largest set
		// here.
		lObstacleScript.objectsToActivate = mMeshes(lObstacle.transform, "ObstacleMesh_", 18, new Vector3(6.0f, 3.0f, 4.0f));
		aFactory.enemyPrefabs[clEnemyFactory.cENEMY_OBSTACLE] = lObstacleScript;
		aFactory.enemyTypeCacheCount[clEnemyFactory.cENEMY_OBSTACLE] = 6;

		GameObject lLand = clBuild.mObject("LandPatch", null);
		clEnemy_C lLandScript = lLand.AddComponent<clEnemy_C>();
		// The land patch and the big obstacle follow the obstacle's shape with two meshes each,
		// sized 40x1x30 and 10x5x6.
		lLandScript.objectsToActivate = mMeshes(lLand.transform, "LandMesh_", 2, new Vector3(40.0f, 1.0f, 30.0f));
		aFactory.enemyPrefabs[clEnemyFactory.cENEMY_LAND_PATCH] = lLandScript;
		aFactory.enemyTypeCacheCount[clEnemyFactory.cENEMY_LAND_PATCH] = 2;

		GameObject lBig = clBuild.mObject("BigObstacle", null);
		clEnemy_D lBigScript = lBig.AddComponent<clEnemy_D>();
		lBigScript.objectsToActivate = mMeshes(lBig.transform, "BigObstacleMesh_", 2, new Vector3(10.0f, 5.0f, 6.0f));
		aFactory.enemyPrefabs[clEnemyFactory.cENEMY_BIG_OBSTACLE] = lBigScript;
		aFactory.enemyTypeCacheCount[clEnemyFactory.cENEMY_BIG_OBSTACLE] = 2;

		GameObject lBoost = clBuild.mObject("JumpBoost", null);
		// The jump boost has no mesh list: just its script and one wide 30x1x6 collider.
		aFactory.enemyPrefabs[clEnemyFactory.cENEMY_JUMP_BOOST] = lBoost.AddComponent<clEnemy_E>();
		lBoost.AddComponent<BoxCollider>().size = new Vector3(30.0f, 1.0f, 6.0f);
		aFactory.enemyTypeCacheCount[clEnemyFactory.cENEMY_JUMP_BOOST] = 2;

		// Adds an empty Particles child to each enemy prefab as pParticles. Because this reads
		// every slot, a new enemy type needs its prefab assigned above first.
		foreach (clEnemyBase lEnemy in aFactory.enemyPrefabs)
		{
			lEnemy.pParticles = clBuild.mObject("Particles", lEnemy.transform).transform;
		}
	}

	/// <summary>
	/// Makes aCount children named aName plus a two-digit index, each with a MeshRenderer and a
	/// BoxCollider of aSize. With aCount 2 and LandMesh_, the names are LandMesh_00 and
	/// LandMesh_01.
	/// </summary>
	static GameObject[] mMeshes(Transform aParent, string aName, int aCount, Vector3 aSize)
	{
		GameObject[] lMeshes = new GameObject[aCount];
		for (int i = 0; i < aCount; i++)
		{
			lMeshes[i] = clBuild.mObject(aName + i.ToString("00"), aParent);
			lMeshes[i].AddComponent<MeshRenderer>();
			lMeshes[i].AddComponent<BoxCollider>().size = aSize;
		}
		return lMeshes;
	}

	/// <summary>
	/// Builds the interface in three pivots (top, progress, bottom) plus the tutorial hints. It
	/// returns the clInterface script with its fields pointed at children created here.
	/// </summary>
	static clInterface mInterface(Transform aParent)
	{
		GameObject lRoot = clBuild.mObject("Interface", aParent);
		clInterface lInterface = lRoot.AddComponent<clInterface>();
		// Tab colours go in the order strength, speed, skipping, offline, the same order as the
		// tab buttons built below.
		lInterface.colorTabStrenght = new Color(0.9f, 0.3f, 0.2f, 1.0f);
		lInterface.colorTabSpeed = new Color(0.2f, 0.6f, 0.9f, 1.0f);
		lInterface.colorTabSkipping = new Color(0.3f, 0.8f, 0.3f, 1.0f);
		lInterface.colorTabOffline = new Color(0.9f, 0.7f, 0.1f, 1.0f);
		lInterface.colorGreyButton = Color.grey;
		lInterface.colorGaugeTargetReached = Color.yellow;

		// Top: money, best, objective and the settings buttons
		lInterface.pivotTop = clBuild.mPivot("PivotTop", lRoot.transform, Vector3.zero, new Vector3(0.0f, 8.0f, 0.0f), false);
		Transform lTop = lInterface.pivotTop.transform;
		lInterface.txtCurrency = clBuild.mTmp("Currency", lTop, -1.8f, 6.0f);
		lInterface.txtBest = clBuild.mTmp("Best", lTop, 0.6f, 6.0f);
		lInterface.txtObjective = clBuild.mTmp("Objective", lTop, 0.0f, 5.3f);
		// The four slots are filled through their named cSETTINGS_BTN_ indices, not by position.
		// The missions button also carries the warning sprite as a child.
		lInterface.tcSettingsButtons = new clMenuTouchComponent[4];
		lInterface.tcSettingsButtons[clInterface.cSETTINGS_BTN_SETTINGS] = clBuild.mButton("SettingsButton", lTop, 3.0f, 5.9f, 0.9f, 0.8f, "NTF_BTN_SETTINGS");
		lInterface.tcSettingsButtons[clInterface.cSETTINGS_BTN_SHOP] = clBuild.mButton("ShopButton", lTop, 3.0f, 4.9f, 0.9f, 0.8f, "NTF_BTN_SHOP");
		lInterface.tcSettingsButtons[clInterface.cSETTINGS_BTN_MISSION] = clBuild.mButton("MissionsButton", lTop, 3.0f, 4.0f, 0.9f, 0.8f, "NTF_BTN_MISSIONS");
		lInterface.missionWarningTab = clBuild.mSprite("MissionWarning", lInterface.tcSettingsButtons[clInterface.cSETTINGS_BTN_MISSION].transform, 0.3f, 0.3f).gameObject;
		// The no-ads and restore buttons are both children of noAdsRoot, so deactivating that root
		// hides both. The restore button is kept in no field.
		lInterface.noAdsRoot = clBuild.mObject("NoAdsRoot", lTop);
		lInterface.tcSettingsButtons[clInterface.cSETTINGS_BTN_NOADS] = clBuild.mButton("NoAdsButton", lInterface.noAdsRoot.transform, -3.0f, 4.9f, 0.9f, 0.8f, "NTF_BTN_NOADS");
		lInterface.txtNoAds = clBuild.mTmp("NoAdsText", lInterface.tcSettingsButtons[clInterface.cSETTINGS_BTN_NOADS].transform, 0.0f, 0.0f);
		clBuild.mButton("RestoreButton", lInterface.noAdsRoot.transform, -3.0f, 4.0f, 0.9f, 0.8f, "NTF_BTN_RESTORE_PURCHASES");
		lInterface.bannersBase = clBuild.mSprite("BannersBase", lRoot.transform, 0.0f, -6.3f).gameObject;

		// Progress: the distance gauge with the target and the best marker
		lInterface.pivotProgress = clBuild.mPivot("PivotProgress", lRoot.transform);
		Transform lProgress = lInterface.pivotProgress.transform;
		// The gauge sprite, the min marker and the best marker all start at x -2.5, y 3.4, and the
		// max marker is at x 2.5, so the two end markers lie 5 units apart.
		lInterface.srGaugeSprite = clBuild.mSprite("ProgressGauge", lProgress, -2.5f, 3.4f);
		lInterface.gaugeProgress = lInterface.srGaugeSprite.gameObject.AddComponent<clMenuGauge>();
		lInterface.txtProgressCurrent = clBuild.mTmp("ProgressCurrent", lProgress, -3.0f, 3.0f);
		lInterface.txtProgressTarget = clBuild.mTmp("ProgressTarget", lProgress, 3.0f, 3.0f);
		lInterface.transformProgressMinPos = clBuild.mObject("ProgressMin", lProgress, -2.5f, 3.4f, 0.0f).transform;
		lInterface.transformProgressMaxPos = clBuild.mObject("ProgressMax", lProgress, 2.5f, 3.4f, 0.0f).transform;
		lInterface.transformBestLocator = clBuild.mSprite("ProgressBestMarker", lProgress, -2.5f, 3.4f).transform;

		// Bottom: the four upgrade tabs and the upgrade button
		lInterface.pivotBottom = clBuild.mPivot("PivotBottom", lRoot.transform, Vector3.zero, new Vector3(0.0f, -8.0f, 0.0f), false);
		Transform lBottom = lInterface.pivotBottom.transform;
		// Tab names are read by i, so TAB_COUNT must not exceed these four. x is -2.7 + 1.8 i,
		// giving -2.7, -0.9, 0.9 and 2.7. Each tab gets its own NTF_ACTIVATE_TAB_ string and a
		// warning sprite child.
		string[] lTabs = { "TabStrength", "TabSpeed", "TabSkipping", "TabOffline" };
		lInterface.tcTabButtons = new clMenuTouchComponent[clInterface.TAB_COUNT];
		lInterface.warningTabs = new GameObject[clInterface.TAB_COUNT];
		for (int i = 0; i < clInterface.TAB_COUNT; i++)
		{
			lInterface.tcTabButtons[i] = clBuild.mButton(lTabs[i], lBottom, -2.7f + 1.8f * i, -3.9f, 1.6f, 0.8f, "NTF_ACTIVATE_TAB_" + i);
			lInterface.warningTabs[i] = clBuild.mSprite("TabWarning", lInterface.tcTabButtons[i].transform, 0.6f, 0.3f).gameObject;
		}
		lInterface.srBaseBar = clBuild.mSprite("TabBar", lBottom, 0.0f, -4.7f);
		lInterface.txtTabTitle = clBuild.mTmp("TabTitle", lBottom, -2.0f, -4.7f);
		lInterface.txtTabLevel = clBuild.mTmp("TabLevel", lBottom, 2.0f, -4.7f);
		lInterface.txtTabDesc = clBuild.mTmp("TabDesc", lBottom, 0.0f, -5.2f);
		lInterface.tcBtnUpgrade = clBuild.mButton("UpgradeButton", lBottom, 0.0f, -5.9f, 3.0f, 0.8f, "NTF_BTN_UPGRADE");
		// srUpgradeButton is the SpriteRenderer found on the upgrade button. The cost text and
		// both icons are children of that button, and the money and video icons share one spot at
		// x -1.2.
		lInterface.srUpgradeButton = lInterface.tcBtnUpgrade.GetComponent<SpriteRenderer>();
		lInterface.txtTabUpgradeCost = clBuild.mTmp("UpgradeCost", lInterface.tcBtnUpgrade.transform, 0.0f, 0.0f);
		lInterface.icoUpgradeMoney = clBuild.mSprite("UpgradeMoneyIcon", lInterface.tcBtnUpgrade.transform, -1.2f, 0.0f).gameObject;
		lInterface.icoUpgradeVideo = clBuild.mSprite("UpgradeVideoIcon", lInterface.tcBtnUpgrade.transform, -1.2f, 0.0f).gameObject;

		// The first-run hints
		GameObject lTutorialRoot = clBuild.mObject("Tutorial", lRoot.transform);
		clTutorial lTutorial = lTutorialRoot.AddComponent<clTutorial>();
		// Three stages in a fixed order: tap, upgrade, steer. The first two are empty roots and
		// the third is itself a sprite, and each holds its own text child.
		lTutorial.stages = new GameObject[3];
		lTutorial.stages[0] = clBuild.mObject("TutorialTap", lTutorialRoot.transform);
		lTutorial.txtTap = clBuild.mTmp("TutorialTapText", lTutorial.stages[0].transform, 0.0f, 1.0f);
		lTutorial.stages[1] = clBuild.mObject("TutorialUpgrade", lTutorialRoot.transform);
		lTutorial.txtUpgrade = clBuild.mTmp("TutorialUpgradeText", lTutorial.stages[1].transform, 0.0f, -3.0f);
		lTutorial.stages[2] = clBuild.mSprite("TutorialSteer", lTutorialRoot.transform, 0.0f, 0.0f).gameObject;
		lTutorial.txtSteer = clBuild.mTmp("TutorialSteerText", lTutorial.stages[2].transform, 0.0f, 1.0f);

		return lInterface;
	}

	// ---------------------------------------------------------------- sub menus

	static void mSubMenus()
	{
		StandIn.Register("Menus/SubMenus/SubMain", mSubMain());
		StandIn.Register("Menus/SubMenus/SubOptions", mSubOptions());
		StandIn.Register("Menus/SubMenus/SubGameOver", mSubGameOver());
		StandIn.Register("Menus/SubMenus/SubTutorial", mSubTutorial());
		StandIn.Register("Menus/SubMenus/SubPause", mSubPause());
		StandIn.Register("Menus/SubMenus/SubShop", mSubShop());
		StandIn.Register("Menus/SubMenus/SubMissions", mSubMissions());
	}

	/// <summary>
	/// Three pivots hold the parts of the main menu. One has the title and play button, one the
	/// left-hand sound, like and rate buttons at x -3, and one the right-hand settings, leaderboard
	/// and shop scaler at x 3. The ocean manager and shop assets are built only as field values,
	/// not registered.
	/// </summary>
	static GameObject mSubMain()
	{
		GameObject lRoot = clBuild.mObject("SubMain", null);
		clSubMain lMenu = lRoot.AddComponent<clSubMain>();
		lMenu.pMenuName = "Main";
		lMenu.pMainPivot = clBuild.mPivot("MainPivot", lRoot.transform);
		lMenu.pTopPivot = clBuild.mPivot("TopPivot", lRoot.transform);
		lMenu.pTopRightPivot = clBuild.mPivot("TopRightPivot", lRoot.transform);
		// The title text comes from clGameDefs.cAPP_NAME rather than a fixed string.
		clBuild.mTmp("Title", lMenu.pMainPivot.transform, 0.0f, 2.5f).text = clGameDefs.cAPP_NAME;
		clBuild.mButton("PlayButton", lMenu.pMainPivot.transform, 0.0f, -1.0f, 3.0f, 1.2f, "NTF_BTN_PLAY");
		lMenu.srSoundIcon = clBuild.mButton("SoundButton", lMenu.pTopPivot.transform, -3.0f, 5.8f, 0.9f, 0.8f, "NTF_BTN_SOUND").GetComponent<SpriteRenderer>();
		lMenu.sprSoundOn = clBuild.mSpriteAsset("sound_on");
		lMenu.sprSoundOff = clBuild.mSpriteAsset("sound_off");
		clBuild.mButton("LikeButton", lMenu.pTopPivot.transform, -3.0f, 4.8f, 0.9f, 0.8f, "NTF_BTN_LIKE");
		clBuild.mButton("RateButton", lMenu.pTopPivot.transform, -3.0f, 3.8f, 0.9f, 0.8f, "NTF_BTN_RATE_APP");
		clBuild.mButton("SettingsButton", lMenu.pTopRightPivot.transform, 3.0f, 5.8f, 0.9f, 0.8f, "NTF_BTN_SETTINGS");
		lMenu.btnGameCenter = clBuild.mButton("LeaderboardButton", lMenu.pTopRightPivot.transform, 3.0f, 4.8f, 0.9f, 0.8f, "NTF_BTN_GAME_CENTER").gameObject;
		lMenu.shopScaler = clBuild.mObject("ShopScaler", lMenu.pTopRightPivot.transform).AddComponent<clMenuScaler>();
		// A blank 512x512 ARGB32 texture without a mip chain is assigned as the share icon.
		lMenu.gameIconShare = new Texture2D(512, 512, TextureFormat.ARGB32, false);
		lMenu.oceanManagerPrefab = mOceanManager();
		lMenu.shopAssetsPrefab = mShopAssets();
		return lRoot;
	}

	/// <summary>
	/// Places four water tiles along z, each one pTileLength apart, using the value the freshly
	/// added script starts with. With a length of 10, the tiles sit at z 0, 10, 20 and 30.
	/// </summary>
	static GameObject mOceanManager()
	{
		GameObject lRoot = clBuild.mObject("OceanManager", null);
		clOceanManager lOcean = lRoot.AddComponent<clOceanManager>();
		lOcean.pTiles = new Transform[4];
		for (int i = 0; i < lOcean.pTiles.Length; i++)
		{
			lOcean.pTiles[i] = clBuild.mObject("WaterTile_" + i, lRoot.transform, 0.0f, 0.0f, i * lOcean.pTileLength).transform;
		}
		return lRoot;
	}

	/// <summary>
	/// Fills gameStones with one name per product, Stone_00 upward. mAssets registers the stone
	/// prefabs under the same names, so the two formats must stay equal.
	/// </summary>
	static GameObject mShopAssets()
	{
		GameObject lRoot = clBuild.mObject("ShopAssets", null);
		clShopAssets lAssets = lRoot.AddComponent<clShopAssets>();
		lAssets.gameStones = new string[clGameDefs.cNUMBER_PRODUCTS];
		for (int i = 0; i < lAssets.gameStones.Length; i++)
		{
			lAssets.gameStones[i] = "Stone_" + i.ToString("00");
		}
		return lRoot;
	}

	/// <summary>
	/// The options menu makes its texts with clBuild.mText, which yields TextMesh fields, rather
	/// than mTmp. The title is set to SETTINGS directly.
	/// </summary>
	static GameObject mSubOptions()
	{
		GameObject lRoot = clBuild.mObject("SubOptions", null);
		clSubOptions lMenu = lRoot.AddComponent<clSubOptions>();
		lMenu.pMenuName = "Options";
		lMenu.pMainPivot = clBuild.mPivot("MainPivot", lRoot.transform);
		Transform lPivot = lMenu.pMainPivot.transform;
		lMenu.txtLocTitle = clBuild.mText("OptionsTitle", lPivot, 0.0f, 4.5f);
		lMenu.txtLocTitle.text = "SETTINGS";
		lMenu.txtCopyright = clBuild.mText("Copyright", lPivot, 0.0f, -6.0f);
		lMenu.srSoundIcon = clBuild.mButton("SoundButton", lPivot, -1.5f, 3.0f, 1.2f, 1.0f, "NTF_BTN_SOUND").GetComponent<SpriteRenderer>();
		lMenu.sprSoundOn = clBuild.mSpriteAsset("sound_on");
		lMenu.sprSoundOff = clBuild.mSpriteAsset("sound_off");
		// The music, reset-tutorial and back buttons are created but not stored. Only buttons with
		// a matching field on clSubOptions are assigned.
		clBuild.mButton("MusicButton", lPivot, 1.5f, 3.0f, 1.2f, 1.0f, "NTF_MUSIC_BTN");
		clBuild.mButton("ResetTutorialButton", lPivot, 0.0f, 1.5f, 3.0f, 1.0f, "NTF_RESET_TUTORIAL_BTN");
		lMenu.btnQuality = clBuild.mButton("QualityButton", lPivot, 0.0f, 0.3f, 3.0f, 1.0f, "NTF_QUALITY_BTN").GetComponent<SpriteRenderer>();
		lMenu.btnGameCenter = clBuild.mButton("LeaderboardButton", lPivot, 0.0f, -0.9f, 3.0f, 1.0f, "NTF_BTN_GAME_CENTER").gameObject;
		lMenu.btnNoAds = clBuild.mButton("NoAdsButton", lPivot, 0.0f, -2.1f, 3.0f, 1.0f, "NTF_BTN_NOADS").gameObject;
		lMenu.btnRestore = clBuild.mButton("RestoreButton", lPivot, -1.6f, -3.3f, 1.4f, 1.0f, "NTF_BTN_RESTORE_PURCHASES").gameObject;
		lMenu.txtLocRestorePurchases = clBuild.mText("RestoreText", lMenu.btnRestore.transform, 0.0f, 0.0f);
		lMenu.btnPrivacy = clBuild.mButton("PrivacyButton", lPivot, 1.6f, -3.3f, 1.4f, 1.0f, "NTF_BTN_PRIVACY").gameObject;
		lMenu.txtLocLanguageButton = clBuild.mText("LanguageText", lPivot, 0.0f, -4.3f);
		clBuild.mButton("BackButton", lPivot, 0.0f, -5.2f, 3.0f, 0.8f, "NTF_BACK_BTN_PRESSED");
		return lRoot;
	}

	static GameObject mSubGameOver()
	{
		GameObject lRoot = clBuild.mObject("SubGameOver", null);
		clSubGameOver lMenu = lRoot.AddComponent<clSubGameOver>();
		lMenu.pMenuName = "GameOver";
		lMenu.pMainPivot = clBuild.mPivot("MainPivot", lRoot.transform);
		Transform lPivot = lMenu.pMainPivot.transform;
		lMenu.dataPivotTransform = clBuild.mObject("DataPivot", lPivot).transform;
		// Field names are read by i, so DATA_FIELD_COUNT must not exceed three. Row i sits at y 3
		// - i, so the labels at x -1.5 and the values at x 1.5 fill y 3, 2 and 1.
		string[] lFields = { "Score", "Best", "Money" };
		lMenu.pDataDesc = new TextMesh[clSubGameOver.DATA_FIELD_COUNT];
		lMenu.pDataValues = new TextMesh[clSubGameOver.DATA_FIELD_COUNT];
		for (int i = 0; i < clSubGameOver.DATA_FIELD_COUNT; i++)
		{
			lMenu.pDataDesc[i] = clBuild.mText(lFields[i] + "Label", lMenu.dataPivotTransform, -1.5f, 3.0f - i);
			lMenu.pDataValues[i] = clBuild.mText(lFields[i] + "Value", lMenu.dataPivotTransform, 1.5f, 3.0f - i);
		}
		lMenu.currencyPivot = clBuild.mObject("CurrencyPivot", lPivot, 0.0f, 0.0f, 0.0f).transform;
		lMenu.currencySprite = clBuild.mSprite("CurrencyIcon", lMenu.currencyPivot, 0.0f, 0.0f);
		// The three buttons are held only by buttonsToActivateArray: menu and try-again side by
		// side at y -2, with the leaderboard centred below at -3.4.
		lMenu.buttonsToActivateArray = new clMenuTouchComponent[]
		{
			clBuild.mButton("MenuButton", lPivot, -1.6f, -2.0f, 2.8f, 1.0f, "NTF_GO_MENU_BTN"),
			clBuild.mButton("TryAgainButton", lPivot, 1.6f, -2.0f, 2.8f, 1.0f, "NTF_TRY_AGAIN_BTN"),
			clBuild.mButton("LeaderboardButton", lPivot, 0.0f, -3.4f, 2.8f, 1.0f, "NTF_GAME_CENTER"),
		};
		return lRoot;
	}

	static GameObject mSubTutorial()
	{
		GameObject lRoot = clBuild.mObject("SubTutorial", null);
		clSubTutorial lMenu = lRoot.AddComponent<clSubTutorial>();
		lMenu.pMenuName = "Tutorial";
		lMenu.pMainPivot = clBuild.mPivot("MainPivot", lRoot.transform);
		// The tutorial menu holds just an animated sprite at y 1.5 and one go button below it.
		lMenu.tutorialAnimator = clBuild.mSprite("TutorialAnimation", lMenu.pMainPivot.transform, 0.0f, 1.5f).gameObject.AddComponent<Animator>();
		clBuild.mButton("GoButton", lMenu.pMainPivot.transform, 0.0f, -3.0f, 3.0f, 1.0f, "NTF_GO_GAME_BTN");
		return lRoot;
	}

	// The pause menu (index 4): the debug console
	static GameObject mSubPause()
	{
		GameObject lRoot = clBuild.mObject("SubPause", null);
		clSubDebugConsole lMenu = lRoot.AddComponent<clSubDebugConsole>();
		lMenu.pMenuName = "DebugConsole";
		lMenu.pMainPivot = clBuild.mPivot("MainPivot", lRoot.transform);
		clBuild.mButton("BackButton", lMenu.pMainPivot.transform, 0.0f, -5.2f, 3.0f, 0.8f, "NTF_BTN_BACK");
		return lRoot;
	}

	/// <summary>
	/// The shop menu holds button sprites and cover colours, the swipe strip with its product-block
	/// template, and five category markers spaced 1.2 apart from x -3. Only the challenge marker is
	/// kept, as markerChallenge.
	/// </summary>
	static GameObject mSubShop()
	{
		GameObject lRoot = clBuild.mObject("SubShop", null);
		clSubShop lMenu = lRoot.AddComponent<clSubShop>();
		lMenu.pMenuName = "Shop";
		lMenu.pMainPivot = clBuild.mPivot("MainPivot", lRoot.transform);
		Transform lPivot = lMenu.pMainPivot.transform;
		lMenu.colorDefaultCover = Color.white;
		lMenu.colorSelectedCover = Color.yellow;
		lMenu.sprGreyButton = clBuild.mSpriteAsset("button_grey");
		lMenu.sprOrangeButton = clBuild.mSpriteAsset("button_orange");
		lMenu.swipeControl = mSwipeControl(lPivot, 1.0f, new Vector2(2.4f, 4.0f));
		lMenu.productPrefab = mProductBlock();
		clBuild.mButton("MarkerProgress", lPivot, -3.0f, -2.8f, 1.0f, 0.8f, "NTF_BTN_MARKER_PROGRESS");
		clBuild.mButton("MarkerRegular", lPivot, -1.8f, -2.8f, 1.0f, 0.8f, "NTF_BTN_MARKER_REGULAR");
		clBuild.mButton("MarkerSpecial", lPivot, -0.6f, -2.8f, 1.0f, 0.8f, "NTF_BTN_MARKER_SPECIAL");
		clBuild.mButton("MarkerUltimate", lPivot, 0.6f, -2.8f, 1.0f, 0.8f, "NTF_BTN_MARKER_ULTIMATE");
		lMenu.markerChallenge = clBuild.mButton("MarkerChallenge", lPivot, 1.8f, -2.8f, 1.0f, 0.8f, "NTF_BTN_MARKER_CHALLENGE").gameObject;
		clBuild.mButton("BackButton", lPivot, 0.0f, -5.2f, 3.0f, 0.8f, "NTF_BACK_BTN_PRESSED");
		return lRoot;
	}

	/// <summary>
	/// Builds a swipe strip at height aY and z 0.5 under aParent. Its collider spans the full 7.2
	/// width and the block's height. Blocks are aBlockSize wide with a 0.3 horizontal gap between
	/// them.
	/// </summary>
	static clSwipeControl mSwipeControl(Transform aParent, float aY, Vector2 aBlockSize)
	{
		GameObject lObject = clBuild.mObject("SwipeControl", aParent, 0.0f, aY, 0.5f);
		clSwipeControl lSwipe = lObject.AddComponent<clSwipeControl>();
		lObject.GetComponent<BoxCollider2D>().size = new Vector2(7.2f, aBlockSize.y);
		lSwipe.blockSize = aBlockSize;
		lSwipe.blockSpacing = new Vector2(0.3f, 0.0f);
		// A quick half-screen swipe goes on to the next block
		lSwipe.momentumIndexFlingMultiplier = 0.2f;
		lSwipe.showSceneViewGizmos = false;
		return lSwipe;
	}

	// A shop product: the stone on top, its buy button below
	static GameObject mProductBlock()
	{
		// Every purchase variant (progress, regular, special, ultimate, challenge, video, social)
		// is a child of the buy button at its centre, so they overlap. The buy button itself lives
		// under notPurchasedPivot at z -0.5.
		GameObject lRoot = clBuild.mObject("ProductBlock", null);
		clSWBStoreProduct lBlock = lRoot.AddComponent<clSWBStoreProduct>();
		lBlock.showSceneViewGizmos = false;
		Transform t = lRoot.transform;
		lBlock.shopSelector = clBuild.mSprite("Selector", t, 0.0f, 0.5f);
		lBlock.categoryPivot = clBuild.mObject("Category", t);
		lBlock.categoryBase = clBuild.mSprite("CategoryBase", lBlock.categoryPivot.transform, 0.0f, 1.6f);
		lBlock.txtPowerDesc = clBuild.mTmp("PowerDesc", lBlock.categoryPivot.transform, 0.0f, 1.2f);
		lBlock.playerPivot = clBuild.mObject("PlayerPivot", t, 0.0f, 0.6f, 0.0f);
		lBlock.purchasedPivot = clBuild.mSprite("Owned", t, 0.0f, -1.2f).gameObject;
		lBlock.sharePivot = clBuild.mObject("Share", t);
		lBlock.notPurchasedPivot = clBuild.mObject("NotOwned", t, 0.0f, -1.2f, -0.5f);
		lBlock.touchComponent = clBuild.mButton("BuyButton", lBlock.notPurchasedPivot.transform, 0.0f, 0.0f, 2.0f, 0.8f, "NTF_BLOCK_ITEM_TOUCH");
		Transform lBuy = lBlock.touchComponent.transform;
		lBlock.progressPurchasePivot = clBuild.mSprite("ReachToUnlock", lBuy, 0.0f, 0.0f).gameObject;
		lBlock.regularPurchasePivot = clBuild.mObject("PriceRegular", lBuy);
		lBlock.txtRegularCost = clBuild.mTmp("CostRegular", lBlock.regularPurchasePivot.transform, 0.0f, 0.0f);
		lBlock.specialPurchasePivot = clBuild.mObject("PriceSpecial", lBuy);
		lBlock.txtSpecialCost = clBuild.mTmp("CostSpecial", lBlock.specialPurchasePivot.transform, 0.0f, 0.0f);
		lBlock.ultimatePurchasePivot = clBuild.mObject("PriceStore", lBuy);
		lBlock.txtUltimateCost = clBuild.mTmp("CostStore", lBlock.ultimatePurchasePivot.transform, 0.0f, 0.0f);
		lBlock.challengePurchasePivot = clBuild.mSprite("DailyChallengeOnly", lBuy, 0.0f, 0.0f).gameObject;
		lBlock.videoPurchasePivot = clBuild.mSprite("WatchVideo", lBuy, 0.0f, 0.0f).gameObject;
		lBlock.socialPurchasesPivot = clBuild.mObject("Social", lBuy);
		lBlock.facebookPurchasePivot = clBuild.mSprite("Facebook", lBlock.socialPurchasesPivot.transform, 0.0f, 0.0f).gameObject;
		lBlock.instagramPurchasePivot = clBuild.mSprite("Instagram", lBlock.socialPurchasesPivot.transform, 0.0f, 0.0f).gameObject;
		// Three button sprites and three category sprites are loaded by name through
		// clBuild.mSpriteAsset.
		lBlock.sprPurchaseButtonOrange = clBuild.mSpriteAsset("button_orange");
		lBlock.sprPurchaseButtonBlue = clBuild.mSpriteAsset("button_blue");
		lBlock.sprPurchaseButtonGrey = clBuild.mSpriteAsset("button_grey");
		lBlock.sprCategoryRegular = clBuild.mSpriteAsset("category_regular");
		lBlock.sprCategorySpecial = clBuild.mSpriteAsset("category_special");
		lBlock.sprCategoryUltimate = clBuild.mSpriteAsset("category_ultimate");
		return lRoot;
	}

	static GameObject mSubMissions()
	{
		GameObject lRoot = clBuild.mObject("SubMissions", null);
		clSubMissions lMenu = lRoot.AddComponent<clSubMissions>();
		lMenu.pMenuName = "Missions";
		lMenu.pMainPivot = clBuild.mPivot("MainPivot", lRoot.transform);
		lMenu.pPivotL = clBuild.mPivot("PivotLeft", lRoot.transform);
		lMenu.pPivotR = clBuild.mPivot("PivotRight", lRoot.transform);
		lMenu.txtTitle = clBuild.mTmp("MissionsTitle", lMenu.pMainPivot.transform, 0.0f, 4.5f);
		// The missions menu uses the same swipe builder as the shop, but with square 5x5 blocks
		// and the mission block as its template.
		lMenu.swipeControl = mSwipeControl(lMenu.pMainPivot.transform, 1.0f, new Vector2(5.0f, 5.0f));
		lMenu.blockPrefab = mMissionBlock();
		clBuild.mButton("BackButton", lMenu.pMainPivot.transform, 0.0f, -5.2f, 3.0f, 0.8f, "NTF_BACK_BTN_PRESSED");
		return lRoot;
	}

	// A day of the daily challenges: its state, title, description and progress
	static GameObject mMissionBlock()
	{
		GameObject lRoot = clBuild.mObject("MissionBlock", null);
		clSWBMission lBlock = lRoot.AddComponent<clSWBMission>();
		lBlock.showSceneViewGizmos = false;
		Transform t = lRoot.transform;
		// Four fully opaque status colours for the block.
		lBlock.colorGreen = new Color32(60, 200, 60, 255);
		lBlock.colorOrange = new Color32(250, 150, 30, 255);
		lBlock.colorBlue = new Color32(40, 120, 250, 255);
		lBlock.colorRed = new Color32(230, 40, 40, 255);
		lBlock.txtMissionTitle = clBuild.mTmp("MissionTitle", t, 0.0f, 1.8f);
		lBlock.txtMissionDesc = clBuild.mTmp("MissionDesc", t, 0.0f, 0.6f);
		lBlock.srBullet = clBuild.mSprite("Bullet", t, -2.0f, 1.8f);
		lBlock.srSplitter = clBuild.mSprite("Splitter", t, 2.5f, 0.0f);
		// The completed, unlocked, locked and next states share y -0.6, so they overlap. The
		// unlocked state holds the progress text, and the collect state sits lower at y -1.5, z
		// -0.5 with its button.
		lBlock.stateFinal = clBuild.mSprite("StateCompleted", t, 0.0f, -0.6f).gameObject;
		lBlock.stateUnlocked = clBuild.mObject("StateUnlocked", t, 0.0f, -0.6f, 0.0f);
		lBlock.txtPercentage = clBuild.mTmp("MissionProgress", lBlock.stateUnlocked.transform, 0.0f, 0.0f);
		lBlock.stateLocked = clBuild.mSprite("StateLocked", t, 0.0f, -0.6f).gameObject;
		lBlock.stateNext = clBuild.mSprite("StateNext", t, 0.0f, -0.6f).gameObject;
		lBlock.stateCollect = clBuild.mObject("StateCollect", t, 0.0f, -1.5f, -0.5f);
		lBlock.tcBtnCollect = clBuild.mButton("CollectButton", lBlock.stateCollect.transform, 0.0f, 0.0f, 2.5f, 0.8f, "NTF_BTN_MISSION_COLLECT");
		return lRoot;
	}

	// ---------------------------------------------------------------- popups

	static void mPopups()
	{
		// Seven keys share mPopupOk, two share mPopupYesNo and three share mPopupNoButtons, each
		// using the key as object name. The other popups have builders of their own.
		StandIn.Register("Menus/Popups/PopupOk", mPopupOk("PopupOk"));
		StandIn.Register("Menus/Popups/PopupYesNo", mPopupYesNo("PopupYesNo"));
		StandIn.Register("Menus/Popups/PopupYesNoCancel", mPopupYesNoCancel());
		StandIn.Register("Menus/Popups/PopupNoButtons", mPopupNoButtons("PopupNoButtons"));
		StandIn.Register("Menus/Popups/PopupOkPitch", mPopupOk("PopupOkPitch"));
		StandIn.Register("Menus/Popups/PopupSpinner", mPopupNoButtons("PopupSpinner"));
		StandIn.Register("Menus/Popups/PopupUnlockChar", mPopupUnlock());
		StandIn.Register("Menus/Popups/PopupEarnedStars", mPopupOk("PopupEarnedStars"));
		StandIn.Register("Menus/Popups/PopupJustSpinner", mPopupNoButtons("PopupJustSpinner"));
		StandIn.Register("Menus/Popups/PopupSocialShare", mPopupOk("PopupSocialShare"));
		StandIn.Register("Menus/Popups/PopupNewsfeed", mPopupNewsfeed());
		StandIn.Register("Menus/Popups/PopupHint", mPopupOk("PopupHint"));
		StandIn.Register("Menus/Popups/PopupMissionReward", mPopupOk("PopupMissionReward"));
		StandIn.Register("Menus/Popups/PopupStats", mPopupOk("PopupStats"));
		StandIn.Register("Menus/Popups/PopupPushNotification", mPopupYesNo("PopupPushNotification"));
		StandIn.Register("Menus/Popups/PopupDebugFeatures", mPopupDebugFeatures());
		StandIn.Register("Menus/Popups/PopupEndRun", mPopupEndRun());
		StandIn.Register("Menus/Popups/PopupOfflineEarnings", mPopupOffline());
		StandIn.Register("Menus/Popups/PopupDailyChallengeUnlocked", mPopupDailyChallenge());
	}

	/// <summary>
	/// Common start of every popup: a root with the T script, a Pivot child stored as its pivot,
	/// and a panel sprite on that pivot. The pivot's transform is handed back through aPivot, so
	/// callers parent their texts and buttons to it.
	/// </summary>
	static T mPopupRoot<T>(string aName, out Transform aPivot) where T : clPopup
	{
		GameObject lRoot = clBuild.mObject(aName, null);
		T lPopup = lRoot.AddComponent<T>();
		lPopup.pivot = clBuild.mPivot("Pivot", lRoot.transform);
		aPivot = lPopup.pivot.transform;
		clBuild.mSprite("PopupPanel", aPivot, 0.0f, 0.0f);
		return lPopup;
	}

	static GameObject mPopupOk(string aName)
	{
		Transform lPivot;
		clPopupOk lPopup = mPopupRoot<clPopupOk>(aName, out lPivot);
		lPopup.caption = clBuild.mTmp("Caption", lPivot, 0.0f, 2.0f);
		lPopup.message = clBuild.mTmp("Message", lPivot, 0.0f, 0.5f);
		// Popup buttons pass string.Empty as the last mButton argument, unlike menu buttons, and
		// keep a label text as a child of the button.
		lPopup.buttonA = clBuild.mButton("OkButton", lPivot, 0.0f, -1.5f, 2.4f, 0.9f, string.Empty);
		lPopup.buttonAText = clBuild.mTmp("OkText", lPopup.buttonA.transform, 0.0f, 0.0f);
		return lPopup.gameObject;
	}

	static GameObject mPopupYesNo(string aName)
	{
		Transform lPivot;
		clPopupYesNo lPopup = mPopupRoot<clPopupYesNo>(aName, out lPivot);
		lPopup.caption = clBuild.mTmp("Caption", lPivot, 0.0f, 2.0f);
		lPopup.message = clBuild.mTmp("Message", lPivot, 0.0f, 0.5f);
		lPopup.buttonA = clBuild.mButton("YesButton", lPivot, -1.3f, -1.5f, 2.2f, 0.9f, string.Empty);
		lPopup.buttonAText = clBuild.mTmp("YesText", lPopup.buttonA.transform, 0.0f, 0.0f);
		lPopup.buttonB = clBuild.mButton("NoButton", lPivot, 1.3f, -1.5f, 2.2f, 0.9f, string.Empty);
		lPopup.buttonBText = clBuild.mTmp("NoText", lPopup.buttonB.transform, 0.0f, 0.0f);
		return lPopup.gameObject;
	}

	static GameObject mPopupYesNoCancel()
	{
		Transform lPivot;
		clPopupYesNoCancel lPopup = mPopupRoot<clPopupYesNoCancel>("PopupYesNoCancel", out lPivot);
		lPopup.caption = clBuild.mTmp("Caption", lPivot, 0.0f, 2.0f);
		lPopup.message = clBuild.mTmp("Message", lPivot, 0.0f, 0.5f);
		// Three buttons 1.3 wide at x -2.2, 0 and 2.2, narrower than the 2.2-wide pair at x -1.3
		// and 1.3 in mPopupYesNo.
		lPopup.buttonA = clBuild.mButton("YesButton", lPivot, -2.2f, -1.5f, 1.3f, 0.9f, string.Empty);
		lPopup.buttonAText = clBuild.mTmp("YesText", lPopup.buttonA.transform, 0.0f, 0.0f);
		lPopup.buttonB = clBuild.mButton("NoButton", lPivot, 0.0f, -1.5f, 1.3f, 0.9f, string.Empty);
		lPopup.buttonBText = clBuild.mTmp("NoText", lPopup.buttonB.transform, 0.0f, 0.0f);
		lPopup.buttonC = clBuild.mButton("CancelButton", lPivot, 2.2f, -1.5f, 1.3f, 0.9f, string.Empty);
		lPopup.buttonCText = clBuild.mTmp("CancelText", lPopup.buttonC.transform, 0.0f, 0.0f);
		return lPopup.gameObject;
	}

	/// <summary>
	/// Caption and message only. Three keys use this builder, including both spinners.
	/// </summary>
	static GameObject mPopupNoButtons(string aName)
	{
		Transform lPivot;
		clPopupNoButtons lPopup = mPopupRoot<clPopupNoButtons>(aName, out lPivot);
		lPopup.caption = clBuild.mTmp("Caption", lPivot, 0.0f, 2.0f);
		lPopup.message = clBuild.mTmp("Message", lPivot, 0.0f, 0.5f);
		return lPopup.gameObject;
	}

	static GameObject mPopupUnlock()
	{
		Transform lPivot;
		clPopupFunnyUnlock lPopup = mPopupRoot<clPopupFunnyUnlock>("PopupUnlockChar", out lPivot);
		// The side pivots use mPivot's two-position form with the true flag. The single OK button
		// is also the only entry in buttonsToActivate, and its SpriteRenderer is kept as
		// buttonSprite.
		lPopup.pivotLeft = clBuild.mPivot("PivotLeft", lPivot, new Vector3(-2.0f, 0.0f, 0.0f), new Vector3(-6.0f, 0.0f, 0.0f), true);
		lPopup.pivotRight = clBuild.mPivot("PivotRight", lPivot, new Vector3(2.0f, 0.0f, 0.0f), new Vector3(6.0f, 0.0f, 0.0f), true);
		lPopup.confetiPivot = clBuild.mObject("Confetti", lPivot).transform;
		lPopup.txtCaption = clBuild.mTmp("Caption", lPivot, 0.0f, 3.0f);
		lPopup.txtShare = clBuild.mText("ShareText", lPivot, 0.0f, -3.0f);
		lPopup.stonePivot = clBuild.mObject("StonePivot", lPivot).transform;
		lPopup.buttonA = clBuild.mButton("OkButton", lPivot, 0.0f, -2.0f, 2.4f, 0.9f, string.Empty);
		lPopup.buttonSprite = lPopup.buttonA.GetComponent<SpriteRenderer>();
		lPopup.buttonsToActivate = new GameObject[] { lPopup.buttonA.gameObject };
		return lPopup.gameObject;
	}

	static GameObject mPopupNewsfeed()
	{
		Transform lPivot;
		clPopupNewsfeed lPopup = mPopupRoot<clPopupNewsfeed>("PopupNewsfeed", out lPivot);
		// The newsfeed popup has an image and two buttons without label texts.
		lPopup.newsFeedImage = clBuild.mSprite("NewsfeedImage", lPivot, 0.0f, 1.0f);
		lPopup.buttonA = clBuild.mButton("GetNowButton", lPivot, -1.3f, -2.0f, 2.2f, 0.9f, string.Empty);
		lPopup.buttonB = clBuild.mButton("LaterButton", lPivot, 1.3f, -2.0f, 2.2f, 0.9f, string.Empty);
		return lPopup.gameObject;
	}

	// The debug features: a close button and the debug buttons the options menu answers
	static GameObject mPopupDebugFeatures()
	{
		Transform lPivot;
		clPopupDebugFeatures lPopup = mPopupRoot<clPopupDebugFeatures>("PopupDebugFeatures", out lPivot);
		lPopup.caption = clBuild.mText("Caption", lPivot, 0.0f, 5.0f);
		lPopup.message = clBuild.mText("Message", lPivot, 0.0f, 4.4f);
		lPopup.txtLanguage = clBuild.mText("LanguageValue", lPivot, 1.8f, -2.6f);
		lPopup.txtCohorts = clBuild.mText("CohortsValue", lPivot, -1.8f, -2.6f);
		// Ten debug names fill two columns of five rows. Even i goes at x -1.8 and odd at 1.8, and
		// y is 3.2 minus 1.1 per pair, so i 8 and 9 land at y -1.2. Each button's string is
		// NTF_DBG_ plus the name.
		string[] lDebug = { "LVL_UP", "LVL_DN", "LVL_UP5", "LVL_DN5", "MONEY1000", "MONEY10K", "CHAR_UNLOCK", "LANG", "COHORTS", "NEXT_MISSION" };
		for (int i = 0; i < lDebug.Length; i++)
		{
			clBuild.mButton("Dbg" + lDebug[i], lPivot, (i % 2 == 0) ? -1.8f : 1.8f, 3.2f - (i / 2) * 1.1f, 3.2f, 0.9f, "NTF_DBG_" + lDebug[i]);
		}
		lPopup.buttonA = clBuild.mButton("CloseButton", lPivot, 0.0f, -4.0f, 2.4f, 0.9f, string.Empty);
		lPopup.buttonAText = clBuild.mText("CloseText", lPopup.buttonA.transform, 0.0f, 0.0f);
		return lPopup.gameObject;
	}

	static GameObject mPopupEndRun()
	{
		Transform lPivot;
		// The end-run and offline-earnings popups share one layout: three text lines and two
		// stacked collect buttons at y -1.2 and -2.4. Only field and object names differ.
		clPopupEndRun lPopup = mPopupRoot<clPopupEndRun>("PopupEndRun", out lPivot);
		lPopup.txtYouEarned = clBuild.mTmp("YouEarned", lPivot, 0.0f, 2.0f);
		lPopup.txtAmount = clBuild.mTmp("Amount", lPivot, 0.0f, 1.0f);
		lPopup.txtThisRun = clBuild.mTmp("ThisRun", lPivot, 0.0f, 0.2f);
		lPopup.buttonA = clBuild.mButton("CollectButton", lPivot, 0.0f, -1.2f, 2.6f, 0.9f, string.Empty);
		lPopup.buttonAText = clBuild.mTmp("CollectText", lPopup.buttonA.transform, 0.0f, 0.0f);
		lPopup.buttonB = clBuild.mButton("CollectDoubleButton", lPivot, 0.0f, -2.4f, 2.6f, 0.9f, string.Empty);
		lPopup.buttonBText = clBuild.mTmp("CollectDoubleText", lPopup.buttonB.transform, 0.0f, 0.0f);
		return lPopup.gameObject;
	}

	static GameObject mPopupOffline()
	{
		Transform lPivot;
		clPopupOfflineEarnings lPopup = mPopupRoot<clPopupOfflineEarnings>("PopupOfflineEarnings", out lPivot);
		lPopup.txtYouEarned = clBuild.mTmp("YouEarned", lPivot, 0.0f, 2.0f);
		lPopup.txtAmount = clBuild.mTmp("Amount", lPivot, 0.0f, 1.0f);
		lPopup.txtWhileOffline = clBuild.mTmp("WhileOffline", lPivot, 0.0f, 0.2f);
		lPopup.buttonA = clBuild.mButton("CollectOfflineButton", lPivot, 0.0f, -1.2f, 2.6f, 0.9f, string.Empty);
		lPopup.buttonAText = clBuild.mTmp("CollectText", lPopup.buttonA.transform, 0.0f, 0.0f);
		lPopup.buttonB = clBuild.mButton("CollectOfflineDoubleButton", lPivot, 0.0f, -2.4f, 2.6f, 0.9f, string.Empty);
		lPopup.buttonBText = clBuild.mTmp("CollectDoubleText", lPopup.buttonB.transform, 0.0f, 0.0f);
		return lPopup.gameObject;
	}

	static GameObject mPopupDailyChallenge()
	{
		Transform lPivot;
		// Repeats the mPopupOk layout on its own script type.
		clPopupDailyChallengeUnlocked lPopup = mPopupRoot<clPopupDailyChallengeUnlocked>("PopupDailyChallengeUnlocked", out lPivot);
		lPopup.caption = clBuild.mTmp("Caption", lPivot, 0.0f, 2.0f);
		lPopup.message = clBuild.mTmp("Message", lPivot, 0.0f, 0.5f);
		lPopup.buttonA = clBuild.mButton("OkButton", lPivot, 0.0f, -1.5f, 2.4f, 0.9f, string.Empty);
		lPopup.buttonAText = clBuild.mTmp("OkText", lPopup.buttonA.transform, 0.0f, 0.0f);
		return lPopup.gameObject;
	}

	// ---------------------------------------------------------------- assets

	static void mAssets()
	{
		// One stone per product, registered under StonesExport/ with the same Stone_NN names that
		// mShopAssets writes into gameStones. Each holds a single model sprite child.
		for (int i = 0; i < clGameDefs.cNUMBER_PRODUCTS; i++)
		{
			GameObject lStone = clBuild.mObject("Stone_" + i.ToString("00"), null);
			clBuild.mSprite("Stone_" + i.ToString("00") + "_Model", lStone.transform, 0.0f, 0.0f);
			StandIn.Register("StonesExport/Stone_" + i.ToString("00"), lStone);
		}

		foreach (string lName in cPARTICLES)
		{
			StandIn.Register(clGameDefs.cPREFAB_PARTICLE_PATH + lName, clBuild.mParticle("PAR_" + lName));
		}

		GameObject lNewBest = clBuild.mObject("TextParticleNewBest", null);
		// The new-best text particle keeps its TextMeshPro and a 0.5 fader on the root object
		// itself.
		clTextParticle lParticle = lNewBest.AddComponent<clTextParticle>();
		lParticle.txtText = lNewBest.AddComponent<TextMeshPro>();
		lParticle.colorFader = clBuild.mFader(lNewBest, 0.5f);
		StandIn.Register("Particles/TextParticleNewBest", lNewBest);

		// A blank 750x1334 texture, named and keyed Splash_iPhone6.
		Texture2D lSplash = new Texture2D(750, 1334, TextureFormat.ARGB32, false);
		lSplash.name = "Splash_iPhone6";
		StandIn.Register("SplashScreens/Splash_iPhone6", lSplash);

		// One clip per cSOUNDS name. Names containing Loop (the water and wind loops) get length 4
		// and all others 1, so 15_WaterLoop is 4 and 00_ClickTap is 1.
		foreach (string lName in cSOUNDS)
		{
			AudioClip lClip = new AudioClip();
			lClip.name = lName;
			lClip.length = lName.Contains("Loop") ? 4.0f : 1.0f;
			StandIn.Register("Sounds/" + lName, lClip);
		}

		// The two music clips take their names from clGameDefs' default and game music names, each
		// with length 60.
		foreach (string lName in new string[] { clGameDefs.cMUSIC_NAME_DEFAULT, clGameDefs.cMUSIC_NAME_GAME })
		{
			AudioClip lClip = new AudioClip();
			lClip.name = lName;
			lClip.length = 60.0f;
			StandIn.Register("Musics/" + lName, lClip);
		}
	}
}
