using UnityEngine;

/// <summary>
/// State flow: INIT, then START_GAME, then IDLE, which can go to MANAGE and back, or on to DEAD at
/// game over. Update does nothing while disabled or while the game is paused.
/// </summary>
public class clEngine : MonoBehaviour
{
	#region Class Members
		public const int STATE_DEAD					= -1;
		public const int STATE_INIT					= 0;
		public const int STATE_START_GAME			= 1;
		public const int STATE_IDLE					= 2;
		public const int STATE_MANAGE				= 3;
	public const int MANAGE_ACTION_NONE				= -1;
	public const int MANAGE_ACTION_MENU				= 0;
	public const int MANAGE_ACTION_EVENT			= 1;
		private bool pEnabled							= false;
		
		// Class members
		public clEnemyFactory enemyFactory;			// Reference to the enemy factory object
		public clJumper jumper;						// Reference to the jumper object
		public clEnemyDispenser enemyDispenser;		// Reference to the object who dispenses enemy objects
		public clHandManager handManager;			// Reference to the hand manager (hand animator)
		public clPrecision precision;				// Reference to the object that manages the "threshold precision" gauge
		public clInterface theInterface;			// Reference to the interface object (UI)
		public Transform handAngleRootTransform;
		public int currentState;					// The current engine's state
		public float elapsedTime;
		
		public static float DEFAULT_SCROLL_FACTOR = 1f;
		public static float scrollFactor = 1f;		// The factor that alters the movement speed of all dynamic objects in the playfield
		public float scrollFactorBackup;			// Backup of the "scrollFactor" variable while slow-motion plays
		
		public int slowMotionState;					// The state of the slow motion events
		public float slowMotionElapsedTime;			// Amount of time elapsed during the slow motion act
		
		// Dev. Only
		public bool allowScrollFactorManipulator = false;
		public float scrollFactorManipulator;
		public bool requestStateManageFlag = false;
		public int lauchManageStateAction = -1;
		
		//
		public static int waveNumber = 0;
		public static int currentPlayerLevelBuffer;
		private bool dumData = false;

		// Tutorial
		public static bool tutorialModeActive = false;
	public Transform bestScoreLocator;
	#endregion
	
	/// <summary>
	/// The factor drops to 0, but ProcessSlowDown clamps it to 0.2 on its first frame and holds it
	/// there for 0.4 s. It then climbs at 5 per second back to the saved value. Example: saved 1
	/// takes 0.16 s to recover.
	/// </summary>
	public void DoSlowMotion()
	{
		this.scrollFactorBackup = clEngine.scrollFactor;
		clEngine.scrollFactor = 0f;
		this.slowMotionState = 0;
		this.slowMotionElapsedTime = 0f;
	}
	
	/// <summary>
	/// Sets a value indicating whether the <see cref="clEngine"/> is "enabled"
	/// </summary>
	/// <param name="aEnabled">Set to "true" to enable.</param>
	public void mEnabled( bool aEnabled )
	{
		this.pEnabled = aEnabled;
	}
	
	public void mChangeCharacter()
	{
	}
	
	private void Awake()
	{
		currentState = STATE_INIT;
	}
	
	// Use this for initialization
	private void Start()
	{
		this.pEnabled				= true;
		this.requestStateManageFlag	= false;
		this.lauchManageStateAction	= MANAGE_ACTION_NONE;
		waveNumber					= 0;

		scrollFactor = DEFAULT_SCROLL_FACTOR;
		// -1 makes ProcessSlowDown do nothing.
		this.slowMotionState = -1; // No slow motion effect by default
		clEnemyDispenser.skipPlacementCounter = 0;

		bestScoreLocator.transform.position = new Vector3( 0f, -0.1f, -30f );

		clIdleManager.GetInstance().EvaluateDelayedOfflineEarnings();

		string handPrefabAssetPath = "Game/HandRootOriginal";
		if( clAbTests.Slingshot() ) {
			handPrefabAssetPath = "Game/HandRootSlingshot";
		}
		// The hand prefab and the precision input mode below both follow the same Slingshot test,
		// so the hand and the input always match.
		GameObject handObject = (GameObject)Object.Instantiate( Resources.Load( handPrefabAssetPath ));
		handObject.transform.parent = this.handAngleRootTransform;
		this.handManager = handObject.GetComponent<clHandManager>();
		
		// PRECISION
		string uiPrecAssetPath = "Game/PrecisionOriginal";
		if( clAbTests.RadialPrecision() ) {
			uiPrecAssetPath = "Game/PrecisionRadial";
		}
		GameObject precisionObject = (GameObject)Object.Instantiate( Resources.Load( uiPrecAssetPath ) );
		precisionObject.transform.parent = this.transform;
		this.precision = precisionObject.GetComponent<clPrecision>();
		if( clAbTests.Slingshot() ) {
			this.precision.SetInputMode( clPrecision.cINPUT_MODE_SLINGSHOT );
		} else {
			this.precision.SetInputMode( clPrecision.cINPUT_MODE_TAP );
		}
	}

