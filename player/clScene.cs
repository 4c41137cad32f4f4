using UnityEngine;
using VacuumShaders.CurvedWorld;

// The first scene, built in code: what no script creates.
public static class clScene
{
	public static Camera pMenuCamera;

	public static void mBuild()
	{
		StandIn.PrefabMode = true;
		clPrefabs.mBuildAll();

		GameObject lMainCamera = clBuild.mObject("Main Camera", null, 0.0f, 6.0f, -12.0f);
		lMainCamera.tag = "MainCamera";
		lMainCamera.AddComponent<Camera>().orthographicSize = 6.4f;

		GameObject lMenuCamera = clBuild.mObject("Menu Camera", null, 0.0f, 0.0f, -10.0f);
		pMenuCamera = lMenuCamera.AddComponent<Camera>();
		pMenuCamera.orthographicSize = 6.4f;
		lMenuCamera.AddComponent<clMenuCamera>();

		GameObject lLoader = clBuild.mObject("Loader", null);
		clLoader lLoaderScript = lLoader.AddComponent<clLoader>();
		lLoaderScript.pSplashTitle = clBuild.mObject("SplashTitle", lLoader.transform).AddComponent<GUITexture>();
		lLoaderScript.pText = clBuild.mObject("LoadingText", lLoader.transform).AddComponent<GUIText>();
		lLoaderScript.pText.enabled = false;

		GameObject lMenus = clBuild.mObject("MenuManager", null);
		clMenuManager lMenuManager = lMenus.AddComponent<clMenuManager>();
		lMenuManager.pSubMenus = clPrefabs.cSUB_MENUS;
		lMenuManager.initializationMenuIndex = clMenuManager.SUB_IDX_MAIN_MENU;
		lMenuManager.pMenuCameraObject = pMenuCamera;
		lMenuManager.SubMenuShadowPrefab = clPrefabs.pShadowPrefab.gameObject;
		lMenuManager.pPopupManager = clBuild.mObject("PopupManager", lMenus.transform).AddComponent<clPopupManager>();
		lMenuManager.pPopupManager.pPopupDefinitions = clPrefabs.cPOPUPS;
		lMenuManager.pPopupManager.pShadowPrefab = clPrefabs.pShadowPrefab;

		GameObject lAbTests = clBuild.mObject("AbTests", null);
		lAbTests.AddComponent<clAbTests>();

		GameObject lIap = clBuild.mObject("IAPManager", null);
		lIap.AddComponent<clIAPManager>();

		GameObject lFx = clBuild.mObject("GameFx", null);
		clGameFx lFxScript = lFx.AddComponent<clGameFx>();
		lFxScript.parWaterDroplets = clBuild.mObject("WaterDroplets", lFx.transform).AddComponent<ParticleSystem>();
		lFxScript.parPositiveDeath = clPrefabs.pPositiveDeathPrefab;
		lFxScript.parPositiveDeathExtra = clPrefabs.pPositiveDeathPrefab;

		GameObject lBend = clBuild.mObject("BendOverride", null);
		lBend.AddComponent<clBendOverride>().bendController = lBend.AddComponent<CurvedWorld_Controller>();

		GameObject lScreenshots = clBuild.mObject("StoreScreenshots", null);
		lScreenshots.AddComponent<clTakeStoreScreenshots>();

		StandIn.PrefabMode = false;
		StandIn.LoadScene(lMainCamera, lMenuCamera, lMenus, lAbTests, lIap, lFx, lBend, lScreenshots, lLoader);
	}
}
