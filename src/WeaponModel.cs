/*
 * Weapon data is kept in six static parallel arrays, one weapon per index. The static constructor
 * calls init, which fills them only while WEAPONS_NAMES is null, so later calls leave them as they
 * are.
 */
using UnityEngine;

/// <summary>
/// The weapons, one entry an index in every array. The player starts with weapons 0 to 2; the
/// store sells 2 to 11. Names are shown as they are; details are text keys.
/// </summary>
[System.Serializable]
public class WeaponModel
{
    public static string[] WEAPONS_NAMES;
    public static string[] WEAPONS_THUMBS;
    public static string[] WEAPONS_DETAILS;
    public static int[] WEAPONS_PRICE;
    public static int[] WEAPONS_POINTS;
    public static string[] WEAPONS_MARKET_ID;

    static WeaponModel()
    {
        init();
    }

    public static void init()
    {
        // Only WEAPONS_NAMES is checked, so the other arrays are taken to be filled together with
        // it.
        if (WEAPONS_NAMES != null)
            return;
        // Each array lists twelve entries in the same order, so a new weapon must go at the same
        // index in all six.
        WEAPONS_NAMES = new string[] { "Machine gun", "Shotgun", "Rocket launcher", "Uzi", "Assault rifle", "Sniper rifle", "Double barrel", "Minigun", "Grenade launcher", "Flamethrower", "Crossbow", "Railgun" };
        WEAPONS_THUMBS = new string[] { "machinegun", "shotgun", "rocketlauncher", "uzi", "assaultrifle", "sniperrifle", "doublebarrel", "minigun", "grenadelauncher", "flamethrower", "crossbow", "railgun" };
        WEAPONS_DETAILS = new string[] { "weapon0Details", "weapon1Details", "weapon2Details", "weapon3Details", "weapon4Details", "weapon5Details", "weapon6Details", "weapon7Details", "weapon8Details", "weapon9Details", "weapon10Details", "weapon11Details" };
        // Weapons 0 to 2 cost 0 here and 0 points below; weapon 11, for example, costs 4 here and
        // 10000 points.
        WEAPONS_PRICE = new int[] { 0, 0, 0, 1, 1, 1, 2, 2, 2, 3, 3, 4 };
        WEAPONS_POINTS = new int[] { 0, 0, 0, 1000, 1500, 2000, 3000, 4000, 5000, 6500, 8000, 10000 };
        WEAPONS_MARKET_ID = new string[] { "weapon_0", "weapon_1", "weapon_2", "weapon_3", "weapon_4", "weapon_5", "weapon_6", "weapon_7", "weapon_8", "weapon_9", "weapon_10", "weapon_11" };
    }
}
