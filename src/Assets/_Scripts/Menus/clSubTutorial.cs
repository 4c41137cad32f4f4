using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Subtutorial menu handles the main tutorial manipulation.
/// It takes care of all of the UI elements.
/// </summary>

public class clSubTutorial : clSubMenu 
{

	//
	// Members
	//

	public clMenuPositionComponent	pMainPivot;

	public Animator tutorialAnimator;
	private bool isDone;

	//
	// Methods
	//
	
	private void Start()
	{
		isDone = false;
	}

	public override void SpringInComponents()
	{
		// Showing springs in, hiding snaps out with no animation.
		pMainPivot.SpringToShowingPosition();
	}
	
	public override void SpringOutComponents()
	{
		pMainPivot.SnapToHiddenPosition();
	}

	public override void RegisterObservers()
	{
		base.RegisterObservers();

		clNotificationCenter.AddObserver(this, "NTF_GO_GAME_BTN");
	}

	public override void UnRegisterObservers()
	{
		base.UnRegisterObservers();

		clNotificationCenter.RemoveObserver(this, "NTF_GO_GAME_BTN");
	}

	//
	// Notifications
	//

	public void NTF_GO_GAME_BTN()
	{
		// Repeated button notifications must not restart the game more than once.
		if (isDone)
			return;

		isDone = true;

		// Freezes the tutorial animation where it stands.
		tutorialAnimator.speed = 0;

		clGameRefs.pGameManager.mEventGameOverBtPlayAgain();
	}
}
