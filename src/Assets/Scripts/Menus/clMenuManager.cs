using UnityEngine;

using UnityEngine.SocialPlatforms;

public class clMenuManager : MonoBehaviour
{
    //path files to the various submenu prefabs
    public const string cPREFAB_SUB_MENUS_PATH = "Menus/SubMenus/";

    public const int SUB_IDX_NONE = -1;
    public const int SUB_IDX_MAIN_MENU = 0;
    public const int SUB_IDX_OPTIONS = 1;
    public const int SUB_IDX_GAME_OVER = 2;
    public const int SUB_IDX_TUTORIAL = 3;
    public const int SUB_IDX_PAUSE = 4;
    public const int SUB_IDX_SHOP = 5;
    public const int SUB_IDX_MISSIONS = 6;

    public enum STATE
    {
        NOT_INITIALIZED  = 0,
        INITIALIZE       = 1,
        IDLE             = 2,
        TRANSITION_OUT   = 3,
        TRANSITION_IN    = 4,
        OFFLINE          = 5,
        WAITING          = 6,		// Wait for animation to finish
    };

    //singleton instance
    static clMenuManager instance = null;

    public STATE pCurrentState;

    public int initializationMenuIndex;
    public string[] pSubMenus;
    public int activeSubMenuIndex;
    public int previousSubMenuIndex;
    public clSubMenu pSubMenu;
    public GameObject SubMenuShadowPrefab;
    public clPopupManager pPopupManager;
    public Camera pMenuCameraObject;
    int requestedMenuIndexBuffer;
	bool requestedClearMenus;
	public struct stIdleStateTasks
	{
        public float elapsedTime;

        public bool newsfeedDone;

        public void ResetSystem()
        {
            elapsedTime = 0;
            newsfeedDone = false;
		}
	};

    const float TIME_TO_DELETE_OLD_SUB_MENU_DELAY = 0.5f;

    bool requestedDisableMenuCamera;
    float cameraDisableRequestElapsedTime;

    void Awake ()
    {
        clNotificationCenter.AddObserver(this, "NTF_GO_PREVIOUS");
        clNotificationCenter.AddObserver(this, "NTF_GO_MAIN_MENU");
        clNotificationCenter.AddObserver(this, "NTF_CLEAR_ALL_MENUS");
        clNotificationCenter.AddObserver(this, "NTF_NEWSFEED_RESULT");

        clGameRefs.pMenuManager = this;

        instance = this;
    }

    public static clMenuManager GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// this has to be called from the clMainMenuController
    /// After the clMainMenuController has been initialized.
    /// </summary>
    public void Initialize()
    {
        if (pPopupManager == null)
        {
            Debug.Log("ERROR: PopupManager not assigned!");
        }

        //check subMenu prefabs path was set correctly
        for (int i = 0; i < pSubMenus.Length;++i )
        {
            if (pSubMenus[i] == null)
            {
               Debug.Log("ERROR: Sub menu not assigned. Check the submenus array on the MenuManager prefab.");     
            }
        }

        pCurrentState = STATE.INITIALIZE;
    }

	// Use this for initialization
	void Start () 
    {
        pCurrentState = STATE.NOT_INITIALIZED;
	}

