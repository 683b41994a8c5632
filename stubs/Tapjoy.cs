// Stand-in for the Tapjoy ads and offers plug-in (TapjoyPlugin, TapjoyManager): it shows nothing,
// only counts and logs what was asked, and keeps the tap-points balance, which is 0 until a run
// credits it with AwardTapPoints; spending lowers it.

using UnityEngine;

public static class TapjoyPlugin
{
    /// <summary>The player's tap-points balance.</summary>
    public static int tapPoints;

    /// <summary>How many times the featured app was asked for.</summary>
    public static int featuredAppRequests;

    /// <summary>How many times the offer wall was asked for.</summary>
    public static int offersShown;

    /// <summary>Credits the balance (what Tapjoy does when an offer is completed).</summary>
    public static void AwardTapPoints(int amount)
    {
        if (amount <= 0)
        {
            Debug.Log("Tapjoy: award of " + amount + " tap points ignored");
            return;
        }
        tapPoints += amount;
        Debug.Log("Tapjoy: awarded " + amount + " tap points, balance " + tapPoints);
    }

    /// <summary>Asks for the featured app: nothing comes back.</summary>
    public static void GetFeaturedApp()
    {
        featuredAppRequests++;
        Debug.Log("Tapjoy: featured app requested");
    }

    /// <summary>Asks for the offer wall: nothing is shown.</summary>
    public static void ShowOffers()
    {
        offersShown++;
        Debug.Log("Tapjoy: offers requested");
    }

    /// <summary>Lowers the balance by amount, never below 0.</summary>
    public static void SpendTapPoints(int amount)
    {
        if (amount <= 0)
        {
            Debug.Log("Tapjoy: spend of " + amount + " tap points ignored");
            return;
        }
        tapPoints = amount >= tapPoints ? 0 : tapPoints - amount;
        Debug.Log("Tapjoy: spent " + amount + " tap points, balance " + tapPoints);
    }
}

public static class TapjoyManager
{
    /// <summary>How many times the featured ad was asked for.</summary>
    public static int featuredAdsShown;

    /// <summary>Asks for the featured ad: nothing is shown.</summary>
    public static void ShowFeaturedAd()
    {
        featuredAdsShown++;
        Debug.Log("Tapjoy: featured ad requested");
    }
}
