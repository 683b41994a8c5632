// Stand-in for the Google Play in-app billing plug-in (IABAndroid): it answers unpaid. Requests are
// logged and remembered, but no purchase ever succeeds and no purchase event is ever raised.

using UnityEngine;

public static class IABAndroid
{
    /// <summary>The key given to init (null before).</summary>
    public static string publicKey;

    /// <summary>How many purchases were asked for.</summary>
    public static int purchaseRequests;

    /// <summary>The product of the last purchase asked for (null when none).</summary>
    public static string lastProductId;

    /// <summary>Starts billing with the application's key.</summary>
    public static void init(string key)
    {
        publicKey = key;
        Debug.Log("IABAndroid: init");
    }

    /// <summary>Asks whether billing is available: no answer comes.</summary>
    public static void startCheckBillingAvailableRequest()
    {
        Debug.Log("IABAndroid: billing availability requested");
    }

    /// <summary>Asks to buy a product: nothing is bought.</summary>
    public static void purchaseProduct(string productId)
    {
        purchaseRequests++;
        lastProductId = productId;
        Debug.Log("IABAndroid: purchase of " + productId + " requested, not bought");
    }
}