    void Update()
    {
        switch (pCurrentState)
        {
            case STATE.INITIALIZE:
                {
                    pPopupManager.Initialize();
                    
                    requestedClearMenus = false;
					activeSubMenuIndex = SUB_IDX_NONE;
                    previousSubMenuIndex = SUB_IDX_NONE;

                    requestedDisableMenuCamera = false;
                    cameraDisableRequestElapsedTime = 0;

                    RequestMenuIndex(initializationMenuIndex);

                    pCurrentState = STATE.IDLE;
                    break;
                }
                
            case STATE.TRANSITION_IN:
                    activeSubMenuIndex = requestedMenuIndexBuffer;
                    requestedMenuIndexBuffer = SUB_IDX_NONE;

                    pCurrentState = STATE.IDLE;
                break;

            case STATE.TRANSITION_OUT:

                if (requestedClearMenus)
                {
                    requestedClearMenus = false;

                    previousSubMenuIndex = activeSubMenuIndex;
                    activeSubMenuIndex = SUB_IDX_NONE;

                    if (pSubMenu != null)
                    {
                        DestroyObject(pSubMenu.gameObject, TIME_TO_DELETE_OLD_SUB_MENU_DELAY);
                    }
                    pSubMenu = null;
                    pCurrentState = STATE.OFFLINE;

                }
                else
                {
                    previousSubMenuIndex = activeSubMenuIndex;

                    if (pSubMenu != null)
                    {
                        DestroyObject(pSubMenu.gameObject, TIME_TO_DELETE_OLD_SUB_MENU_DELAY);
                    }
                    pSubMenu = null;

                    string prefabPath = cPREFAB_SUB_MENUS_PATH + pSubMenus[requestedMenuIndexBuffer];

                    Object prefab = Resources.Load(prefabPath);
                    GameObject newMenuObj = prefab != null ? Instantiate(prefab) as GameObject : null;

                    if (newMenuObj != null)
                    {
                        pSubMenu = newMenuObj.GetComponent<clSubMenu>();
                        if (pSubMenu == null)
                        {
                            Debug.Log("ERROR: unable to retrieve submenu component class: " + newMenuObj);
                        }
                        else
                        {
                            pSubMenu.SpringInComponents();
                            pSubMenu.RegisterObservers();
                        }

                        newMenuObj.transform.parent = gameObject.transform;
                    }
                    else
                    {
                        Debug.Log("Unable to transition in requested sub menu with index: " + requestedMenuIndexBuffer);
                        return;
                    }

                    pCurrentState = STATE.TRANSITION_IN;
                }


                break;


            case STATE.IDLE:

                //Are we suppose to clear out all the menus?
                if (requestedClearMenus)
                {
                    //is a menu currently active?
                    if (activeSubMenuIndex != SUB_IDX_NONE)
                    {
                        if (pSubMenu != null)
                        {
                            pSubMenu.SpringOutComponents();
                            pSubMenu.UnRegisterObservers();
                        }
                        else
                        {
                            Debug.Log("Request to clear menu has failed beacuse there is no submenu object instantiated!");
                        }

                        pCurrentState = STATE.TRANSITION_OUT;
                    }
                    else
                    {
                        requestedClearMenus = false;
                    }
                }
                else if (requestedMenuIndexBuffer != SUB_IDX_NONE)
                {

                    if (requestedMenuIndexBuffer != activeSubMenuIndex)
                    {

                        if (activeSubMenuIndex == SUB_IDX_NONE)
                        {
							string prefabPath = cPREFAB_SUB_MENUS_PATH + pSubMenus[requestedMenuIndexBuffer];

							Object prefab = Resources.Load(prefabPath);
							GameObject newMenuObj = prefab != null ? Instantiate(prefab) as GameObject : null;

                            if (newMenuObj != null)
                            {
                                pSubMenu = newMenuObj.GetComponent<clSubMenu>();
                                newMenuObj.transform.parent = gameObject.transform;
                            }
                            else
                            {
                                Debug.Log("Unable to instantiate requested sub menu with index: " + requestedMenuIndexBuffer);
                                return;
                            }

                            if (pSubMenu != null)
                            {
                                pSubMenu.SpringInComponents();
                                pSubMenu.RegisterObservers();
                            }
                            else
                            {
                                Debug.Log("Unable to retrieve subMenu component from subMenu prefab: " + newMenuObj.name);
                            }

                            pCurrentState = STATE.TRANSITION_IN;
                            
                        }
                        else
                        {
                            if (pSubMenu != null)
                            {
                                pSubMenu.SpringOutComponents();
                                pSubMenu.UnRegisterObservers();
                            }
                            else
                            {
                                Debug.Log("ERROR: failed to transition out the current subMenu because it's null!");
                            }

                            pCurrentState = STATE.TRANSITION_OUT;

                        }
                       

                    }
                    else
                    {
                        //no change really.
                        requestedMenuIndexBuffer = SUB_IDX_NONE;
                    }

                }
                    break;



            case STATE.OFFLINE:
                    
                break;

            case STATE.WAITING:

                break;
        }
    }

    public bool IsMenuIdle()
    {
        if (pCurrentState == STATE.IDLE || pCurrentState == STATE.OFFLINE)
            return true;

        return false;
    }

	public void RequestMenuIndex(int menuIdx)
	{
        if (pCurrentState == STATE.OFFLINE)
        {
            pCurrentState = STATE.IDLE;
        }

        requestedDisableMenuCamera = false;

        requestedClearMenus = false;
		requestedMenuIndexBuffer = menuIdx;
	}

	public void RequestClearMenu()
	{
		requestedClearMenus = true;
	}

    public void RequestEnableMenuCamera()
    {
    }

    public void RequestDisableMenuCamera()
    {
    }

    //Allows the game to return to the main menu from outside the clMenuManager class.
    public void NTF_GO_MAIN_MENU()
    {
        RequestMenuIndex(SUB_IDX_MAIN_MENU);
    }

    public void NTF_GO_PREVIOUS()
    {
        RequestMenuIndex(previousSubMenuIndex);
    }

    public void IOS_MSG_SHARE_COMPLETED(string msg)
    {
        clNotificationCenter.PostNotification(this, "NTF_HIGH_SCORE_SHARE_COMPLETE");
    }

    public void IOS_MSG_SHARE_FAILED(string msg)
    {
        clNotificationCenter.PostNotification(this, "NTF_HIGH_SCORE_SHARE_FAILED");
    }

    public void NTF_NEWSFEED_RESULT(clNotification n)
    {
        int result = (int)n.pData[clPopupManager.HASH_RESULT];

        switch (result)
        {
            case (int)clNewsManager.STATE.STATE_OK:
            {
                string url = clGameRefs.pNewsManager.pStoreURL;

                Application.OpenURL(url);

                break;
            }

            case (int)clNewsManager.STATE.STATE_ERROR:
            {
                break;
            }
        }
    }
}
