/*
 * A debug submenu drawn with Unity's immediate-mode GUI. The spring methods move the main pivot
 * and attach or remove a shadow, and the back-button notification clears the menu. `OnGUI` draws a
 * close toggle and a two-page toolbar, then the selected page. Every page button only writes a log
 * line. `ExecuteInEditMode` makes `OnGUI` run in the editor outside play mode as well.
 */
using UnityEngine;

//========================================================================================
//========================================================================================
// Class Definition
//
// NOTE: THIS IS A SUBMENU
 [ExecuteInEditMode]
public class clSubDebugConsole : clSubMenu
{
    public clMenuPositionComponent pMainPivot;

    public int toolbarInt;
    /// <summary>
    /// `toolbarInt` indexes this list: 0 draws the default page and 1 the metadata page. Any other
    /// value draws no page.
    /// </summary>
    public string[] toolbarStrings = new string[] { "Default", "MetaData" };
    /// <summary>
    /// Works as a one-shot button: once ticked, `OnGUI` clears the menu and unticks it in the same
    /// pass.
    /// </summary>
    bool toggleCloseOnCommand = false;

    /// <summary>
    /// These static flags only appear in button labels. Nothing in this class changes them.
    /// </summary>
    static bool cameraFxState = true;
    static bool backgroundParticlesState = true;
    static bool fogState = true;

    public Vector2 metadataSelectScrollPosition;
    public string[] metaDataStrings = new string[] { "Option 1", "Option 2", "Option 3", "Option 4", "Option 5", "Option 6", "Option 7", "Option 8" };
    /// <summary>
    /// Static, so the selection is shared by every instance and survives between openings. It must
    /// stay below metaDataStrings.Length, because both labels index the list with it.
    /// </summary>
    public static int metaDataIndexSelector;
    public Vector2 currentMetadataSelectScrollPosition;


    //========================================================================================
    //========================================================================================
    // SubMenu Mandatory Interface Implementation
    //========================================================================================
    //========================================================================================
    void Start() { }

    // -----------------------------------------------
    public override void SpringInComponents()
    {
        // Showing moves the pivot in and adds the shadow. `SpringOutComponents` undoes both in the
        // same order.
        pMainPivot.SpringToShowingPosition(0);
        AttachShadow();
    }

    public override void SpringOutComponents()
    {
        pMainPivot.SpringToHiddenPosition(0);
        RemoveShadow();
    }

    // -----------------------------------------------
    public override void RegisterObservers()
    {
        base.RegisterObservers();
        // Registered under the same name as the public method NTF_BTN_BACK below.
        // `UnRegisterObservers` must remove it so a hidden console no longer reacts to back.
        clNotificationCenter.AddObserver(this, "NTF_BTN_BACK");
    }

    public override void UnRegisterObservers()
    {
        base.UnRegisterObservers();
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_BACK");    
    }

    //========================================================================================
    //========================================================================================
    // GUI Implementation
    //========================================================================================
    //========================================================================================
    public void ToolBarDefault()
    {
        GUILayout.Label("FX");
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Camera FX: " + cameraFxState))
        {
            Debug.Log("Camera FX");
        }

        if (GUILayout.Button("Background Particles: " + backgroundParticlesState))
        {
            Debug.Log("Background Particles");
        }

        if (GUILayout.Button("Fog: " + fogState))
        {
            Debug.Log("Fog");
        }

        GUILayout.EndHorizontal();

        GUILayout.Label("SECTION B");
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Function 1"))
        {
            Debug.Log("Function 1");
        }

        if (GUILayout.Button("Function 2"))
        {
            Debug.Log("Function 2");
        }

        if (GUILayout.Button("Function 3"))
        {
            Debug.Log("Function 3");
        }
        GUILayout.EndHorizontal();


        // Despite its label, this button only logs. No profile is touched.
        if (GUILayout.Button("DELETE PROFILES"))
        {
            Debug.Log("DELETE PROFILES");
        }
    }

    void ToolBarMetaData()
    {
       GUILayout.Label("Select Meta data:");
        // The scroll position is kept in a field so that scrolling persists across `OnGUI` calls.
        // The view is fixed at 400 by 300 pixels.
        metadataSelectScrollPosition = GUILayout.BeginScrollView(metadataSelectScrollPosition, GUILayout.Width(400f), GUILayout.Height(300f));
        // Eight options in 3 columns make three rows. The returned index is the new selection.
        metaDataIndexSelector = GUILayout.SelectionGrid(metaDataIndexSelector, metaDataStrings, 3);
        GUILayout.EndScrollView();

        GUILayout.Label("Meta data Operations");
        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Execute Option"))
        {
            Debug.Log("Meta data option : " + metaDataStrings[metaDataIndexSelector]);
        }
        GUILayout.EndHorizontal();

        GUILayout.Label("Current Meta data: " + metaDataStrings[metaDataIndexSelector]);
    }
       
    void OnGUI()
    {
        // Unity can call `OnGUI` several times a frame for layout and repaint, so these controls
        // must be drawn in the same order on every call.
        toggleCloseOnCommand = GUILayout.Toggle(toggleCloseOnCommand, "Close on Command");
        toolbarInt = GUILayout.Toolbar(toolbarInt, toolbarStrings);

        switch (toolbarInt)
        {
            case 0:
                ToolBarDefault();
                break;

            case 1:
                ToolBarMetaData();
                break;
        }

        if (toggleCloseOnCommand)
        {
            toggleCloseOnCommand = false;
            // Clearing goes through clMenuManager.GetInstance() here, while the back notification
            // uses clGameRefs.pMenuManager.
            clMenuManager.GetInstance().RequestClearMenu();
        }

    }



    //========================================================================================
    //========================================================================================
    // Notification Implementation
    //========================================================================================
    //========================================================================================
    public void NTF_BTN_BACK()
    {
        // Called for the back notification registered in `RegisterObservers`. It clears the whole
        // menu rather than stepping back one level.
        clGameRefs.pMenuManager.RequestClearMenu();
    }
}
