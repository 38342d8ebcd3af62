/*
 * Sends a purchase of the configured itemID to UnibillProxy.Instance when Purchase is invoked.
 */
using UnityEngine;

public class PurchaseButton : MonoBehaviour {

	public string itemID;
	
	public void Purchase()
	{
		UnibillProxy.Instance.PurchaseItem(itemID);	
	}
}
