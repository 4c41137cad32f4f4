/*
 * Runs the game-over panel. Start saves the profile, reads the score and shop token count, and
 * seeds a target and a starting display value for each field. Update then runs a state machine: it
 * waits for the main pivot to stop moving, then counts each nonzero field up to its target in a
 * few timed steps. Separately from that animation, the buttons stay locked until the menu manager
 * reports idle and no fire button or touch is held, and then they are unlocked once. The button
 * handlers jump any running count-up to its final values before leaving the menu or opening the
 * leaderboard.
 */
using UnityEngine;

public class clSubGameOver : clSubMenu
{
    // data label identifiers
    public const int DV_LEVEL_SCORE  = 0;
    public const int DV_TOTAL_SCORE  = 1;    
    public const int DV_TOTAL_STARS  = 2;
    
    /// <summary>
    /// Number of fields. The DV_* indexes above address pDataDesc, pDataValues, dataTargetValues
    /// and dataBufferValues alike, so each of those arrays needs at least this many entries in this
    /// order.
    /// </summary>
    public const int DATA_FIELD_COUNT = 3;

    // Increment steps for the data values per field
    // This is the level of detail for the increments. The higher the slower it will continue and appear
    // but it will appear though smoother.
    private const int INCREMENT_STEPS_PER_FIELD = 5;
    
    // Delay per increment step (this number diveded in the calculated steps will give the total per field)
    private const float INCREMENT_DELAY_PER_STEP = 0.016f;                                                                
   
    // state control
    private const int STATE_WAIT_STOP_MOVING           = 0;
    
    /// <summary>
    /// Must stay exactly one above STATE_WAIT_STOP_MOVING, because Update leaves the waiting state
    /// with currentState++.
    /// </summary>
    private const int STATE_SETUP_NEXT_BANG_FIELD      = 1;    
    private const int STATE_BANG_FIELD                 = 2;
    
    /// <summary>
    /// Reached once no field is left to count; Update passes straight through it to STATE_IDLE on
    /// the next frame.
    /// </summary>
    private const int STATE_BANG_OVER                  = 30;
    
    /// <summary>
    /// CutTheCrap treats this value as "already finished" and does nothing when it is set.
    /// </summary>
    private const int STATE_IDLE                       = 40;                
    
    [Header("Data")]
    public TextMesh[] pDataDesc;    
    public TextMesh[] pDataValues;           
    
    [Header("State control")]
    public int       currentState;
    /// <summary>
    /// It is -1 before the first field, then holds the field being counted; reaching
    /// DATA_FIELD_COUNT ends the count-up.
    /// </summary>
    public int       currentFieldIndex;
    /// <summary>
    /// Set once the buttons have been unlocked, so Update stops checking input for them.
    /// </summary>
    public bool      hasEnabledButton;
    
    [Header("Pivots")]
    public clMenuPositionComponent pMainPivot;        
    public Transform dataPivotTransform;
    
    /// The transform to raycast to
    public Transform currencyPivot;
    
    [Header("Sprite Renderers")]
    public SpriteRenderer currencySprite;      
          
    [Header("Touch Componenets")]        
    public clMenuTouchComponent[] buttonsToActivateArray;    
             
    // temp data
    private struct stScore
    {
        public int   pPrevious;
        public int   pCurrent;        
	    public int   pBest;
		public bool  pNewBest;	
    }
    
    /// <summary>
    /// Filled by mGetScore in Start. pPrevious is read only to start the best-score field from the
    /// old best when pNewBest is set.
    /// </summary>
    private stScore pScore;   
    /// <summary>
    /// Final value each field counts up to.
    /// </summary>
    private int[]   dataTargetValues;
    /// <summary>
    /// Values shown while counting; STATE_BANG_FIELD adds to them until they reach the targets.
    /// </summary>
    private int[]   dataBufferValues;         
    
    /// <summary>
    /// Step size for the field being counted: target / INCREMENT_STEPS_PER_FIELD, raised to 1 if
    /// that division gives 0.
    /// </summary>
    private int    currentFieldIncrementAmmount;     
    /// <summary>
    /// Time since the last step. It is reset to zero on each step rather than reduced, so at most
    /// one step happens per frame.
    /// </summary>
    private float  incrementElapsedTime;        
    
    private bool   soundCounterFlipState;        
    private float  elapsedTime;              

    public static int oldStarCount;    
    
