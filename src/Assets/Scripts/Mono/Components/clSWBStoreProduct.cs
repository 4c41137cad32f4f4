/*
 * One product tile in a swipeable shop list. `SetParameters` records the tile's index and product,
 * reads the saved purchase state, and tags the touch component with both numbers. It then hides
 * every state pivot, spawns a rotating stone preview, clears the selection, and lets
 * `SetPurchased` show the pivots and cost text for the product's category from
 * clSubShop.cProductMetaData. `RefreshCost` and `RefreshIAPstate` redo only the special and
 * ultimate parts when jump points or store purchases change. `SetSelected` swaps the selector
 * color taken from the clSubShop instance.
 */
using UnityEngine;
using TMPro;


public class clSWBStoreProduct : clSwipeControlBlock
{
    //========================================================================================
    //========================================================================================
    // Attributes
    //========================================================================================
    //========================================================================================

    //----------------------------------------------------------------------
    // Swipe Control support
    [Header("Swipe Control")]
    public int swipeBlockIndex;
	/// <summary>
	/// Declared for swipe-control support, but nothing in this class assigns or reads it.
	/// </summary>
	public clSwipeControl parentSwipeControl;

    //----------------------------------------------------------------------
    // Touch Components
    [Header("Components")]
    public clMenuTouchComponent touchComponent;

    //----------------------------------------------------------------------
    // Text components
    [Header("Text")]
    public TextMeshPro txtRegularCost;
    public TextMeshPro txtSpecialCost;
    public TextMeshPro txtUltimateCost;
    public TextMeshPro txtPowerDesc;

    //----------------------------------------------------------------------
    // Renderers and Colors
    [Header("Renderers")]
    public SpriteRenderer shopSelector;
    public SpriteRenderer categoryBase;

    //----------------------------------------------------------------------
    // Ball State Pivots
    [Header("Pivots")]
    public GameObject notPurchasedPivot;
    public GameObject purchasedPivot;
    public GameObject playerPivot;
    public GameObject sharePivot;
    public GameObject categoryPivot;
    public GameObject progressPurchasePivot;
    public GameObject regularPurchasePivot;
    public GameObject specialPurchasePivot;
    public GameObject ultimatePurchasePivot;
    public GameObject challengePurchasePivot;
    public GameObject videoPurchasePivot;
    public GameObject facebookPurchasePivot;
    public GameObject instagramPurchasePivot;
    public GameObject socialPurchasesPivot;

    //----------------------------------------------------------------------
    [Header("Sprites")]
    public Sprite sprPurchaseButtonOrange;
    public Sprite sprPurchaseButtonBlue;
    public Sprite sprPurchaseButtonGrey;

    public Sprite sprCategoryRegular;
    public Sprite sprCategorySpecial;
    public Sprite sprCategoryUltimate;

    [Header("Colors")]
    public Color32 colorRegular;
    public Color32 colorSpecial;
    public Color32 colorUltimate;

    //----------------------------------------------------------------------
    // Stone parameters
    [Header("Product")]
    public int productID;
    public bool purchased;
    public bool selected;


    //========================================================================================
    //========================================================================================
    // STORE BLOCK AREA
    //========================================================================================
    //========================================================================================
    public void SetParameters(int aSwipeblockIndex, int aProductID)
    {
        // The public entry point for building a tile. It can be called on a fresh tile at any
        // time.
        SetBlockParameters(aSwipeblockIndex, aProductID);
    }

    //========================================================================================
    //========================================================================================
    // Setup Functions
    //========================================================================================
    //========================================================================================
    void SetBlockParameters(int aSwipeblockIndex, int aProductID)
    {
        //-----------------------------------------------
        // System variables
        swipeBlockIndex = aSwipeblockIndex;
        productID = aProductID;

        // The saved purchase state from the profile decides which pivots `SetPurchased` shows.
        purchased = clGameRefs.pProfileManager.mGetShopPurchaseState(aProductID);  // can query profile
        selected = false;

        //-----------------------------------------------
        // Touch Component parameters
        touchComponent.touchNotificationHash = aProductID.ToString(); // ToString() is needed for later prototypes (could have used int)
        touchComponent.touchNotificationHash2 = aSwipeblockIndex.ToString();


        //-----------------------------------------------
        playerPivot.SetActive(true);
        categoryPivot.SetActive(true);

        // Setup default values for swipeblock state pivots.... This will be overriden by SetPurchased(state)
        notPurchasedPivot.SetActive(false);
        purchasedPivot.SetActive(false);
        sharePivot.SetActive(false);

        progressPurchasePivot.SetActive(false);
        regularPurchasePivot.SetActive(false);
        specialPurchasePivot.SetActive(false);
        ultimatePurchasePivot.SetActive(false);
        challengePurchasePivot.SetActive(false);
        videoPurchasePivot.SetActive(false);
        socialPurchasesPivot.SetActive(false);
        facebookPurchasePivot.SetActive(false);
        instagramPurchasePivot.SetActive(false);

        //-----------------------------------------------
        CreateStone();

        //-----------------------------------------------
        SetSelected(false);
        SetPurchased(purchased);

        //-----------------------------------------------
        touchComponent.SetInputEnabled(true);
    }


