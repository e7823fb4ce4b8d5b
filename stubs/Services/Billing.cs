// Stand-in for the billing plug-in on StartUpGameObject: it receives "Buy" and answers unpaid, so
// nothing is granted. Only a test's own call may set Paid; then it sends AnimInApp(sku) to
// "Main Camera" as the store would after a purchase.
using UnityEngine;

public class BillingStandIn : MonoBehaviour
{
    public static bool Paid;

    void Buy(string sku)
    {
        if (!Paid)
        {
            Debug.Log("billing: purchase of " + sku + " not paid");
            return;
        }
        Debug.Log("billing: purchase of " + sku + " paid");
        GameObject.Find("Main Camera").SendMessage("AnimInApp", sku);
    }
}
