// Stand-in for the VoodooSauce SDK (analytics, cross-promo and the app store) and Unity IAP's two
// enums. Analytics calls write a line; no cross-promo is shown. The store answers unpaid: it reports
// initialisation, refuses every purchase half a second later, and finds nothing to restore. Only a test's
// own call (AnswerPaidForTest) may make it answer paid.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

namespace UnityEngine.Purchasing
{
	public enum InitializationFailureReason
	{
		PurchasingUnavailable = 0,
		NoProductsAvailable = 1,
		AppNotKnown = 2,
	}

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable = 0,
		ExistingPurchasePending = 1,
		ProductUnavailable = 2,
		SignatureInvalid = 3,
		UserCancelled = 4,
		PaymentDeclined = 5,
		DuplicateTransaction = 6,
		Unknown = 7,
	}
}

public interface IPurchaseDelegate
{
	void OnInitializeSuccess();
	void OnInitializeFailure(InitializationFailureReason reason);
	void OnPurchaseComplete(string productId);
	void OnPurchaseFailure(string productId, PurchaseFailureReason reason);
}

public class AssetModel
{
}

public static class VoodooSauce
{
	// The store answers after this many seconds
	const float cSTORE_DELAY = 0.5f;

	static IPurchaseDelegate pDelegate;
	static HashSet<string> pPaidForTest = new HashSet<string>();

	public static void AnswerPaidForTest(string productId)
	{
		pPaidForTest.Add(productId);
	}

	public static void RegisterPurchaseDelegate(IPurchaseDelegate purchaseDelegate)
	{
		pDelegate = purchaseDelegate;
		pDelegate.OnInitializeSuccess();
	}

	public static void Purchase(string productId)
	{
		StandIn.Out.WriteLine("VoodooSauce.Purchase: " + productId);
		StandIn.Later(cSTORE_DELAY, () =>
		{
			if (pPaidForTest.Contains(productId))
			{
				pDelegate.OnPurchaseComplete(productId);
			}
			else
			{
				pDelegate.OnPurchaseFailure(productId, PurchaseFailureReason.PaymentDeclined);
			}
		});
	}

	public static void RestorePurchases()
	{
		StandIn.Out.WriteLine("VoodooSauce.RestorePurchases");
		StandIn.Later(cSTORE_DELAY, () => pDelegate.OnPurchaseFailure(string.Empty, PurchaseFailureReason.ProductUnavailable));
	}

	public static string GetLocalizedProductPrice(string productId)
	{
		return string.Empty;
	}

	public static void ShowCrossPromo(Action<AssetModel> onSuccess, Action onFailure)
	{
		onFailure();
	}

	public static void HideCrossPromo()
	{
	}

	public static void EnablePremium()
	{
		StandIn.Out.WriteLine("VoodooSauce.EnablePremium");
	}

	public static void OnGameStarted()
	{
		StandIn.Out.WriteLine("VoodooSauce.OnGameStarted");
	}

	public static void OnGameFinished(int score)
	{
		StandIn.Out.WriteLine("VoodooSauce.OnGameFinished: " + score);
	}

	public static void TrackTenjinCustomEvent(string eventName)
	{
		StandIn.Out.WriteLine("VoodooSauce.TrackTenjinCustomEvent: " + eventName);
	}
}
