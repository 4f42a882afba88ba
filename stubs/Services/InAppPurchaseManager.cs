// Stand-in for the billing service: every purchase is answered unpaid; only a test can answer one paid.
using UnityEngine;
using EasyMobile;

public class InAppPurchaseManager
{
    public static readonly InAppPurchaseManager instance = new InAppPurchaseManager();

    public static event System.Action<bool, string> OnFinishedPurchase;

    /// <summary>
    /// Null for an id that is not in PurchaseIds.
    /// </summary>
    public IAPProduct GetProductById(string id)
    {
        return System.Array.Exists(PurchaseIds.products, p => p.id == id) ? new IAPProduct(id) : null;
    }

    /// <summary>
    /// For the store's buy buttons: nothing is paid here, so the answer is always unpaid.
    /// </summary>
    public void BuyProduct(string id)
    {
        Debug.Log("InAppPurchase: buy " + id + " -> not paid");
        if (OnFinishedPurchase != null)
            OnFinishedPurchase(false, id);
    }

    /// <summary>
    /// Tests only: answers a purchase of id as paid. Nothing in the game or host calls this.
    /// </summary>
    public static void AnswerPaidForTest(string id)
    {
        Debug.Log("InAppPurchase: test answers " + id + " paid");
        if (OnFinishedPurchase != null)
            OnFinishedPurchase(true, id);
    }
}
