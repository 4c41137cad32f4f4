/*
 * Runs the in-game character shop. A static metadata table gives every product a category, a cost
 * and a store SKU, and Start turns that table into store-product blocks inside a swipe control,
 * grouped by category. It then selects and snaps to the product saved in the profile. Touches
 * arrive as notifications and are routed by category to a currency purchase, a multi-frame social
 * unlock or an in-app purchase; each writes ownership and the selected index back through the
 * profile manager and saves. Update drives two per-frame processes, the social unlock state
 * machine and the token counter animation, and stops both once the back button sets the exit flag.
 * Public static fields such as the unlock request state and the seek flag live beyond a single
 * shop instance.
 */
using System;
using UnityEngine;

/// <summary>
/// Derives from clSubMenu and overrides its spring and observer hooks; GetInstance returns
/// whichever instance ran Awake most recently.
/// </summary>
public class clSubShop : clSubMenu
{
	private void Awake()
	{
		clSubShop.instance = this;
	}

	private void OnDestroy()
	{
		// Forces a full garbage collection each time the shop object is destroyed.
		GC.Collect();
	}

	public static clSubShop GetInstance()
	{
		return clSubShop.instance;
	}

	private void Start()
	{
		// Calls a static method on an Android Java class through Unity's bridge, passing false;
		// the using block disposes the class handle as soon as the call returns.
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("org.roid.sharp.ILBridge"))
		{
			androidJavaClass.CallStatic("mediaLoadBanner", new object[] { false });
		}
		clInterface.freeBtu = false;
		// AddProducts must run before UpdateMarkerIndexes, because the marker scan walks the
		// blocks that AddProducts appends to the swipe control.
		this.AddProducts();
		// Seeding the end value with the current balance means UpdatePlayerCurrency only animates
		// gains made while the shop is open; a lower or equal balance just replaces it.
		this.processCurrencyEndValue = clGameRefs.pProfileManager.mGetShopTokens();
		this.UpdateMarkerIndexes();
		this.willExit = false;
		// Without the mission system AddProducts adds no challenge products, so the challenge
		// marker is hidden to match.
		if (!clAbTests.MissionSystem())
		{
			this.markerChallenge.SetActive(false);
		}
	}

	public void Update()
	{
		// Once the back button sets willExit, the social unlock state machine and the counter
		// animation both stop advancing, even partway through.
		if (this.willExit)
		{
			return;
		}
		this.ProcessSocialUnlockRequest();
		this.ProcessSwipeControlUpdates();
		if (this.processCurrencyUpdate)
		{
			this.ExecuteProcessCurrencyUpdate();
		}
	}

	public override void SpringInComponents()
	{
		this.pMainPivot.SpringToShowingPosition(0f);
	}

	public override void SpringOutComponents()
	{
		this.pMainPivot.SpringToHiddenPosition(0.1f);
	}

	/// <summary>
	/// Instant hide with no spring, used by UnlockProductByID while the congratulations popup
	/// covers the shop.
	/// </summary>
	public void SnapPivotsToHiddenPosition()
	{
		this.pMainPivot.SnapToHiddenPosition();
	}

	/// <summary>
	/// UnlockProductByID passes this notification name to its congratulations popup, and this
	/// handler snaps the pivot back into view after SnapPivotsToHiddenPosition hid it.
	/// </summary>
	public void NTF_RESTORE_SHOP_PIVOTS()
	{
		this.pMainPivot.SnapToShowingPosition();
	}

	/// <summary>
	/// Every name added here has a matching RemoveObserver in UnRegisterObservers, so a new
	/// notification means editing both lists; the base registrations run first in each.
	/// </summary>
	public override void RegisterObservers()
	{
		base.RegisterObservers();
		clNotificationCenter.AddObserver(this, "NTF_BACK_BTN_PRESSED");
		clNotificationCenter.AddObserver(this, "NTF_BLOCK_ITEM_TOUCH");
		clNotificationCenter.AddObserver(this, "NTF_BTN_UNLOCK_RANDOM");
		clNotificationCenter.AddObserver(this, "NTF_RESTORE_SHOP_PIVOTS");
		clNotificationCenter.AddObserver(this, "NTF_SUB_SHOP_SHARE");
		clNotificationCenter.AddObserver(this, "NTF_SHOP_CHAR_SHARE_GRAB_DONE");
		clNotificationCenter.AddObserver(this, "NTF_BTN_MARKER_PROGRESS");
		clNotificationCenter.AddObserver(this, "NTF_BTN_MARKER_REGULAR");
		clNotificationCenter.AddObserver(this, "NTF_BTN_MARKER_SPECIAL");
		clNotificationCenter.AddObserver(this, "NTF_BTN_MARKER_ULTIMATE");
		clNotificationCenter.AddObserver(this, "NTF_BTN_MARKER_CHALLENGE");
		clNotificationCenter.AddObserver(this, "NTF_BTN_GET_GEMS");
		clNotificationCenter.AddObserver(this, "NTF_SHOP_INCENTIVISED_REWARD_COMPLETE");
		clNotificationCenter.AddObserver(this, "NTF_SHOP_INCENTIVISED_VIDEO_AVAILABLE");
		clNotificationCenter.AddObserver(this, "NTF_SHOP_INCENTIVISED_VIDEO_FAILED");
		clNotificationCenter.AddObserver(this, "NTF_SHOP_REEVALUATE_VIDEO_REWARD");
		clNotificationCenter.AddObserver(this, "NTF_POPUP_RESULT_NOT_ENOUGH_COINS");
	}

	public override void UnRegisterObservers()
	{
		base.UnRegisterObservers();
		clNotificationCenter.RemoveObserver(this, "NTF_BACK_BTN_PRESSED");
		clNotificationCenter.RemoveObserver(this, "NTF_BLOCK_ITEM_TOUCH");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_UNLOCK_RANDOM");
		clNotificationCenter.RemoveObserver(this, "NTF_RESTORE_SHOP_PIVOTS");
		clNotificationCenter.RemoveObserver(this, "NTF_SUB_SHOP_SHARE");
		clNotificationCenter.RemoveObserver(this, "NTF_SHOP_CHAR_SHARE_GRAB_DONE");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_MARKER_PROGRESS");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_MARKER_REGULAR");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_MARKER_SPECIAL");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_MARKER_ULTIMATE");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_MARKER_CHALLENGE");
		clNotificationCenter.RemoveObserver(this, "NTF_BTN_GET_GEMS");
		clNotificationCenter.RemoveObserver(this, "NTF_SHOP_INCENTIVISED_REWARD_COMPLETE");
		clNotificationCenter.RemoveObserver(this, "NTF_SHOP_INCENTIVISED_VIDEO_AVAILABLE");
		clNotificationCenter.RemoveObserver(this, "NTF_SHOP_INCENTIVISED_VIDEO_FAILED");
		clNotificationCenter.RemoveObserver(this, "NTF_SHOP_REEVALUATE_VIDEO_REWARD");
		clNotificationCenter.RemoveObserver(this, "NTF_POPUP_RESULT_NOT_ENOUGH_COINS");
	}

	/// <summary>
	/// For each category, records the swipe-block position of the first block whose product belongs
	/// to it, walking the blocks in swipe order. All indexes are reset to 0 first, so a category
	/// with no blocks sends its marker to block 0. Progress resolves to the block built from entry
	/// 0, because AddProducts appends it ahead of the other progress entries.
	/// </summary>
	private void UpdateMarkerIndexes()
	{
		this.progressFirstIndex = (this.regularFirstIndex = (this.socialFirstIndex = (this.specialFirstIndex = (this.ultimateFirstIndex = (this.videoFirstIndex = (this.challengeFirstIndex = 0))))));
		// The foreach casts each block to clSWBStoreProduct, so every block in the swipe control
		// must be a store product or the cast throws.
		foreach (clSWBStoreProduct product in this.swipeControl.blocks)
		{
			int productID = product.productID;
			// The category is looked up by indexing the table with productID, which relies on each
			// entry sitting at the array position equal to its productID.
			if (clSubShop.cProductMetaData[productID].category == clSubShop.META_PRODUCT_CAT_PROGRESS)
			{
				this.progressFirstIndex = product.swipeBlockIndex;
				break;
			}
		}
		foreach (clSWBStoreProduct product in this.swipeControl.blocks)
		{
			int productID = product.productID;
			if (clSubShop.cProductMetaData[productID].category == clSubShop.META_PRODUCT_CAT_REGULAR)
			{
				this.regularFirstIndex = product.swipeBlockIndex;
				break;
			}
		}
		foreach (clSWBStoreProduct product in this.swipeControl.blocks)
		{
			int productID = product.productID;
			if (clSubShop.cProductMetaData[productID].category == clSubShop.META_PRODUCT_CAT_SOCIAL)
			{
				this.socialFirstIndex = product.swipeBlockIndex;
				break;
			}
		}
		foreach (clSWBStoreProduct product in this.swipeControl.blocks)
		{
			int productID = product.productID;
			if (clSubShop.cProductMetaData[productID].category == clSubShop.META_PRODUCT_CAT_SPECIAL)
			{
				this.specialFirstIndex = product.swipeBlockIndex;
				break;
			}
		}
		foreach (clSWBStoreProduct product in this.swipeControl.blocks)
		{
			int productID = product.productID;
			if (clSubShop.cProductMetaData[productID].category == clSubShop.META_PRODUCT_CAT_ULTIMATE)
			{
				this.ultimateFirstIndex = product.swipeBlockIndex;
				break;
			}
		}
		foreach (clSWBStoreProduct product in this.swipeControl.blocks)
		{
			int productID = product.productID;
			if (clSubShop.cProductMetaData[productID].category == clSubShop.META_PRODUCT_CAT_CHALLENGE)
			{
				this.challengeFirstIndex = product.swipeBlockIndex;
				break;
			}
		}
		foreach (clSWBStoreProduct product in this.swipeControl.blocks)
		{
			int productID = product.productID;
			if (clSubShop.cProductMetaData[productID].category == clSubShop.META_PRODUCT_CAT_VR_UNLOCK)
			{
				this.videoFirstIndex = product.swipeBlockIndex;
				break;
			}
		}
	}

	/// <summary>
	/// Only arms the state machine; the popup, the network call and the unlock happen over the next
	/// frames in ProcessSocialUnlockRequest. Both fields are static, so a second request before the
	/// first finishes restarts the sequence with the new product.
	/// </summary>
	private void ExecuteSocialUnlock(int productID)
	{
		clSubShop.executeSocialUnlockRequestState = 0;
		clSubShop.socialUnlockProductID = productID;
	}

	/// <summary>
	/// Advances one step per Update while the state is 0 to 4; -1 means idle and matches no case.
	/// The sequence shows a please-wait popup, skips a frame, hands off by the product's network,
	/// waits at least one second of frame time, dismisses the popup, then unlocks without the
	/// congratulations popup and returns to -1.
	/// </summary>
	private void ProcessSocialUnlockRequest()
	{
		switch (clSubShop.executeSocialUnlockRequestState)
		{
		case 0:
			this.socialUnlockElapsedTime = 0f;
			this.popupPleaseWaitID = clGameRefs.pMenuManager.pPopupManager.RequestPopupNoButtons(clPopupManager.POPUP_ID_NO_BUTTONS, string.Empty, clLocStrings.cLST_POPUP_MSG_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx], string.Empty, false, 0f);
			clSubShop.executeSocialUnlockRequestState++;
			break;
		case 1:
			// Step 1 only advances the state, so a full frame passes between showing the popup and
			// the network call at step 2.
			clSubShop.executeSocialUnlockRequestState++;
			break;
		case 2:
		{
			clSubShop.executeSocialUnlockRequestState++;
			// For social products the cost field holds one of the META_SOCIAL_ network constants
			// rather than a price.
			int network = clSubShop.cProductMetaData[clSubShop.socialUnlockProductID].cost;
			if (network == clSubShop.META_SOCIAL_FACEBOOK)
			{
				clAndroidTools.mCallFacebook();
			}
			else if (network == clSubShop.META_SOCIAL_INSTAGRAM)
			{
				Debug.Log("TODO: Implement Android Instagram Unlock");
			}
			else if (network == clSubShop.META_SOCIAL_TWITTER)
			{
				Debug.Log("TODO: Implement twitter unlock");
			}
			break;
		}
		case 3:
			// Example at 60 frames per second: each frame adds about 0.0167, so the total reaches
			// 1 second after roughly 60 frames in this state, and only then is the popup
			// dismissed.
			this.socialUnlockElapsedTime += Time.deltaTime;
			if (this.socialUnlockElapsedTime >= 1f)
			{
				clGameRefs.pMenuManager.pPopupManager.RequestDismissPopUp(this.popupPleaseWaitID);
				clSubShop.executeSocialUnlockRequestState++;
			}
			break;
		case 4:
			// Passing false skips the congratulations popup; nothing is charged, because social
			// products are neither category 1 nor category 3.
			this.UnlockProductByID(clSubShop.socialUnlockProductID, false);
			clSubShop.executeSocialUnlockRequestState = -1;
			break;
		}
	}

	/// <summary>
	/// Polls the swipe control each frame and reacts only when the centred block changes. Landing
	/// on an owned product makes it the selected one and saves. Unowned products leave the
	/// selection unchanged, but their index is still remembered, so they are not rechecked every
	/// frame.
	/// </summary>
	private void ProcessSwipeControlUpdates()
	{
		int activeIndex = this.swipeControl.GetActiveIndex();
		if (activeIndex != this.lastSwipeControlIndex)
		{
			clSWBStoreProduct product = this.swipeControl.blocks[activeIndex] as clSWBStoreProduct;
			if (product.purchased)
			{
				this.SetSelectedProduct(product.productID, true);
			}
			this.lastSwipeControlIndex = activeIndex;
		}
	}

	/// <summary>
	/// Refreshes every block, not only the affected one, after a currency change.
	/// </summary>
	public void UpdateJumpPointsCurrency()
	{
		foreach (clSWBStoreProduct product in this.swipeControl.blocks)
		{
			product.RefreshCost();
		}
	}

	/// <summary>
	/// Starts a counter animation from the previous end value to the new balance when the balance
	/// has grown; a drop or no change only moves the end value. The step is a twentieth of the
	/// gain, at least 1. Going from 150 to 250 gives a step of 5 over 20 frames. A gain of 7 gives
	/// 7/20 = 0 in integer division, raised to 1, so it takes 7 frames.
	/// </summary>
	public void UpdatePlayerCurrency()
	{
		long tokens = clGameRefs.pProfileManager.mGetShopTokens();
		if (tokens <= this.processCurrencyEndValue)
		{
			this.processCurrencyEndValue = tokens;
			return;
		}
		this.processCurrencyUpdate = true;
		// If an animation is already running, the new one starts from the old end value rather
		// than from the current running value.
		this.processCurrencyStartValue = this.processCurrencyEndValue;
		this.processCurrencyEndValue = tokens;
		this.processCurrencyIncrement = (this.processCurrencyEndValue - this.processCurrencyStartValue) / 20L;
		if (this.processCurrencyIncrement < 1L)
		{
			this.processCurrencyIncrement = 1L;
		}
	}

	/// <summary>
	/// Runs one frame of the animation: the running value rises by the step and is clamped to the
	/// end value, which also ends the animation. Example: start 240, end 250 and step 5 finish
	/// after two frames, at 245 and then 250.
	/// </summary>
	private void ExecuteProcessCurrencyUpdate()
	{
		this.processCurrencyStartValue += this.processCurrencyIncrement;
		if (this.processCurrencyStartValue >= this.processCurrencyEndValue)
		{
			this.processCurrencyStartValue = this.processCurrencyEndValue;
			this.processCurrencyUpdate = false;
		}
	}

	/// <summary>
	/// Linear search for the social product whose cost field equals the given network constant.
	/// Returns the array position, which the table keeps equal to productID, or -1 with a log line
	/// when nothing matches.
	/// </summary>
	public static int GetSocialProductID(int socialNetwork)
	{
		for (int i = 0; i < clSubShop.cProductMetaData.Length; i++)
		{
			if (clSubShop.cProductMetaData[i].category == clSubShop.META_PRODUCT_CAT_SOCIAL && clSubShop.cProductMetaData[i].cost == socialNetwork)
			{
				return i;
			}
		}
		Debug.Log("ERROR: Social unlockable product not found in metadata");
		return -1;
	}

	/// <summary>
	/// Marks a product owned and saves, with no charge, no change of selection and no block update;
	/// being static, it needs no open shop. The shop data is read, changed and written back as a
	/// whole.
	/// </summary>
	public static void SilentUnlockProductByID(int productID)
	{
		clProfileManagerDefs.stShop shopData = clGameRefs.pProfileManager.mGetShopData();
		shopData.pProduct[productID] = true;
		clGameRefs.pProfileManager.mSetShopData(shopData);
		clGameRefs.pProfileManager.mSaveData();
	}

	/// <summary>
	/// Full purchase path. Category 1 products are charged in tokens and category 3 products in
	/// jump points, with either balance clamped at 0; every other category unlocks free. The
	/// product is then marked owned and selected, the data is saved, and the blocks and swipe
	/// position are brought in line.
	/// </summary>
	private void UnlockProductByID(int productID, bool showUnlockPopup)
	{
		// The previous selection is read before shop data carrying the new pIndex is stored, and
		// that block is deselected explicitly further down.
		int prevID = clGameRefs.pProfileManager.mGetShopIndex();
		clProfileManagerDefs.stShop sData = clGameRefs.pProfileManager.mGetShopData();
		int category = clSubShop.cProductMetaData[productID].category;
		if (category == 1)
		{
			// Example: 500 tokens and a cost of 200 leave 300; a cost above the balance clamps it
			// to 0 and logs instead of going negative.
			sData.pTokens -= clSubShop.cProductMetaData[productID].cost;
			if (sData.pTokens < 0L)
			{
				sData.pTokens = 0L;
				Debug.Log("Shop tokens were to be lower than zero?!?");
			}
		}
		else if (category == 3)
		{
			sData.pJumpPoints -= clSubShop.cProductMetaData[productID].cost;
			if (sData.pJumpPoints < 0)
			{
				sData.pJumpPoints = 0;
				Debug.Log("Shop jump points were to be lower than zero?!?");
			}
		}
		sData.pProduct[productID] = true;
		sData.pIndex = productID;
		clPopupFunnyUnlock.BallToBeUnlockedIndex = productID;
		clGameRefs.pProfileManager.mSetShopData(sData);
		clGameRefs.pProfileManager.mSaveData();
		// The balance has just fallen, so UpdatePlayerCurrency takes its no-animation branch and
		// only lowers the end value.
		this.UpdatePlayerCurrency();
		this.UpdateJumpPointsCurrency();
		int swipeBlockIndexForProductID = this.GetSwipeBlockIndexForProductID(productID);
		(this.swipeControl.blocks[swipeBlockIndexForProductID] as clSWBStoreProduct).SetPurchased(true);
		this.DeselectProduct(prevID);
		this.SetSelectedProduct(productID, true);
		// Snaps the swipe control onto the newly bought product so that it is centred as well as
		// selected.
		this.swipeControl.SnapToBlockIndex(swipeBlockIndexForProductID);
		if (showUnlockPopup)
		{
			clGameRefs.pMenuManager.pPopupManager.RequestPopupOK(6, clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx], string.Empty, clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], "NTF_RESTORE_SHOP_PIVOTS", false);
			this.SnapPivotsToHiddenPosition();
		}
	}

	/// <summary>
	/// Categories 0, 2, 4, 5 and 6 pass as long as the product is unowned. Categories 1 and 3 also
	/// need the cost to fit the token or jump point balance, and any other category is compared
	/// against a balance of 0. Example: a category 1 product costing 200 fails with 150 tokens and
	/// passes with 200.
	/// </summary>
	public static bool VerifyPlayerCanPurchaseProduct(int productID)
	{
		int category = clSubShop.cProductMetaData[productID].category;
		if (category == 2 && !clGameRefs.pProfileManager.mGetShopPurchaseState(productID))
		{
			return true;
		}
		if (category == 4 && !clGameRefs.pProfileManager.mGetShopPurchaseState(productID))
		{
			return true;
		}
		if (category == 0 && !clGameRefs.pProfileManager.mGetShopPurchaseState(productID))
		{
			return true;
		}
		if (category == 5 && !clGameRefs.pProfileManager.mGetShopPurchaseState(productID))
		{
			return true;
		}
		if (category == 6 && !clGameRefs.pProfileManager.mGetShopPurchaseState(productID))
		{
			return true;
		}
		long num = 0L;
		if (category == 1)
		{
			num = clGameRefs.pProfileManager.mGetShopTokens();
		}
		if (category == 3)
		{
			num = (long)clGameRefs.pProfileManager.mGetShopJumpPoints();
		}
		// An owned product fails here whatever its category, since the early returns above also
		// require it to be unowned.
		return !clGameRefs.pProfileManager.mGetShopPurchaseState(productID) && (long)clSubShop.cProductMetaData[productID].cost <= num;
	}

	/// <summary>
	/// Routes a touch on an unowned block by category. Categories 1 and 3 buy at once with currency
	/// if affordable, 2 starts the social unlock after an internet check, 4 starts a store
	/// purchase, 6 only logs, and 0 and 5 take no action.
	/// </summary>
	private void HandleProductBlockTouch(int swipeBlockIndex, int productID)
	{
		clSWBStoreProduct clSWBStoreProduct = this.swipeControl.blocks[swipeBlockIndex] as clSWBStoreProduct;
		if (clSWBStoreProduct.purchased)
		{
			return;
		}
		int category = clSubShop.cProductMetaData[productID].category;
		if (category == 1)
		{
			if (!clSubShop.VerifyPlayerCanPurchaseProduct(productID))
			{
				return;
			}
			this.UnlockProductByID(productID, true);
		}
		else if (category == 2)
		{
			if (!clSubMain.VerifyInternetWithFeedbackPopup())
			{
				return;
			}
			this.ExecuteSocialUnlock(productID);
		}
		else if (category == 3)
		{
			if (clSubShop.VerifyPlayerCanPurchaseProduct(productID))
			{
				this.UnlockProductByID(productID, true);
			}
		}
		else if (category == 4)
		{
			if (!clSubMain.VerifyInternetWithFeedbackPopup())
			{
				return;
			}
			if (clSubShop.VerifyPlayerCanPurchaseProduct(productID))
			{
				if (!clSubMain.VerifyInternetWithFeedbackPopup())
				{
					return;
				}
				if (!clGameRefs.pIAPManager.mIsAvailable())
				{
					return;
				}
				// Stored so that mBuyProductCallback knows which product the purchase result
				// refers to; a second purchase started before the result arrives replaces it.
				this.iapProductID = productID;
				Debug.Log("sub shop IAP Start");
				this.mBuyProduct(clSubShop.cProductMetaData[productID].sku);
			}
		}
		else if (category == 6)
		{
			Debug.Log("Video reward char unlocking is not implemented yet!");
		}
	}

	/// <summary>
	/// Clears the highlight on the block for a product ID, found by a linear search of the blocks.
	/// </summary>
	private void DeselectProduct(int theProductID)
	{
		int swipeBlockIndexForProductID = this.GetSwipeBlockIndexForProductID(theProductID);
		clSWBStoreProduct product = this.swipeControl.blocks[swipeBlockIndexForProductID] as clSWBStoreProduct;
		product.SetSelected(false);
	}

	/// <summary>
	/// Clears the previously stored selection if it differs, highlights the new block, stores the
	/// ID in the profile and saves. Selecting the product that is already stored just highlights it
	/// and saves again.
	/// </summary>
	public void SetSelectedProduct(int theProductID, bool supressParticles)
	{
		int prevID = clGameRefs.pProfileManager.mGetShopIndex();
		if (prevID != theProductID)
		{
			this.DeselectProduct(prevID);
		}
		int swipeBlockIndexForProductID = this.GetSwipeBlockIndexForProductID(theProductID);
		clSWBStoreProduct product = this.swipeControl.blocks[swipeBlockIndexForProductID] as clSWBStoreProduct;
		product.SetSelected(true);
		clGameRefs.pProfileManager.mSetShopIndex(theProductID);
		clGameRefs.pProfileManager.mSaveData();
	}

	/// <summary>
	/// Builds every block in a fixed category order: social, then entry 0, the remaining progress
	/// entries, regular, special, ultimate, challenge when the mission system is on, and finally
	/// the video-unlock category. Swipe order follows this order, not the order of the table.
	/// </summary>
	private void AddProducts()
	{
		// The array size must equal the number of blocks added below, since the final loop reads
		// every slot. With the table shown and no mission system, 38 progress entries plus 4
		// ultimate entries fill the 42 slots.
		int productCount = clGameDefs.cNUMBER_PRODUCTS;
		if (!clAbTests.MissionSystem())
		{
			productCount = 42;
		}
		this.productsArray = new clSWBStoreProduct[productCount];
		int productIndex = 0;
		for (int i = 0; i < clSubShop.cProductMetaData.Length; i++)
		{
			if (clSubShop.cProductMetaData[i].category == clSubShop.META_PRODUCT_CAT_SOCIAL)
			{
				this.productsArray[productIndex] = (this.AddProduct(clSubShop.cProductMetaData[i].productID) as clSWBStoreProduct);
				productIndex++;
			}
		}
		// Entry 0 is added on its own, and the progress loop then starts at 1, so entry 0 always
		// comes first among progress products.
		this.productsArray[productIndex] = (this.AddProduct(clSubShop.cProductMetaData[0].productID) as clSWBStoreProduct);
		productIndex++;
		for (int i = 1; i < clSubShop.cProductMetaData.Length; i++)
		{
			if (clSubShop.cProductMetaData[i].category == clSubShop.META_PRODUCT_CAT_PROGRESS)
			{
				this.productsArray[productIndex] = (this.AddProduct(clSubShop.cProductMetaData[i].productID) as clSWBStoreProduct);
				productIndex++;
			}
		}
		for (int i = 0; i < clSubShop.cProductMetaData.Length; i++)
		{
			if (clSubShop.cProductMetaData[i].category == clSubShop.META_PRODUCT_CAT_REGULAR)
			{
				this.productsArray[productIndex] = (this.AddProduct(clSubShop.cProductMetaData[i].productID) as clSWBStoreProduct);
				productIndex++;
			}
		}
		for (int i = 0; i < clSubShop.cProductMetaData.Length; i++)
		{
			if (clSubShop.cProductMetaData[i].category == clSubShop.META_PRODUCT_CAT_SPECIAL)
			{
				this.productsArray[productIndex] = (this.AddProduct(clSubShop.cProductMetaData[i].productID) as clSWBStoreProduct);
				productIndex++;
			}
		}
		for (int i = 0; i < clSubShop.cProductMetaData.Length; i++)
		{
			if (clSubShop.cProductMetaData[i].category == clSubShop.META_PRODUCT_CAT_ULTIMATE)
			{
				this.productsArray[productIndex] = (this.AddProduct(clSubShop.cProductMetaData[i].productID) as clSWBStoreProduct);
				productIndex++;
			}
		}
		if (clAbTests.MissionSystem())
		{
			for (int i = 0; i < clSubShop.cProductMetaData.Length; i++)
			{
				if (clSubShop.cProductMetaData[i].category == clSubShop.META_PRODUCT_CAT_CHALLENGE)
				{
					this.productsArray[productIndex] = (this.AddProduct(clSubShop.cProductMetaData[i].productID) as clSWBStoreProduct);
					productIndex++;
				}
			}
		}
		for (int i = 0; i < clSubShop.cProductMetaData.Length; i++)
		{
			if (clSubShop.cProductMetaData[i].category == clSubShop.META_PRODUCT_CAT_VR_UNLOCK)
			{
				this.productsArray[productIndex] = (this.AddProduct(clSubShop.cProductMetaData[i].productID) as clSWBStoreProduct);
				productIndex++;
			}
		}
		for (int i = 0; i < productCount; i++)
		{
			this.productsArray[i].parentSwipeControl = this.swipeControl;
		}
		// Restores the saved selection and snaps to it without travel. lastSwipeControlIndex is
		// set to the same block, so the first ProcessSwipeControlUpdates sees no change.
		int selectedProductID = clGameRefs.pProfileManager.mGetShopIndex();
		this.SetSelectedProduct(selectedProductID, true);
		int swipeBlockIndexForProductID = this.GetSwipeBlockIndexForProductID(selectedProductID);
		this.swipeControl.SnapToBlockIndex(swipeBlockIndexForProductID);
		this.lastSwipeControlIndex = swipeBlockIndexForProductID;
		this.lastValidProductID = selectedProductID;
		this.soundSwipeIndex = this.lastSwipeControlIndex;
		// One-shot request: when set, it is cleared and the swipe control travels to the product
		// returned by mGetCheapestProductForPurchase. That call is made with 1 first and with 3
		// only when the first result is 0; a final 0 leaves the position alone.
		if (clSubShop.seekBallToUnlock)
		{
			clSubShop.seekBallToUnlock = false;
			int cheapestProductID = clGameRefs.pProfileManager.mGetCheapestProductForPurchase(1, false);
			if (cheapestProductID == 0)
			{
				cheapestProductID = clGameRefs.pProfileManager.mGetCheapestProductForPurchase(3, false);
			}
			if (cheapestProductID != 0)
			{
				this.swipeControl.TravelToBlockIndex(this.GetSwipeBlockIndexForProductID(cheapestProductID));
			}
		}
	}

	/// <summary>
	/// Instantiates the product prefab, appends it to the swipe control and gives the store block
	/// its product ID. Logs and returns null when the prefab is missing, when the block component
	/// is missing, or when the block is not a store product.
	/// </summary>
	public clSwipeControlBlock AddProduct(int productID)
	{
		if (this.productPrefab == null)
		{
			Debug.Log("ERROR: product model prefab is null! maybe its not assigned.");
			return null;
		}
		GameObject productObject = UnityEngine.Object.Instantiate<GameObject>(this.productPrefab);
		clSwipeControlBlock block = productObject.GetComponent<clSwipeControlBlock>();
		if (block == null)
		{
			Debug.Log("ERROR: Unable to get swipe control block script from provided product prefab");
			return null;
		}
		this.swipeControl.AppendCustomBlock(productObject);
		clSWBStoreProduct product = block as clSWBStoreProduct;
		if (product == null)
		{
			Debug.Log("ERROR: unable to typecast swipe control block to store product block");
			return null;
		}
		product.SetParameters(block.index, productID);
		return block;
	}

	/// <summary>
	/// Linear search returning the index field of the block that holds a product ID, or -1 with a
	/// log line when no block holds it.
	/// </summary>
	public int GetSwipeBlockIndexForProductID(int productID)
	{
		foreach (clSWBStoreProduct product in this.swipeControl.blocks)
		{
			if (product.productID == productID)
			{
				return product.index;
			}
		}
		Debug.Log("ERROR: Requested product with ID:" + productID + " was not found in the swipe control!");
		return -1;
	}

	/// <summary>
	/// Maps a store SKU back to a table position using an ordinal, case-sensitive comparison, and
	/// returns -1 when nothing matches.
	/// </summary>
	public static int GetProductIDFromSKU(string theSKU)
	{
		for (int i = 0; i < clSubShop.cProductMetaData.Length; i++)
		{
			if (string.CompareOrdinal(clSubShop.cProductMetaData[i].sku, theSKU) == 0)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Leaves the shop. The guard makes repeated presses harmless, and setting willExit also
	/// freezes Update and touch handling. The hand, the precision display and the idle interface
	/// are shown again, the menu is cleared, and the jumper's character is updated, since the
	/// selection may have changed.
	/// </summary>
	public void NTF_BACK_BTN_PRESSED()
	{
		if (this.willExit)
		{
			return;
		}
		this.willExit = true;
		clGameRefs.pEngine.pScript.handManager.ShowHand();
		clGameRefs.pEngine.pScript.precision.IdleStateShow();
		clGameRefs.pEngine.pScript.theInterface.ShowIdleInterface();
		clMenuManager.GetInstance().RequestClearMenu();
		clGameRefs.pEngine.pScript.jumper.UpdateCharacter(true);
	}

	/// <summary>
	/// Ignores touches once exit has started. The notification data carries the product ID and the
	/// block index as strings under HASHTABLE_STR and HASHTABLE_STR2; the cast throws if a value is
	/// not a string, and int.Parse throws if it is not a number.
	/// </summary>
	public void NTF_BLOCK_ITEM_TOUCH(clNotification n)
	{
		if (this.willExit)
		{
			return;
		}
		Debug.Log("Block item touch");
		int productId = int.Parse((string)n.pData[clMenuTouchComponent.HASHTABLE_STR]);
		int swipeBlockIndex = int.Parse((string)n.pData[clMenuTouchComponent.HASHTABLE_STR2]);
		this.HandleProductBlockTouch(swipeBlockIndex, productId);
	}

	/// <summary>
	/// Loads a particle prefab by name from the particle resources path, places it at the given
	/// position and parents it to the shop, so it is destroyed along with the shop. An empty name
	/// returns at once.
	/// </summary>
	protected void mFireParticle(string aParticle, Vector3 aPosition)
	{
		if (aParticle.Length <= 0)
		{
			return;
		}
		string path = clGameDefs.cPREFAB_PARTICLE_PATH + aParticle;
		GameObject particle = UnityEngine.Object.Instantiate(Resources.Load(path)) as GameObject;
		if (particle != null)
		{
			particle.name = aParticle;
			particle.transform.parent = this.transform;
			particle.transform.position = aPosition;
		}
	}

	/// <summary>
	/// The marker handlers travel, rather than snap, to the first block of a category as recorded
	/// by UpdateMarkerIndexes.
	/// </summary>
	public void NTF_BTN_MARKER_PROGRESS()
	{
		this.swipeControl.TravelToBlockIndex(this.progressFirstIndex);
	}

	public void NTF_BTN_MARKER_REGULAR()
	{
		this.swipeControl.TravelToBlockIndex(this.regularFirstIndex);
	}

	public void NTF_BTN_MARKER_SPECIAL()
	{
		this.swipeControl.TravelToBlockIndex(this.specialFirstIndex);
	}

	public void NTF_BTN_MARKER_ULTIMATE()
	{
		this.swipeControl.TravelToBlockIndex(this.ultimateFirstIndex);
	}

	public void NTF_BTN_MARKER_CHALLENGE()
	{
		this.swipeControl.TravelToBlockIndex(this.challengeFirstIndex);
	}

	/// <summary>
	/// The result is unboxed straight to int, so the sender must store it as a boxed int; both
	/// recognised buttons end without changing anything.
	/// </summary>
	public void NTF_POPUP_RESULT_NOT_ENOUGH_COINS(clNotification n)
	{
		switch ((int)n.pData[clPopupManager.HASH_RESULT])
		{
		case clPopupManager.RESULT_BTN_A:
			break;
		case clPopupManager.RESULT_BTN_B:
			break;
		}
	}

	/// <summary>
	/// Starts a store purchase for the SKU; the result comes back through mBuyProductCallback as an
	/// int.
	/// </summary>
	private void mBuyProduct(string aProduct)
	{
		clGameRefs.pIAPManager.mPurchaseProduct(aProduct, new Action<int>(this.mBuyProductCallback));
	}

	/// <summary>
	/// Acts only on a result of 1: every block refreshes its purchase state, and if the profile now
	/// records iapProductID as owned, it becomes the selected index. Any other result changes
	/// nothing.
	/// </summary>
	private void mBuyProductCallback(int aResult)
	{
		if (aResult == 1)
		{
			this.RefreshIapProductsState();
			if (clGameRefs.pProfileManager.mGetShopPurchaseState(this.iapProductID))
			{
				clGameRefs.pProfileManager.mSetShopIndex(this.iapProductID);
			}
		}
	}

	public void RefreshIapProductsState()
	{
		foreach (clSWBStoreProduct product in this.swipeControl.blocks)
		{
			product.RefreshIAPstate();
		}
	}

	/// <summary>
	/// Builds the product table once, before the class is first used. Each entry's position must
	/// equal its productID, because lookups index the array by ID. Entries 0 to 37 are category 0,
	/// 38 to 41 are category 4 with store SKUs, and 42 to 51 are category 5, all with cost 0. The
	/// structs are copied into the array, so changing a Ball_ field later does not change
	/// cProductMetaData.
	/// </summary>
	static clSubShop()
	{
		clSubShop.Ball_000 = new clSubShop.stProductMetaData(0, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_001 = new clSubShop.stProductMetaData(1, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_002 = new clSubShop.stProductMetaData(2, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_003 = new clSubShop.stProductMetaData(3, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_004 = new clSubShop.stProductMetaData(4, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_005 = new clSubShop.stProductMetaData(5, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_006 = new clSubShop.stProductMetaData(6, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_007 = new clSubShop.stProductMetaData(7, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_008 = new clSubShop.stProductMetaData(8, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_009 = new clSubShop.stProductMetaData(9, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_010 = new clSubShop.stProductMetaData(10, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_011 = new clSubShop.stProductMetaData(11, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_012 = new clSubShop.stProductMetaData(12, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_013 = new clSubShop.stProductMetaData(13, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_014 = new clSubShop.stProductMetaData(14, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_015 = new clSubShop.stProductMetaData(15, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_016 = new clSubShop.stProductMetaData(16, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_017 = new clSubShop.stProductMetaData(17, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_018 = new clSubShop.stProductMetaData(18, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_019 = new clSubShop.stProductMetaData(19, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_020 = new clSubShop.stProductMetaData(20, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_021 = new clSubShop.stProductMetaData(21, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_022 = new clSubShop.stProductMetaData(22, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_023 = new clSubShop.stProductMetaData(23, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_024 = new clSubShop.stProductMetaData(24, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_025 = new clSubShop.stProductMetaData(25, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_026 = new clSubShop.stProductMetaData(26, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_027 = new clSubShop.stProductMetaData(27, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_028 = new clSubShop.stProductMetaData(28, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_029 = new clSubShop.stProductMetaData(29, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_030 = new clSubShop.stProductMetaData(30, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_031 = new clSubShop.stProductMetaData(31, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_032 = new clSubShop.stProductMetaData(32, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_033 = new clSubShop.stProductMetaData(33, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_034 = new clSubShop.stProductMetaData(34, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_035 = new clSubShop.stProductMetaData(35, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_036 = new clSubShop.stProductMetaData(36, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_037 = new clSubShop.stProductMetaData(37, 0, 0, 0, 0, string.Empty);
		clSubShop.Ball_038u = new clSubShop.stProductMetaData(38, 4, 0, 0, 0, clIAPManager.cPRODUCT_CHAR_01);
		clSubShop.Ball_039u = new clSubShop.stProductMetaData(39, 4, 0, 0, 0, clIAPManager.cPRODUCT_CHAR_02);
		clSubShop.Ball_040u = new clSubShop.stProductMetaData(40, 4, 0, 0, 0, clIAPManager.cPRODUCT_CHAR_03);
		clSubShop.Ball_041u = new clSubShop.stProductMetaData(41, 4, 0, 0, 0, clIAPManager.cPRODUCT_CHAR_04);
		clSubShop.Ball_042dc = new clSubShop.stProductMetaData(42, 5, 0, 0, 0, string.Empty);
		clSubShop.Ball_043dc = new clSubShop.stProductMetaData(43, 5, 0, 0, 0, string.Empty);
		clSubShop.Ball_044dc = new clSubShop.stProductMetaData(44, 5, 0, 0, 0, string.Empty);
		clSubShop.Ball_045dc = new clSubShop.stProductMetaData(45, 5, 0, 0, 0, string.Empty);
		clSubShop.Ball_046dc = new clSubShop.stProductMetaData(46, 5, 0, 0, 0, string.Empty);
		clSubShop.Ball_047dc = new clSubShop.stProductMetaData(47, 5, 0, 0, 0, string.Empty);
		clSubShop.Ball_048dc = new clSubShop.stProductMetaData(48, 5, 0, 0, 0, string.Empty);
		clSubShop.Ball_049dc = new clSubShop.stProductMetaData(49, 5, 0, 0, 0, string.Empty);
		clSubShop.Ball_050dc = new clSubShop.stProductMetaData(50, 5, 0, 0, 0, string.Empty);
		clSubShop.Ball_051dc = new clSubShop.stProductMetaData(51, 5, 0, 0, 0, string.Empty);
		clSubShop.cProductMetaData = new clSubShop.stProductMetaData[]
		{
			clSubShop.Ball_000,
			clSubShop.Ball_001,
			clSubShop.Ball_002,
			clSubShop.Ball_003,
			clSubShop.Ball_004,
			clSubShop.Ball_005,
			clSubShop.Ball_006,
			clSubShop.Ball_007,
			clSubShop.Ball_008,
			clSubShop.Ball_009,
			clSubShop.Ball_010,
			clSubShop.Ball_011,
			clSubShop.Ball_012,
			clSubShop.Ball_013,
			clSubShop.Ball_014,
			clSubShop.Ball_015,
			clSubShop.Ball_016,
			clSubShop.Ball_017,
			clSubShop.Ball_018,
			clSubShop.Ball_019,
			clSubShop.Ball_020,
			clSubShop.Ball_021,
			clSubShop.Ball_022,
			clSubShop.Ball_023,
			clSubShop.Ball_024,
			clSubShop.Ball_025,
			clSubShop.Ball_026,
			clSubShop.Ball_027,
			clSubShop.Ball_028,
			clSubShop.Ball_029,
			clSubShop.Ball_030,
			clSubShop.Ball_031,
			clSubShop.Ball_032,
			clSubShop.Ball_033,
			clSubShop.Ball_034,
			clSubShop.Ball_035,
			clSubShop.Ball_036,
			clSubShop.Ball_037,
			clSubShop.Ball_038u,
			clSubShop.Ball_039u,
			clSubShop.Ball_040u,
			clSubShop.Ball_041u,
			clSubShop.Ball_042dc,
			clSubShop.Ball_043dc,
			clSubShop.Ball_044dc,
			clSubShop.Ball_045dc,
			clSubShop.Ball_046dc,
			clSubShop.Ball_047dc,
			clSubShop.Ball_048dc,
			clSubShop.Ball_049dc,
			clSubShop.Ball_050dc,
			clSubShop.Ball_051dc
		};
		// Resets the static request state; -1 means no social unlock is pending.
		clSubShop.seekBallToUnlock = false;
		clSubShop.executeSocialUnlockRequestState = -1;
		clSubShop.socialUnlockProductID = -1;
	}

	public const int cDEFAULT_REGULAR_BALL_PRICE = 200;

	/// <summary>
	/// Social network constants; social products store one of these in their cost field.
	/// </summary>
	public const int META_SOCIAL_FACEBOOK = 0;

	public const int META_SOCIAL_TWITTER = 1;

	public const int META_SOCIAL_INSTAGRAM = 2;

	/// <summary>
	/// Category values held in stProductMetaData.category. Other methods also test 0 to 6 as bare
	/// numbers, so these values must not change.
	/// </summary>
	public const int META_PRODUCT_CAT_PROGRESS = 0;

	public const int META_PRODUCT_CAT_REGULAR = 1;

	public const int META_PRODUCT_CAT_SOCIAL = 2;

	public const int META_PRODUCT_CAT_SPECIAL = 3;

	public const int META_PRODUCT_CAT_ULTIMATE = 4;

	public const int META_PRODUCT_CAT_CHALLENGE = 5;

	public const int META_PRODUCT_CAT_VR_UNLOCK = 6;

	public const int META_POWER_NONE = 0;

	public const int META_POWER_JUMP_POINTS_X2 = 1;

	public const int META_POWER_COINS_X2 = 2;

	public static clSubShop.stProductMetaData Ball_000;

	public static clSubShop.stProductMetaData Ball_001;

	public static clSubShop.stProductMetaData Ball_002;

	public static clSubShop.stProductMetaData Ball_003;

	public static clSubShop.stProductMetaData Ball_004;

	public static clSubShop.stProductMetaData Ball_005;

	public static clSubShop.stProductMetaData Ball_006;

	public static clSubShop.stProductMetaData Ball_007;

	public static clSubShop.stProductMetaData Ball_008;

	public static clSubShop.stProductMetaData Ball_009;

	public static clSubShop.stProductMetaData Ball_010;

	public static clSubShop.stProductMetaData Ball_011;

	public static clSubShop.stProductMetaData Ball_012;

	public static clSubShop.stProductMetaData Ball_013;

	public static clSubShop.stProductMetaData Ball_014;

	public static clSubShop.stProductMetaData Ball_015;

	public static clSubShop.stProductMetaData Ball_016;

	public static clSubShop.stProductMetaData Ball_017;

	public static clSubShop.stProductMetaData Ball_018;

	public static clSubShop.stProductMetaData Ball_019;

	public static clSubShop.stProductMetaData Ball_020;

	public static clSubShop.stProductMetaData Ball_021;

	public static clSubShop.stProductMetaData Ball_022;

	public static clSubShop.stProductMetaData Ball_023;

	public static clSubShop.stProductMetaData Ball_024;

	public static clSubShop.stProductMetaData Ball_025;

	public static clSubShop.stProductMetaData Ball_026;

	public static clSubShop.stProductMetaData Ball_027;

	public static clSubShop.stProductMetaData Ball_028;

	public static clSubShop.stProductMetaData Ball_029;

	public static clSubShop.stProductMetaData Ball_030;

	public static clSubShop.stProductMetaData Ball_031;

	public static clSubShop.stProductMetaData Ball_032;

	public static clSubShop.stProductMetaData Ball_033;

	public static clSubShop.stProductMetaData Ball_034;

	public static clSubShop.stProductMetaData Ball_035;

	public static clSubShop.stProductMetaData Ball_036;

	public static clSubShop.stProductMetaData Ball_037;

	public static clSubShop.stProductMetaData Ball_038u;

	public static clSubShop.stProductMetaData Ball_039u;

	public static clSubShop.stProductMetaData Ball_040u;

	public static clSubShop.stProductMetaData Ball_041u;

	public static clSubShop.stProductMetaData Ball_042dc;

	public static clSubShop.stProductMetaData Ball_043dc;

	public static clSubShop.stProductMetaData Ball_044dc;

	public static clSubShop.stProductMetaData Ball_045dc;

	public static clSubShop.stProductMetaData Ball_046dc;

	public static clSubShop.stProductMetaData Ball_047dc;

	public static clSubShop.stProductMetaData Ball_048dc;

	public static clSubShop.stProductMetaData Ball_049dc;

	public static clSubShop.stProductMetaData Ball_050dc;

	public static clSubShop.stProductMetaData Ball_051dc;

	/// <summary>
	/// Indexed by productID throughout the class and filled by the static constructor.
	/// </summary>
	public static clSubShop.stProductMetaData[] cProductMetaData;

	[Header("Pivots")]
	public clMenuPositionComponent pMainPivot;

	[Header("Swipe Control")]
	public clSwipeControl swipeControl;

	public GameObject productPrefab;

	[Header("Colors")]
	public Color colorDefaultCover;

	public Color colorSelectedCover;

	[Header("Sprites")]
	public Sprite sprGreyButton;

	public Sprite sprOrangeButton;

	[Header("Markers")]
	public GameObject markerChallenge;

	private int lastValidProductID = -1;

	/// <summary>
	/// Swipe block index last handled by ProcessSwipeControlUpdates; AddProducts sets it to the
	/// restored selection's block.
	/// </summary>
	private int lastSwipeControlIndex = -1;

	private int soundSwipeIndex = -1;

	private static clSubShop instance;

	public static bool seekBallToUnlock = false;

	/// <summary>
	/// Set by the back button handler and never cleared in this class; from then on it halts Update
	/// and touch handling for this instance.
	/// </summary>
	private bool willExit;

	/// <summary>
	/// -1 is idle and 0 to 4 are the steps of ProcessSocialUnlockRequest. The field is static, so a
	/// pending request outlives this instance and is picked up by the next shop's Update.
	/// </summary>
	public static int executeSocialUnlockRequestState = -1;

	public static int socialUnlockProductID = -1;

	private clSWBStoreProduct[] productsArray;

	private int socialFirstIndex;

	private int progressFirstIndex;

	private int regularFirstIndex;

	private int specialFirstIndex;

	private int ultimateFirstIndex;

	private int challengeFirstIndex;

	private int videoFirstIndex;

	/// <summary>
	/// Frame time accumulated during step 3, reset at step 0.
	/// </summary>
	private float socialUnlockElapsedTime;

	private int popupPleaseWaitID;

	private int videoRewardWaitPopup_ID;

	private bool doProcessVideoRewardTimer;

	private DateTime videoRewardTimer;

	/// <summary>
	/// Counter animation state: the start value is the running value, the end value is the target,
	/// and the increment is the per-frame step set by UpdatePlayerCurrency.
	/// </summary>
	private bool processCurrencyUpdate;

	private long processCurrencyStartValue;

	private long processCurrencyEndValue;

	private long processCurrencyIncrement;

	private int iapProductID;

	/// <summary>
	/// A value type, so every copy is independent. cost is a price in tokens for category 1, in
	/// jump points for category 3, and a social network constant for category 2. sku is the store
	/// ID used for in-app purchases and by GetProductIDFromSKU.
	/// </summary>
	public struct stProductMetaData
	{
		public stProductMetaData(int productID, int category, int cost, int power, int paramInt, string sku)
		{
			this.productID = productID;
			this.category = category;
			this.cost = cost;
			this.power = power;
			this.paramInt = paramInt;
			this.sku = sku;
		}

		public int productID;

		public int category;

		public int cost;

		public int power;

		public int paramInt;

		public string sku;
	}
}
