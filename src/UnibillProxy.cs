/*
 * Connects the Unibill billing library to the game. Start attaches handlers for the ready,
 * completion, failure and cancel events before initialising it. Purchases are started by item ID,
 * and completed purchases grant rewards through GameState and notify the UI controller.
 */
using UnityEngine;

public class UnibillProxy : MonoBehaviour {
	
	public static UnibillProxy Instance;

	// Constructor
	public UnibillProxy()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		
		Unibiller.onBillerReady += HandleonBillerReady;
		Unibiller.onPurchaseCompleteEvent += HandleonPurchaseCompleteEvent;
		Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
		Unibiller.onPurchaseCancelled += HandleonPurchaseCancelled;
		
		// Start
		Unibiller.Initialise();
	}

	void HandleonPurchaseCancelled (PurchasableItem obj)
	{
		UIController.Instance.PurchaseCancelled();
	}

	void HandleonPurchaseFailed (PurchasableItem obj)
	{
		UIController.Instance.PurchaseFailed();
	}
	
	public void PurchaseItem(string itemID)
	{		
		Debug.Log ("Purchasing: " + itemID);
		UIController.Instance.PurchaseStart();
		Unibiller.initiatePurchase(itemID, string.Empty);
	}
	
	// Restore Purchases
	public void RestorePurchases()
	{
		Unibiller.restoreTransactions();
	}

	void HandleonPurchaseCompleteEvent (PurchaseEvent obj)
	{
		// Only IDs listed in Purchase.PurchasableItems grant anything. An unknown ID gets no
		// reward and no UI callback.
		if (Purchase.PurchasableItems.Contains(obj.PurchasedItem.Id))
		{
			// Get item
			int[] item = (int[])Purchase.PurchasableItems[obj.PurchasedItem.Id];

			// The entry holds gold, then cash, then a membership flag where 1 sets IsMember. Every
			// granted purchase also turns ads off.
			GameState.AddGold(item[0]);
			GameState.AddCash(item[1]);
			
			if (item[2] == 1)
				GameState.IsMember = true;
			
			GameState.EnableAds = false;
			
			UIController.Instance.PurchaseSucceeded();
		}
	}
	
	void HandleonBillerReady (UnibillState obj)
	{
		if (obj == UnibillState.CRITICAL_ERROR) 
		{
			Debug.Log("Unibill error: " + Unibiller.Errors);
		}
		else
		{
			Debug.Log("Unibill is ready!");
		}
	}
}