    public void SetPurchased(bool state)
    {
        purchased = state;

        // switch off pivots that apply to all products
        if (purchased)
        {
            playerPivot.SetActive(true);

            purchasedPivot.SetActive(true);
            notPurchasedPivot.SetActive(false);
        }

        // Category products
        switch (clSubShop.cProductMetaData[productID].category)
        {
            case clSubShop.META_PRODUCT_CAT_PROGRESS:
                categoryBase.sprite = sprCategoryRegular;
                txtPowerDesc.text = string.Empty;

                if (!purchased)
                {
                    notPurchasedPivot.SetActive(true);
                    progressPurchasePivot.SetActive(true);
                    // Progress products, like challenge products, hide the stone preview until
                    // they are bought.
                    playerPivot.SetActive(false);
                }
                break;

            case clSubShop.META_PRODUCT_CAT_REGULAR:
                categoryBase.sprite = sprCategoryRegular;
                txtPowerDesc.text = string.Empty;

                if (!purchased)
                {
                    notPurchasedPivot.SetActive(true);
                    regularPurchasePivot.SetActive(true);

                    // Regular products show their cost as a plain integer.
                    txtRegularCost.text = clSubShop.cProductMetaData[productID].cost.ToString();
                }
                break;

            case clSubShop.META_PRODUCT_CAT_SOCIAL:
                categoryBase.sprite = sprCategoryRegular;
                txtPowerDesc.color = colorRegular;
                txtPowerDesc.text = string.Empty;

                if (!purchased)
                {
                    notPurchasedPivot.SetActive(true);
                    socialPurchasesPivot.SetActive(true);
                    // For social products, the cost field holds a network code that is compared
                    // with the Facebook and Instagram constants, not a price.
                    if (clSubShop.cProductMetaData[productID].cost == clSubShop.META_SOCIAL_FACEBOOK) facebookPurchasePivot.SetActive(true);
                    if (clSubShop.cProductMetaData[productID].cost == clSubShop.META_SOCIAL_INSTAGRAM) instagramPurchasePivot.SetActive(true);
                }
                break;

            case clSubShop.META_PRODUCT_CAT_SPECIAL:
                categoryBase.sprite = sprCategorySpecial;
                txtPowerDesc.color = colorSpecial;
                GetLocalizedBallPowerString(txtPowerDesc, productID);

                if (!purchased)
                {
                    notPurchasedPivot.SetActive(true);
                    specialPurchasePivot.SetActive(true);

                    // Special products show the jump points owned over their cost, both in the
                    // helper's kilo format. `RefreshCost` repeats this formatting.
                    string cost = clAuxFunctions.mGetNumberInKiloFormat(clSubShop.cProductMetaData[productID].cost);
                    string current = clAuxFunctions.mGetNumberInKiloFormat(clGameRefs.pProfileManager.mGetShopJumpPoints());
                    txtSpecialCost.text = current + "/" + cost;
                }
                break;

            case clSubShop.META_PRODUCT_CAT_ULTIMATE:
                categoryBase.sprite = sprCategoryUltimate;
                txtPowerDesc.color = colorUltimate;
                GetLocalizedBallPowerString(txtPowerDesc, productID);

                if (!purchased)
                {
                    notPurchasedPivot.SetActive(true);
                    ultimatePurchasePivot.SetActive(true);

                    // Ultimate products show the price string the IAP manager returns for the
                    // product's sku.
                    txtUltimateCost.text = clGameRefs.pIAPManager.mGetProductPrice(clSubShop.cProductMetaData[productID].sku);
                }


                break;

            case clSubShop.META_PRODUCT_CAT_CHALLENGE:
                categoryBase.sprite = sprCategoryRegular;
                txtPowerDesc.text = string.Empty;

                if (!purchased)
                {
                    notPurchasedPivot.SetActive(true);
                    challengePurchasePivot.SetActive(true);
                    playerPivot.SetActive(false);
                }
                break;

            case clSubShop.META_PRODUCT_CAT_VR_UNLOCK:
                // VR unlock products only log. No purchase pivot is shown, so only the reset state
                // from `SetBlockParameters` remains.
                Debug.Log("META_PRODUCT_CAT_VR_UNLOCK swbProduct not implemented yet");
                break;
        }
    }

