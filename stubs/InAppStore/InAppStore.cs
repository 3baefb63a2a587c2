// Stand-in for the in-app store plug-in (billing is not here): on Start it sends setProductLabels with the prices
// of its products; BuyProductID answers unpaid and grants nothing, unless a test itself sets testPays.
using System.Collections;
using UnityEngine;

public class InAppStore : MonoBehaviour
{
    public string[] productIDs = new string[0];
    public string[] prices = new string[0];
    public bool testPays;

    void Start()
    {
        Hashtable labels = new Hashtable();
        for (int i = 0; i < productIDs.Length; i++)
            labels[productIDs[i].Substring(productIDs[i].LastIndexOf('.') + 1)] = prices[i];
        gameObject.SendMessage("setProductLabels", labels);
    }

    void BuyProductID(string productID)
    {
        if (!testPays) {
            Debug.Log("Store: " + productID + " not paid, nothing granted");
            return;
        }
        Debug.Log("Store: " + productID + " paid");
        gameObject.SendMessage("purchaseSuccess", productID);
    }
}
