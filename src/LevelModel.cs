/*
 * Holds the levels as parallel static arrays, index i of each describing level i, filled once by
 * init from the static constructor or an earlier call. PlayerStats sizes its unlocked-level flags
 * by the length of LEVELS_MARKET_ID.
 */
using UnityEngine;

/// <summary>
/// The levels, one entry an index in every array. Names are shown as they are; details are text
/// keys.
/// </summary>
[System.Serializable]
public class LevelModel
{
    public static string[] LEVELS_NAMES;
    public static string[] LEVELS_THUMBS;
    public static string[] LEVELS_BIG_THUMBS;
    public static string[] LEVELS_DETAILS;
    public static int[] LEVELS_POINTS;
    public static int[] LEVELS_PRICE;
    public static int[] LEVELS_GAME_ID;
    public static string[] LEVELS_SCENES;
    public static string[] LEVELS_MARKET_ID;

    static LevelModel()
    {
        init();
    }

    public static void init()
    {
        // LEVELS_NAMES stands for all the arrays: once it is set, later calls return at once and
        // keep the existing tables.
        if (LEVELS_NAMES != null)
            return;
        // Every array must keep the same length; here that is one level, at index 0.
        LEVELS_NAMES = new string[] { "Downtown" };
        LEVELS_THUMBS = new string[] { "level1" };
        LEVELS_BIG_THUMBS = new string[] { "level1Big" };
        LEVELS_DETAILS = new string[] { "level1Details" };
        LEVELS_POINTS = new int[] { 0 };
        LEVELS_PRICE = new int[] { 0 };
        LEVELS_GAME_ID = new int[] { 1 };
        LEVELS_SCENES = new string[] { "sceneLevel1" };
        LEVELS_MARKET_ID = new string[] { "level_1" };
    }
}