    /// <summary>
    /// Writes to `t` only for META_POWER_NONE, where it clears the text. The two x2 powers leave
    /// the existing text untouched, and any other power value logs without changing it.
    /// </summary>
    public static void GetLocalizedBallPowerString(TextMeshPro t, int productID)
    {
        switch (clSubShop.cProductMetaData[productID].power)
        {
            case clSubShop.META_POWER_NONE:
                t.text = string.Empty;
                break;

            case clSubShop.META_POWER_JUMP_POINTS_X2:
                break;

            case clSubShop.META_POWER_COINS_X2:
                break;

            default:
                Debug.Log("Ball Power not setup or not yet localized! product id :" + productID);
                break;
        }
    }
    public void SetSelected(bool state)
    {
        selected = state;
        if (state)
        {
            // Both colors are read from the clSubShop singleton on every call, so that instance
            // must exist before the first `SetSelected` from `SetBlockParameters`.
            shopSelector.color = clSubShop.GetInstance().colorSelectedCover;
        }
        else
        {
            shopSelector.color = clSubShop.GetInstance().colorDefaultCover;
        }
    }


    public void SimulateShareTouch()
    {
        // Only plays the tap sound. It does not change the tile's state.
        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CLICK_TAP, false);
    }

    /// <summary>
    /// Only an unpurchased special product changes here, by redrawing "current/cost" after the jump
    /// point total changes. Every other category is left alone.
    /// </summary>
    public void RefreshCost()
    {
        switch (clSubShop.cProductMetaData[productID].category)
        {
            case clSubShop.META_PRODUCT_CAT_PROGRESS:
                break;

            case clSubShop.META_PRODUCT_CAT_REGULAR:
                break;

            case clSubShop.META_PRODUCT_CAT_SOCIAL:
                break;

            case clSubShop.META_PRODUCT_CAT_SPECIAL:
                if (!purchased)
                {

                    string cost = clAuxFunctions.mGetNumberInKiloFormat(clSubShop.cProductMetaData[productID].cost);
                    string current = clAuxFunctions.mGetNumberInKiloFormat(clGameRefs.pProfileManager.mGetShopJumpPoints());
                    txtSpecialCost.text = current + "/" + cost;
                }
                break;

            case clSubShop.META_PRODUCT_CAT_ULTIMATE:
                break;
        }
    }

    /// <summary>
    /// Only ultimate products re-read their saved purchase state, so a store purchase recorded in
    /// the profile is shown on the tile.
    /// </summary>
    public void RefreshIAPstate()
    {
        switch (clSubShop.cProductMetaData[productID].category)
        {
            case clSubShop.META_PRODUCT_CAT_PROGRESS:
                break;

            case clSubShop.META_PRODUCT_CAT_REGULAR:
                break;

            case clSubShop.META_PRODUCT_CAT_SOCIAL:
                break;

            case clSubShop.META_PRODUCT_CAT_SPECIAL:
                break;

            case clSubShop.META_PRODUCT_CAT_ULTIMATE:
                bool persState = clGameRefs.pProfileManager.mGetShopPurchaseState(productID);
                SetPurchased(persState);
                break;
        }
    }


    public void CreateStone()
    {
        // The resource path is the StonesExport folder plus the stone name at `productID`. If
        // Resources.Load finds nothing it returns null, and Instantiate then throws.
        string pathToRes = "StonesExport/" + clShopAssets.instance.gameStones[productID];

        GameObject newStoneTile = Instantiate(Resources.Load(pathToRes)) as GameObject;

        // The layer is applied to the root, its children and its grandchildren only. Anything
        // nested deeper keeps its prefab layer.
        newStoneTile.layer = LayerMask.NameToLayer("MenuCamera");

        // Assigning `transform.parent` keeps the world pose, which is why the local position,
        // rotation and scale are set explicitly just after.
        newStoneTile.transform.parent = playerPivot.transform;

        //
        // Spawn and setup the stone shop render UI
        //
        foreach (Transform child in newStoneTile.transform)
        {
            child.gameObject.layer = newStoneTile.layer;

            foreach (Transform child2 in child)
            {
                child2.gameObject.layer = newStoneTile.layer;
            }
        }


        newStoneTile.transform.localPosition = new Vector3(0, .21f, -1);
        newStoneTile.transform.localRotation = Quaternion.Euler(-30, 0, 0);
        newStoneTile.transform.localScale = new Vector3(.5f, .5f, .5f);


        // World-space spin of 180 degrees per second around Y with no random direction, which is a
        // half-turn every second. Its start angles are captured from the tilted pose when its
        // `Start` runs.
        clRotateOverTime tileMover = newStoneTile.gameObject.AddComponent<clRotateOverTime>();
        tileMover.rotationVector = new Vector3(0f, 180f, 0f);
    }
}