	public void UpdateBestScoreLocatorPosition()
	{
		int bestScore = clGameRefs.pProfileManager.mGetScoreBest();
		// A best score of 0 leaves the locator at the position set in Start.
		if( bestScore != 0 ) {
			float zPos = bestScore / jumper.cTRANSFORM_Z_SCORE_MULT;	// Find the correct Z position (HACKISH)
			bestScoreLocator.transform.position = new Vector3( -1.3f, -0.1f, zPos );
		}
	}

	public void RequestManageState( int requestedAction )
	{
		// Requests are ignored outside IDLE. A pending request is taken on a later IDLE frame
		// unless game over fires first.
		if( currentState == STATE_IDLE ) {
			this.requestStateManageFlag = true;
			lauchManageStateAction = requestedAction;
		}
	}
	
	private void EnterManageState()
	{
		this.requestStateManageFlag = false;
		
		// Animations pause before the menu is requested, and the state becomes MANAGE only after
		// both steps.
		clNotificationCenter.PostNotification( this, "NTF_GLB_PAUSE_ANIMATIONS" );
		
		switch( lauchManageStateAction )
		{
			case MANAGE_ACTION_MENU:
			{
				clGameRefs.pMenuManager.RequestMenuIndex( clMenuManager.SUB_IDX_PAUSE );
			}
			break;
			
			case MANAGE_ACTION_EVENT:
			{
				if( dumData ) {
					Debug.Log( "ENGINE: entered MANAGE_ACTION_EVENT" );
				}
			}
			break;
		}
		
		this.currentState = STATE_MANAGE;
	}

	public void ReturnFromManageState()
	{
		// Undoes the action chosen on entry. It does not check the current state before returning
		// to IDLE.
		switch( lauchManageStateAction )
		{
			case MANAGE_ACTION_MENU:
			{
				clGameRefs.pMenuManager.RequestClearMenu();
			}
			break;
			
			case MANAGE_ACTION_EVENT:
			{
				if( dumData ) {
					Debug.Log( "ENGINE: exited MANAGE_ACTION_EVENT" );
				}
			}
			break;
		}
		
		clNotificationCenter.PostNotification( this, "NTF_GLB_UNPAUSE_ANIMATIONS" );
		
		this.currentState = STATE_IDLE;
	}

	private void FinishObjects()
	{
		this.jumper.Finish();
		this.enemyDispenser.Finish();
		this.enemyFactory.Finish();
		this.precision.Finish();
		this.theInterface.Finish();
	}
	
	private void ProcessSlowDown()
	{
		switch( this.slowMotionState )
		{
			case 0:
			{
				clEngine.scrollFactor -= 100f * Time.deltaTime;
				if( clEngine.scrollFactor < 0.2f ) {
					clEngine.scrollFactor = 0.2f;
				}
				this.slowMotionElapsedTime += Time.deltaTime;
				if( this.slowMotionElapsedTime >= 0.4f ) {
					this.slowMotionState ++;
				}
			}
			break;
			
			case 1:
			{
				clEngine.scrollFactor += 5f * Time.deltaTime;
				if( clEngine.scrollFactor >= this.scrollFactorBackup ) {
					clEngine.scrollFactor = this.scrollFactorBackup;
					this.slowMotionState = -1; // No more slow-motion
				}
			}
			break;
		}
	}
	
	// Update is called once per frame
	private void Update() {
		// The dev override is applied every frame, even while disabled or paused, and before any
		// slow-motion change.
		if( this.allowScrollFactorManipulator ) {
			clEngine.scrollFactor = scrollFactorManipulator;
		}
	
		if( this.pEnabled && !clGameData.pGame.pPaused ) {
			switch( currentState )
			{
				// Runs once, in the first enabled and unpaused Update, so the Init calls happen
				// after every Start.
				case STATE_INIT:
				{
					this.enemyFactory.Init();
					this.jumper.Init();
					this.precision.Init();
					this.enemyDispenser.Init();
					this.theInterface.Init();

					this.elapsedTime = 0f;

					currentState = STATE_START_GAME;
				}
				break;
		
				case STATE_START_GAME:
				{
					// This tiny delay fixes awkward frame around the first character displaying errada frame animation
					this.elapsedTime += Time.deltaTime;
					if( this.elapsedTime >= 0.25f ) {
						this.elapsedTime = 0f;
						currentState = STATE_IDLE;
					}
				}
				break;
			
				case STATE_IDLE:
				{
					this.jumper.Process();
					this.enemyFactory.Process();
					this.enemyDispenser.Process();
					this.ProcessSlowDown();
					
					// Game over is checked only in IDLE. Moving to DEAD makes mEventPlayerGameOver
					// fire once, while the jumper, enemies and slow motion keep running in DEAD.
					if( clIdleManager.GetInstance().triggerGameOver ) {
						if( dumData ) {
							Debug.Log( "ENGINE: GAME OVER!" );
						}

						this.FinishObjects();
						currentState = STATE_DEAD;
						clGameRefs.pHUD.pObject.SetActive( false );
						clGameRefs.pGameManager.mEventPlayerGameOver();
					} else if( this.requestStateManageFlag ) {
						this.EnterManageState();
					}
				}
				break;
			
				case STATE_MANAGE:
				{
				}
				break;
			
				case STATE_DEAD:
				{
					this.jumper.Process();
					this.enemyFactory.Process();
					this.enemyDispenser.Process();
					this.ProcessSlowDown();
				}
				break;
			}
		}
	}
}
