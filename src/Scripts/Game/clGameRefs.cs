/*
 * Static registry that lets scripts reach shared managers and scene objects directly;
 * clGameManager fills the camera, engine, HUD and itself, and sets pHUD and pEngine back to null
 * when it destroys them.
 */
using UnityEngine;
using VacuumShaders.LittlePlanet;

public class clGameRefs
{
	public static clGenericHolder<clMainCamera> pMainCamera;
	public static clGenericHolder<clMenuCamera> pMenuCamera;
	
	public static clMenuManager pMenuManager;
	public static clLoader pLoader;
	
	public static clSoundManager pSoundManager;
	public static clProfileManager pProfileManager;
	public static clIAPManager pIAPManager;
	public static clAdManager pAdManager;
	public static clNewsManager pNewsManager;
	
	public static clPlayfield pPlayfield;
	public static clGameManager pGameManager;
	
	public static clGenericHolder<clEngine> pEngine;
	public static clGenericHolder<clHUD> pHUD;
}