    void Start()
    {
      // Buttons start locked with this flag false; the input check at the end of Update unlocks
      // them later.
      hasEnabledButton = false;
      
      // initial lock
      for(int i=0; i<buttonsToActivateArray.Length; i++)
      {
    	buttonsToActivateArray[i].SetInputEnabled(false);    
      }    
        
      // set the data name descriptors
      pDataDesc[DV_LEVEL_SCORE].text = clLocStrings.cLST_SUB_GAME_OVER_DESC_SCORE[clGameData.pLocalization.pLanguageIdx];
      pDataDesc[DV_TOTAL_SCORE].text = clLocStrings.cLST_SUB_GAME_OVER_DESC_BEST[clGameData.pLocalization.pLanguageIdx]; 
      
      elapsedTime = 0.0f;            
    
      // create the display values
      dataTargetValues = new int[DATA_FIELD_COUNT];        
      dataBufferValues = new int[DATA_FIELD_COUNT];      
      
      // save the current game
      clGameRefs.pProfileManager.mSaveData();     
     
      // obtain score
      clGameRefs.pProfileManager.mGetScore(ref pScore.pPrevious, ref pScore.pCurrent,  ref pScore.pBest, ref pScore.pNewBest);      
      
      // Targets are this run's score, the best score and the shop token count, in DV_* order.
      dataTargetValues[DV_LEVEL_SCORE] = pScore.pCurrent;
      
      dataTargetValues[DV_TOTAL_SCORE] = pScore.pBest;     

      dataTargetValues[DV_TOTAL_STARS] = (int)clGameRefs.pProfileManager.mGetShopTokens();      
 
      // reset fields
      ResetValueFields();  

      // prepare the doble so it will animate right
      if(pScore.pNewBest)
      {
        // On a new best, the best-score field starts from the previous best and counts up to the
        // new one. For example, previous 100 and best 150 show 100, then 130, then 160 clamped to
        // 150. Otherwise the field starts at its target, so its count-up is one clamped step.
        dataBufferValues[DV_TOTAL_SCORE] = pScore.pPrevious;
        pDataValues[DV_TOTAL_SCORE].text = clAuxFunctions.mFormatValue(pScore.pPrevious);      
      }
      else
      {
        dataBufferValues[DV_TOTAL_SCORE]  = pScore.pBest;
        pDataValues[DV_TOTAL_SCORE].text = clAuxFunctions.mFormatValue(pScore.pBest);
      }
            
      // The token field also starts at its target, so UpdatePlayerCurrency shows the full count at
      // once and its count-up clamps in a single step.
      dataBufferValues[DV_TOTAL_STARS] = (int)clGameRefs.pProfileManager.mGetShopTokens();         
      
      UpdatePlayerCurrency();
      
      // set the starting state
      currentState = STATE_WAIT_STOP_MOVING;     
    }
    
    // reset fields
    private void ResetValueFields()
    {
      // Zeros every buffer and shows "0", so the score field counts up from an empty display.
      // Start then overwrites the best-score and token buffers.
      for(int i=0; i<DATA_FIELD_COUNT; i++)
      {
        dataBufferValues[i] = 0;
        pDataValues[i].text = dataBufferValues[i].ToString();      
      }    
    }  
       
