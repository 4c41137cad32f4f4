/*
 * Wraps in-app purchasing done through VoodooSauce: it starts purchases and restores, applies
 * bought products to the player profile, and reports results to a caller's callback as cRESULT_OK
 * or cRESULT_FAILED. A request records one pending transaction and sets pPrgCtrl to FadeIn. Update
 * then shows a button-less wait popup. When a delegate callback or the Android back key ends the
 * transaction, pPrgCtrl moves to FadeOut and Update dismisses the popup. Nothing is attempted
 * until OnInitializeSuccess sets pAvailable.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class clIAPManager : MonoBehaviour, IPurchaseDelegate
{
	// .. Constants
	public static readonly string			cPRODUCT_NOADS 				= "noadsStoneSkimming";
	public static readonly string			cPRODUCT_CHAR_01			= "stoneSkimmingIapChar01";
	public static readonly string			cPRODUCT_CHAR_02			= "stoneSkimmingIapChar02";
	public static readonly string			cPRODUCT_CHAR_03			= "stoneSkimmingIapChar03";
	public static readonly string			cPRODUCT_CHAR_04			= "stoneSkimmingIapChar04";

	public static readonly string[]			cPRODUCTS					= new string[]
																		{
																			cPRODUCT_NOADS,
																			cPRODUCT_CHAR_01,
																			cPRODUCT_CHAR_02,
																			cPRODUCT_CHAR_03,
																			cPRODUCT_CHAR_04
																		};

	/// <summary>
	/// Result codes passed to the callbacks given to mPurchaseProduct and mRestoreTransactions.
	/// </summary>
	public const int						cRESULT_OK					= 1;
	public const int						cRESULT_FAILED 				= 2;

	// .. Structures & Enumerations
	#region Program Control 
	public enum enPrgCtrl { Null, FadeIn, PopUp, FadeOut }
		
	/// <summary>
	/// Drives the wait popup in Update: FadeIn shows it, PopUp waits for an outcome, FadeOut
	/// dismisses it, and Null means no popup is active.
	/// </summary>
	private enPrgCtrl				pPrgCtrl;
	#endregion

	public enum enEventType { Null, Purchase, Restore }
	public enum enTransaction	{ None, Purchasing, Purchased, Failed, Restoring, Restored }
	
	// .. Structures
	#region Transaction
	public struct stTransaction
	{
		public Action<int>			pCallback;
		public enTransaction		pStatus;
		public enEventType			pEventType;
		public String				pMsg;
	}

	/// <summary>
	/// Only one transaction is tracked; a new request overwrites the callback and event type of any
	/// pending one.
	/// </summary>
	private stTransaction			pTransaction;
		
	private readonly String			cSTATUS_MSG_PURCHASING		= "Product purchasing...";
	private readonly String			cSTATUS_MSG_PURCHASED		= "Product purchased!";
	private readonly String			cSTATUS_MSG_FAILED			= "Transaction failed!";
	private readonly String			cSTATUS_MSG_RESTORE			= "Products restored!";
	#endregion
	
	// .. Members
	private int						pPopUpID;
	private bool					pRestore;

	// .. IAP Purchases
	#region IAP Members
	private bool							pAvailable;
	#endregion	

	// .. IAP types Transactions
	#region IAPManager	Glue Code
	private void mApplyPurchase(string aProductID)
	{
		// The no-ads product hides any banner, marks the profile ad-free, saves it and turns on
		// premium mode, then returns before the shop lookup.
		if (String.CompareOrdinal(aProductID, clIAPManager.cPRODUCT_NOADS) == 0)
		{
			if (clGameRefs.pAdManager != null)
			{
				clGameRefs.pAdManager.mHideBanner();
			}
			// .. Profile
			clGameRefs.pProfileManager.mSetNoAds();
			clGameRefs.pProfileManager.mSaveData();
            VoodooSauce.EnablePremium();
			return;
		}
		
		Int32 lIdx;

		// Any other ID is mapped to a shop slot; -1 means the SKU is unknown, and the purchase
		// then changes nothing in the profile.
		lIdx = clSubShop.GetProductIDFromSKU(aProductID);
		if (lIdx != -1)
		{
			clGameRefs.pProfileManager.mSetShopPurchaseState(lIdx, true);
			clGameRefs.pProfileManager.mSaveData();
			return;
		}
	}
	#endregion	
	
	/// <summary>
	/// Records the callback and event type, and sets FadeIn so the next Update opens the wait
	/// popup.
	/// </summary>
	private void mTransactionStart(enEventType aEvenType, Action<int> aCallback)
	{
		pTransaction.pEventType 	= aEvenType;
		pTransaction.pCallback 		= aCallback;
		pTransaction.pStatus		= enTransaction.Purchasing;
		pTransaction.pMsg			= cSTATUS_MSG_PURCHASING;
		pPrgCtrl					= enPrgCtrl.FadeIn;
	}
	
	private void mTransactionStatus(enTransaction aStatus, String aMsg)
	{
		pTransaction.pStatus		= aStatus;
		pTransaction.pMsg			= aMsg;
	}
	
	/// <summary>
	/// Clears the callback so later delegate calls invoke nothing, and sets FadeOut so the next
	/// Update dismisses the popup.
	/// </summary>
	private void mTransactionEnd()
	{
		pTransaction.pStatus 		= enTransaction.None;
		pTransaction.pCallback 		= null;
		pTransaction.pMsg			= String.Empty;
		pPrgCtrl					= enPrgCtrl.FadeOut;
	}
	
	private void mTransactionCallback(int aResult)
	{
		if (pTransaction.pCallback != null)
		{
			pTransaction.pCallback.Invoke(aResult);
		}
	}

	public bool mIsAvailable()
	{
		return pAvailable;
	}

	/// <summary>
	/// Without store initialization, or with an empty ID, the callback gets cRESULT_FAILED at once
	/// and an error popup shows, with no transaction started; otherwise the outcome only reaches
	/// this class through OnPurchaseComplete or OnPurchaseFailure.
	/// </summary>
	public void mPurchaseProduct(String aProductID, Action<int> aCallback)
	{
		if (pAvailable && !String.IsNullOrEmpty(aProductID))
		{
			mTransactionStart(enEventType.Purchase, aCallback);
            VoodooSauce.Purchase(aProductID);
		}
		else
		{
			aCallback.Invoke(clIAPManager.cRESULT_FAILED);
			mShowPopPurchaseFailure();
		}
	}
	
	/// <summary>
	/// Same flow as mPurchaseProduct, but the transaction is marked as a restore, so a failure
	/// shows the restore error popup.
	/// </summary>
	public void mRestoreTransactions(Action<int> aCallback)
	{
		if (pAvailable)
		{
			mTransactionStart(enEventType.Restore, aCallback);
            VoodooSauce.RestorePurchases();
		}
		else
		{
			aCallback.Invoke(clIAPManager.cRESULT_FAILED);
			mShowPopRestoreFailure();
		}
	}

	/// <summary>
	/// Silent restore with no transaction, callback or popup. If OnPurchaseComplete then fires, it
	/// still applies the product, but it skips the status and popup steps unless another
	/// transaction is open.
	/// </summary>
	public void mRestoreTransactions()
	{
		if (pAvailable)
		{
            VoodooSauce.RestorePurchases();
		}
	}

	// .. get products prices
	public String mGetProductPrice(String aProductID)
	{
        // Returns an empty string until the store has initialized.
        if (pAvailable)
        {
            return VoodooSauce.GetLocalizedProductPrice(aProductID);
        }
        return string.Empty;
	}


	private void Awake()
	{
		clGameRefs.pIAPManager	= this;
        VoodooSauce.RegisterPurchaseDelegate(this);
	}

	private void Update()
	{
		// FadeIn opens the popup once and stores its ID; FadeOut later dismisses that same ID and
		// returns to Null.
		switch(pPrgCtrl)
		{
			case enPrgCtrl.FadeIn:
				pPopUpID	= clGameRefs.pMenuManager.pPopupManager.RequestPopupNoButtons(5
				                                                                      	, clLocStrings.cLST_POPUP_TITLE_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx]
					   																, clLocStrings.cLST_POPUP_MSG_CONNECTING_TO_THE_STORE[clGameData.pLocalization.pLanguageIdx]
					   																, String.Empty
							                                                        , false
						                                                            , 0.0f);
						pPrgCtrl	= enPrgCtrl.PopUp;
				break;
				
			case enPrgCtrl.PopUp:
				// On Android the back key abandons the wait, reports cRESULT_FAILED and closes the
				// popup; a later store answer finds no callback to invoke.
				if (Application.platform == RuntimePlatform.Android)
				{
					if(Input.GetKeyDown (KeyCode.Escape))
					{
						Debug.Log("IAPManager.Quit");
						mTransactionStatus(enTransaction.Failed, cSTATUS_MSG_FAILED);
						mTransactionCallback(clIAPManager.cRESULT_FAILED);
						mTransactionEnd();
					}
				}
				break;
				
			case enPrgCtrl.FadeOut:
				clGameRefs.pMenuManager.pPopupManager.RequestDismissPopUp(pPopUpID);
				pPrgCtrl							= enPrgCtrl.Null;
				break;
		
		}
	}
	
	// IAP Manager Event Interface Implementation START 
	
	// .. pop ups

	private void mShowPopPurchaseOK()
	{
	}
	
	private void mShowPopPurchaseFailure()
	{
		clGameRefs.pMenuManager.pPopupManager.RequestPopupOK(0
				                                        	, clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx]
															, clLocStrings.cLST_POPUP_MSG_TRANSACTION_FAILED[clGameData.pLocalization.pLanguageIdx] 
				   											, clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx]
															, String.Empty
					                                        , true);
	}
	
	private void mShowPopRestoreOK()
	{
		clGameRefs.pMenuManager.pPopupManager.RequestPopupOK(0
				                                        	, clLocStrings.cLST_POPUP_TITLE_ALERT[clGameData.pLocalization.pLanguageIdx]
				   											, clLocStrings.cLST_POPUP_MSG_TRANSACTIONS_HAVE_BEEN_RESTORED[clGameData.pLocalization.pLanguageIdx] 
															, clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx]
															, String.Empty
					                                        , true);
	}
	
	private void mShowPopRestoreFailure()
	{
		clGameRefs.pMenuManager.pPopupManager.RequestPopupOK(0
                                                            , clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx]
					   										, clLocStrings.cLST_POPUP_MSG_TRANSACTION_FAILED[clGameData.pLocalization.pLanguageIdx]
				   											, clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx]
															, String.Empty
					                                        , true);
	}

	/// <summary>
	/// Only place where pAvailable becomes true; after OnInitializeFailure it stays false, and
	/// purchase and restore requests fail immediately.
	/// </summary>
	public void OnInitializeSuccess()
	{
		UnityEngine.Debug.Log("PurchaseHandler.onInitialize: Success");
		pAvailable = true;
	}

	public void OnInitializeFailure(InitializationFailureReason reason)
	{
		UnityEngine.Debug.Log("PurchaseHandler.onInitialize: Failure - " + reason);
	}

	/// <summary>
	/// Applies the product before invoking the callback, so the profile is already updated when the
	/// caller hears cRESULT_OK; the status and popup steps run only while pPrgCtrl is not Null.
	/// </summary>
	public void OnPurchaseComplete(String productId)
	{
		UnityEngine.Debug.Log("PurchaseHandler.onSuccess: " + productId);
		mApplyPurchase(productId);
		mTransactionCallback(clIAPManager.cRESULT_OK);

		if (pPrgCtrl != enPrgCtrl.Null)
		{
			mTransactionStatus(enTransaction.Purchased, cSTATUS_MSG_PURCHASED);
			mTransactionEnd();
		}
	}
	
	/// <summary>
	/// The popup shown depends on whether the pending transaction was a purchase or a restore; as
	/// on completion, these steps run only while pPrgCtrl is not Null.
	/// </summary>
	public void OnPurchaseFailure(String productId, PurchaseFailureReason reason)
	{
		UnityEngine.Debug.Log("PurchaseHandler.onFailure " + reason);
		mTransactionCallback(clIAPManager.cRESULT_FAILED);
		if (pPrgCtrl != enPrgCtrl.Null)
		{
			if (pTransaction.pEventType == enEventType.Purchase)
			{
				mShowPopPurchaseFailure();
			}
			if (pTransaction.pEventType == enEventType.Restore)
			{
				mShowPopRestoreFailure();
			}
			mTransactionStatus(enTransaction.Failed, cSTATUS_MSG_FAILED);
			mTransactionEnd();
		}
	}

	// IAP Manager Event Interface Implementation END 
}
