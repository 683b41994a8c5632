/*
 * Describes the store's six bonuses in parallel arrays, where index i in every array belongs to
 * bonus i. The static constructor fills the arrays once through init.
 */
using UnityEngine;

/// <summary>
/// The bonuses sold in the store, one entry an index in every array. Names and details are text
/// keys.
/// </summary>
[System.Serializable]
public class BonusModel
{
    public static string[] BONUS_NAMES;
    public static string[] BONUS_DETAILS;
    public static string[] BONUS_THUMBS;
    public static int[] BONUS_PRICE;
    public static int[] BONUS_POINTS;
    public static string[] BONUS_MARKET_ID;

    static BonusModel()
    {
        init();
    }

    public static void init()
    {
        // After the first run, init returns here, so calling it again changes nothing.
        if (BONUS_NAMES != null)
            return;
        BONUS_NAMES = new string[] { "bonusAlcohol", "bonusDrug", "bonusSlow", "bonusHealth", "bonusAmmo", "bonusPoints" };
        BONUS_DETAILS = new string[] { "bonusAlcoholDetails", "bonusDrugDetails", "bonusSlowDetails", "bonusHealthDetails", "bonusAmmoDetails", "bonusPointsDetails" };
        BONUS_THUMBS = new string[] { "alcohol", "drug", "slow", "health", "ammo", "points" };
        BONUS_PRICE = new int[] { 1, 1, 1, 2, 2, 3 };
        // Index 3, for example, is bonusHealth, priced 2 with 1500 points; names and details are
        // also I18n keys.
        BONUS_POINTS = new int[] { 800, 800, 1000, 1500, 1500, 2500 };
        BONUS_MARKET_ID = new string[] { "bonus_alcohol", "bonus_drug", "bonus_slow", "bonus_health", "bonus_ammo", "bonus_points" };
    }
}
