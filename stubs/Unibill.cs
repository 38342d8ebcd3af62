// Stand-in for the Unibill in-app billing SDK. The store is not rebuilt, so it answers unpaid:
// it reports ready, fails every purchase and restores nothing. Only a test's own call to
// CompletePurchase may complete one.
using System;
using System.Collections.Generic;

public enum UnibillState
{
	SUCCESS,
	CRITICAL_ERROR
}

public enum UnibillError
{
	PURCHASE_FAILED
}

public class PurchasableItem
{
	public string Id;

	public PurchasableItem(string id)
	{
		Id = id;
	}
}

public class PurchaseEvent
{
	public PurchasableItem PurchasedItem;

	public PurchaseEvent(PurchasableItem item)
	{
		PurchasedItem = item;
	}
}

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
	public static event Action<PurchasableItem> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseCancelled;

	static List<UnibillError> errors = new List<UnibillError>();

	public static UnibillError[] Errors
	{
		get { return errors.ToArray(); }
	}

	public static void Initialise()
	{
		Console.WriteLine("[Unibill] initialise: ready");
		if (onBillerReady != null)
		{
			onBillerReady(UnibillState.SUCCESS);
		}
	}

	public static void initiatePurchase(string itemId, string developerPayload)
	{
		Console.WriteLine("[Unibill] purchase of " + itemId + " asked: not paid");
		errors.Add(UnibillError.PURCHASE_FAILED);
		if (onPurchaseFailed != null)
		{
			onPurchaseFailed(new PurchasableItem(itemId));
		}
	}

	public static void restoreTransactions()
	{
		Console.WriteLine("[Unibill] restore transactions asked: nothing to restore");
	}

	// Seam, for a test's own calls only: the store reports the item paid.
	public static void CompletePurchase(string itemId)
	{
		Console.WriteLine("[Unibill] purchase of " + itemId + " completed");
		if (onPurchaseCompleteEvent != null)
		{
			onPurchaseCompleteEvent(new PurchaseEvent(new PurchasableItem(itemId)));
		}
	}
}