    void Update()
    {               
      switch(currentState)
      {
        case STATE_WAIT_STOP_MOVING:          
           // Counting waits until the panel's spring-in motion settles. The index starts at -1
           // because the setup state increments it before use.
           if(pMainPivot.IsIdle())
           {
             currentFieldIndex = -1;
             currentState++;
           }
      break;
      
      // setup values to pass to the bang field state
      case STATE_SETUP_NEXT_BANG_FIELD:      
          
          currentFieldIndex++;                                      
          
          // Skips fields whose target is zero, so such a field is not animated and keeps the text
          // set in Start. The loop ends when a nonzero target is found, when the index passes
          // DATA_FIELD_COUNT, or when the counter guard trips.
          int antiLoopConter = 0;
         
          // find the next field with a number in it the are draw it            
          while(true)
          {
            antiLoopConter++;
            if(currentFieldIndex >= DATA_FIELD_COUNT)
            {
              break;
            }
            
            if(dataTargetValues[currentFieldIndex] != 0)
            {
              break;          
            }
            
            currentFieldIndex++;                                                  
            
            if(antiLoopConter > 500)                        
            {
              Debug.Log("WARNING: Loop prevent trigger! Something is wrong...");
              break;            
            }
          }
          
          
          // For a valid field, its label and value scalers get ScaleIn and the timed count-up
          // begins. When no field is left, the state moves to STATE_BANG_OVER.
          if(currentFieldIndex < DATA_FIELD_COUNT)
          {
            // start the field animation now
            if(pDataDesc[currentFieldIndex] != null)
            {
              clMenuScaler scalerDesc = pDataDesc[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
              if(scalerDesc != null)
              {                                           
                scalerDesc.ScaleIn(false);
              }
            }
            
            // make sure the value is hidden
            if(pDataValues[currentFieldIndex] != null)
            {
              clMenuScaler scalerValue = pDataValues[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
              if(scalerValue != null)
              {                                           
                scalerValue.ScaleIn(false);
              }
            }
           
            // Integer division gives about INCREMENT_STEPS_PER_FIELD steps. Target 23 gives 4 per
            // step: 0, 4, 8, 12, 16, 20, then 24 clamped to 23 on the sixth step. Targets below 5
            // divide to 0 and are raised to 1, so target 3 takes three steps.
            currentFieldIncrementAmmount = dataTargetValues[currentFieldIndex] / INCREMENT_STEPS_PER_FIELD;
            
            if(currentFieldIncrementAmmount <= 0)
            {
              currentFieldIncrementAmmount = 1;
            }            
            
            incrementElapsedTime = 0.0f;
                            
            currentState = STATE_BANG_FIELD;

          }
          else    // there are no more fields, proceed to the final state
          {
            currentState = STATE_BANG_OVER;          
          }
      break;  
      
      // animate the bang for the current field      
      case STATE_BANG_FIELD:            
         // One step happens each time more than INCREMENT_DELAY_PER_STEP has built up. At about 60
         // frames per second that is roughly every frame, so a six-step field takes about a tenth
         // of a second.
         incrementElapsedTime += Time.deltaTime;
         
         if(incrementElapsedTime > INCREMENT_DELAY_PER_STEP)           
         {      
                         
           soundCounterFlipState = !soundCounterFlipState;
           
           incrementElapsedTime = 0.0f;
           
           dataBufferValues[currentFieldIndex] += currentFieldIncrementAmmount;               
           
           // Overshoot is clamped to the exact target. The field's label gets ScaleOut, its value
           // gets SetScaledOut, and control returns to setup for the next nonzero field.
           if(dataBufferValues[currentFieldIndex] >= dataTargetValues[currentFieldIndex])
           {
             dataBufferValues[currentFieldIndex] = dataTargetValues[currentFieldIndex];
             
             // verify what item we are animating here to see if we need to animate the entire description
             // as well                      
             
             if(pDataDesc[currentFieldIndex] != null)
             {
               clMenuScaler scalerDesc = pDataDesc[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
               if(scalerDesc != null)
               {                                           
                 scalerDesc.ScaleOut(false);
               }
             }            
 
             if(pDataValues[currentFieldIndex] != null)
             {
               clMenuScaler scalerValue = pDataValues[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
               if(scalerValue != null)
               {                                           
                 scalerValue.SetScaledOut();               
               }
             }
             
             // setup to the next field
             currentState = STATE_SETUP_NEXT_BANG_FIELD;
           }

           // The text is rewritten on every step, including the final clamped one, so the last
           // value shown equals the target.
           if(currentFieldIndex == DV_TOTAL_STARS)
           {
             pDataValues[currentFieldIndex].text = clAuxFunctions.mFormatValue(dataBufferValues[currentFieldIndex]) + string.Empty;
           }
           else
           {  
             pDataValues[currentFieldIndex].text = clAuxFunctions.mFormatValue(dataBufferValues[currentFieldIndex]);         
           }
         }                 
      break;
                       
      case STATE_BANG_OVER:                          
        currentState = STATE_IDLE;
      break;
      case STATE_IDLE:            
      
      break;       
      }
      
      
      // verify if this submenu can now let user input, immediately raise the buttons back up unless:
      // fire1 is pressed or
      // a touch is possibly detected
      if(!this.hasEnabledButton)
      {
        // verify if the menu manager deems this submenu as idle
        if(clGameRefs.pMenuManager.IsMenuIdle())
        {        
           // Unlocks only on a frame with no held Fire1 on desktop and no active touch, holding
           // off while input from before the panel appeared is still down. This check runs every
           // frame, whatever state the count-up is in.
           bool buttonLock = false;
           
           if(SystemInfo.deviceType == DeviceType.Desktop)
           {
             // read if fire1 is being pressed           
             if(Input.GetButton("Fire1"))
             {
               buttonLock = true;
             }
           }
           
           if(Input.touchCount > 0)
           {
             buttonLock = true;           
           }
           
           if(!buttonLock)
           {
             for(int i=0; i<buttonsToActivateArray.Length; i++)
             {          
               buttonsToActivateArray[i].SetInputEnabled(true);
             }           
             
             this.hasEnabledButton = true;             
           }
        }
      }       
    }    
    
    /// <summary>
    /// Delay 0, so the panel starts moving at once; the count-up waits for this motion to end
    /// through IsIdle.
    /// </summary>
    public override void SpringInComponents()
    {
      pMainPivot.SpringToShowingPosition(0);            
    }
    
    public override void SpringOutComponents() 
    {
      pMainPivot.SpringToHiddenPosition(0);                
    }    
    
    /// <summary>
    /// UnRegisterObservers removes the same six names, and the two lists need to stay paired.
    /// </summary>
    public override void RegisterObservers()
	  {
		  // call the base class version
		  base.RegisterObservers();	     

		  // attach observers       
      clNotificationCenter.AddObserver(this, "NTF_GO_MENU_BTN");      
      clNotificationCenter.AddObserver(this, "NTF_TRY_AGAIN_BTN");      
		  clNotificationCenter.AddObserver(this, "NTF_GAME_CENTER");		  
		  clNotificationCenter.AddObserver(this, "NTF_GO_SHOP_BTN");		  
		  clNotificationCenter.AddObserver(this, "NTF_FACE_LIKE");		  
		  clNotificationCenter.AddObserver(this, "NTF_BTN_RATE_APP");		  
	  }
      
    
    public override void UnRegisterObservers()
    {
      // call the base class version
      base.UnRegisterObservers();	     
        
		  // unattach observers
      clNotificationCenter.RemoveObserver(this, "NTF_GO_MENU_BTN");        
      clNotificationCenter.RemoveObserver(this, "NTF_TRY_AGAIN_BTN");             
		  clNotificationCenter.RemoveObserver(this, "NTF_GAME_CENTER");    
		  clNotificationCenter.RemoveObserver(this, "NTF_GO_SHOP_BTN");
		  clNotificationCenter.RemoveObserver(this, "NTF_FACE_LIKE");
		  clNotificationCenter.RemoveObserver(this, "NTF_BTN_RATE_APP");         
    }      
    
    
    
    // cut all animations and lock buttons
    void CutTheCrap()
    {
      // Does nothing once idle. Otherwise it stops the count-up, puts every field's label and
      // value in its scaled-out state and writes the target values, so a button pressed
      // mid-animation leaves the final numbers on screen.
      if(currentState != STATE_IDLE)
      {
        currentState = STATE_IDLE;
        
        // cut animations
        for(int i=0; i<DATA_FIELD_COUNT; i++)
        {
          // make sure all items are visible
          if(pDataDesc[i] != null)
          {
            clMenuScaler scalerDesc = pDataDesc[i].gameObject.GetComponent<clMenuScaler>();
            if(scalerDesc != null)
            {                                           
              scalerDesc.ScaleOut(false);
            }
          }
          
          if(pDataValues[i] != null)
          {
            clMenuScaler scalerValue = pDataValues[i].gameObject.GetComponent<clMenuScaler>();
            if(scalerValue != null)
            {                                           
              scalerValue.SetScaledOut();               
            }
          }
          // show up target values
          pDataValues[i].text = clAuxFunctions.mFormatValue(dataTargetValues[i]);        
        }
      }    
    }           

    /// <summary>
    /// Writes the live token count straight into the token field, bypassing dataBufferValues.
    /// </summary>
    private void UpdatePlayerCurrency()
    {
      // update the field      
      pDataValues[DV_TOTAL_STARS].text = clAuxFunctions.mFormatValue(clGameRefs.pProfileManager.mGetShopTokens());
    }     
        
    /// <summary>
    /// Locks every button. Once hasEnabledButton is set, Update never unlocks them again.
    /// </summary>
    public void DisableButtons()
    {
      for(int i=0; i<buttonsToActivateArray.Length; i++)
      {
        buttonsToActivateArray[i].SetInputEnabled(false);    
      }        
    }
    
    /// <summary>
    /// Locks input and finalises the display, then clears the menu and passes the main-menu event
    /// to the game manager.
    /// </summary>
    public void NTF_GO_MENU_BTN()
    {    
      DisableButtons();    
      CutTheCrap();  
      clGameRefs.pMenuManager.RequestClearMenu();                      
      clGameRefs.pGameManager.mEventGameOverBtMainMenu();                  
    }
    
    /// <summary>
    /// Finalises the display, clears the menu and passes the play-again event to the game manager.
    /// </summary>
    public void NTF_TRY_AGAIN_BTN()
    {    
      CutTheCrap();          
	  clGameRefs.pMenuManager.RequestClearMenu();
      clGameRefs.pGameManager.mEventGameOverBtPlayAgain();            
    }       

	  /// <summary>
	  /// Finalises the count-up before showing the leaderboard; the menu is not cleared here.
	  /// </summary>
	  public void NTF_GAME_CENTER()
	  {	     
      CutTheCrap();          		  
		  clGameCenterWrapper.pInstance.mShowLeaderboard();
	  }           
}
