/*
 * Debug popup that shows the language and cohort status and draws IMGUI toggles for A/B-test debug
 * flags. Caption, message and button A are set through the clPopup overrides like other popups.
 * Update and OnGUI poll clAbTests every frame.
 */
using UnityEngine;

public class clPopupDebugFeatures : clPopup
{
	// - Caption
	// - message
	// - button_A

	public TextMesh caption;
	public TextMesh message;
	
	public clMenuTouchComponent buttonA;
	public TextMesh buttonAText;

	public TextMesh txtLanguage;
	public TextMesh txtCohorts;

	void Start () 
	{
		// Only logs the problem; a missing reference still throws later when a setter uses it.
		// txtLanguage and txtCohorts are not checked.
		if (pivot == null || caption == null || message == null || buttonA == null || buttonAText == null)
		{
			Debug.Log("ERROR: Null components found on popup: "+gameObject.name);
		}
	}
	
	public override void SetCaption(string captionString)
	{
		caption.text = captionString;
	}
	
	public override void SetMessage(string textString)
	{
		message.text = textString;
	}
	
	public override void SetButtonAText(string textString)
	{
		buttonAText.text = textString;
	}
	
	public override void SetButtonANotification(string notificationName)
	{
		buttonA.touchUpNotification = notificationName;
		buttonA.touchNotificationHash = popupID.ToString();
	}

	/// <summary>
	/// Refreshed every frame so the labels follow language and cohort changes made elsewhere.
	/// </summary>
	public void Update()
	{
		txtLanguage.text = clLocStrings.cLST_COUNTRY[clGameData.pLocalization.pLanguageIdx];
		txtCohorts.text = (clAbTests.debugCohortsAreActive == false)? ("Cohorts\nOFF") : ("Cohorts\nON");
	}

	/// <summary>
	/// OnGUI can run more than once a frame, but a flag flips only on the event where
	/// GUILayout.Button returns true. Each label shows the flag's current value.
	/// </summary>
	public void OnGUI()
	{
		float guiButtonHeight = 50;
		
		if(GUILayout.Button("debug_cBIG_AND_MORE_OBSTACLES " + clAbTests.GetInstance().debug_cBIG_AND_MORE_OBSTACLES, GUILayout.Height(guiButtonHeight)))
		{
			clAbTests.GetInstance().debug_cBIG_AND_MORE_OBSTACLES = !clAbTests.GetInstance().debug_cBIG_AND_MORE_OBSTACLES;
		}
		
		// Only this toggle also calls clBendOverride.UpdateBendSettings after flipping its flag.
		if(GUILayout.Button("debug_cFLAT_WORLD " + clAbTests.GetInstance().debug_cFLAT_WORLD, GUILayout.Height(guiButtonHeight)))
		{
			clAbTests.GetInstance().debug_cFLAT_WORLD = !clAbTests.GetInstance().debug_cFLAT_WORLD;
			clBendOverride.GetInstance().UpdateBendSettings();
		}
		
		if(GUILayout.Button("debug_cPOSITIVE_DEATH " + clAbTests.GetInstance().debug_cPOSITIVE_DEATH, GUILayout.Height(guiButtonHeight)))
		{
			clAbTests.GetInstance().debug_cPOSITIVE_DEATH = !clAbTests.GetInstance().debug_cPOSITIVE_DEATH;
		}
		
		if(GUILayout.Button("debug_cSOUND_LOOPS " + clAbTests.GetInstance().debug_cSOUND_LOOPS, GUILayout.Height(guiButtonHeight)))
		{
			clAbTests.GetInstance().debug_cSOUND_LOOPS = !clAbTests.GetInstance().debug_cSOUND_LOOPS;
		}
				
		if(GUILayout.Button("debug_cJUMP_BOOST " + clAbTests.GetInstance().debug_cJUMP_BOOST, GUILayout.Height(guiButtonHeight)))
		{
			clAbTests.GetInstance().debug_cJUMP_BOOST = !clAbTests.GetInstance().debug_cJUMP_BOOST;
		}
		
		if(GUILayout.Button("debug_cSCREEN_SHAKE " + clAbTests.GetInstance().debug_cSCREEN_SHAKE, GUILayout.Height(guiButtonHeight)))
		{
			clAbTests.GetInstance().debug_cSCREEN_SHAKE = !clAbTests.GetInstance().debug_cSCREEN_SHAKE;
		}
		
		if(GUILayout.Button("debug_cSCREEN_WATER_DROPLETS " + clAbTests.GetInstance().debug_cSCREEN_WATER_DROPLETS, GUILayout.Height(guiButtonHeight)))
		{
			clAbTests.GetInstance().debug_cSCREEN_WATER_DROPLETS = !clAbTests.GetInstance().debug_cSCREEN_WATER_DROPLETS;
		}
	}
}
