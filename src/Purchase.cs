/*
 * Prices items and pays for them from the player's GameState balances. Item with a members-only
 * flag picks cash when that is allowed and affordable, otherwise gold, and the PaymentType
 * overload then checks that balance again before spending. IAP only logs the product id and
 * reports COMPLETE.
 */
using UnityEngine;
using System.Collections;

public class Purchase
{
    static Purchase()
    {
        // Maps each store product id to a three-int array; only the gold packs have a nonzero
        // first element.
        PurchasableItems = new System.Collections.Hashtable();
        PurchasableItems["com.rendavo.exotics.100gold"] = new int[] { 100, 0, 0 };
        PurchasableItems["com.rendavo.exotics.250gold"] = new int[] { 250, 0, 0 };
        PurchasableItems["com.rendavo.exotics.500gold"] = new int[] { 500, 0, 0 };
        PurchasableItems["com.rendavo.exotics.750gold"] = new int[] { 750, 0, 0 };
        PurchasableItems["com.rendavo.exotics.tip"] = new int[] { 0, 0, 0 };
    }

    public static System.Collections.Hashtable PurchasableItems;

    public static PurchaseStatus IAP(string id)
    {
        Debug.Log("IAP Purchase: " + id);
        return PurchaseStatus.COMPLETE;
    }
    
    public static PurchaseStatus Item(int cashCost, bool membersOnly)
    {
        Debug.Log("Members only? " + membersOnly);
        Debug.Log("Is Member? " + GameState.IsMember);
        
        var goldCost = Utility.CashCostToGoldCost(cashCost);
        
        if(GameState.Cash >= cashCost)
        {
            // A members-only item falls through to gold for non-members, even when cash would
            // cover it.
            if(!membersOnly || (membersOnly && GameState.IsMember))
            {
                return Item(cashCost, PaymentType.CASH);
            }
        }
        if(GameState.Gold >= goldCost)
        {
            return Item(cashCost, PaymentType.GOLD);
        }

        Debug.Log("Couldn't purchase, insufficient funds!");
        return PurchaseStatus.INSUFFICIENT_FUNDS;
    }
    
    /// <summary>
    /// Defaults to not members-only.
    /// </summary>
    public static PurchaseStatus Item(int cashCost)
    {
        return Item(cashCost, false);
    }

    /// <summary>
    /// Gold cost comes from Utility.CashCostToGoldCost; FREE or any other type spends nothing and
    /// returns ERROR.
    /// </summary>
    public static PurchaseStatus Item(int cashCost, PaymentType paymentType)
    {
        var goldCost = Utility.CashCostToGoldCost(cashCost);
        Debug.Log("Cash Balance: " + GameState.Cash);
        Debug.Log("Gold Balance: " + GameState.Gold);
        if(paymentType == PaymentType.CASH)
        {
            if(cashCost > GameState.Cash)
            {
                return PurchaseStatus.INSUFFICIENT_FUNDS;
            }

            GameState.SpendCash(cashCost);
            return PurchaseStatus.COMPLETE;
        }
        else if(paymentType == PaymentType.GOLD)
        {
            if(goldCost > GameState.Gold)
            {
                return PurchaseStatus.INSUFFICIENT_FUNDS;
            }

            GameState.SpendGold(goldCost);
            return PurchaseStatus.COMPLETE;
        }

        return PurchaseStatus.ERROR;
    }
}

public enum PaymentType { CASH, GOLD, FREE }
public enum PurchaseStatus { COMPLETE, INSUFFICIENT_FUNDS, ERROR }
