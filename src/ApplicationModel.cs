/*
 * Holds the game's state as static fields that every script reads and writes: mode flags, the
 * running game's counters, the stock of consumables, the weapon and level in play, and store
 * settings. The class has no methods, so nothing in it ever resets these values. Since every field
 * is static or const, an instance carries no data even though the class is marked serializable.
 */
using UnityEngine;

/// <summary>
/// The game's shared state and notification names. Each ON_... value is the name of the method
/// its observers declare, since Notif calls that method by message.
/// </summary>
[System.Serializable]
public class ApplicationModel
{
    // Notifications
    public const string ON_ACHIEVEMENT = "OnAchievement";
    public const string ON_CLICK_ALCOHOL = "OnClickAlcohol";
    public const string ON_CLICK_DRUG = "OnClickDrug";
    public const string ON_CLICK_FIRE = "OnClickFire";
    public const string ON_CLICK_QUIT = "OnClickQuit";
    public const string ON_CLICK_SLOW = "OnClickSlow";
    public const string ON_EXPLOSION_HAPPEN = "OnExplosionHappen";
    public const string ON_FADE_TO_SCENE = "OnFadeToScene";
    public const string ON_GAME_END = "OnGameEnd";
    public const string ON_GAME_PAUSE = "OnGamePause";
    public const string ON_LOAD_NEXT_SCENE = "OnLoadNextScene";
    public const string ON_MUSIC_VOLUME_CHANGED = "OnMusicVolumeChanged";
    public const string ON_PLAYER_ACCESS_LEVEL = "OnPlayerAccessLevel";
    public const string ON_PLAYER_COMPLETE_LEVEL = "OnPlayerCompleteLevel";
    public const string ON_PLAYER_DAMAGED = "OnPlayerDamaged";
    public const string ON_PLAYER_DIE = "OnPlayerDie";
    public const string ON_PLAYER_FIRE = "OnPlayerFire";
    public const string ON_PLAYER_GRAB_PINUP = "OnPlayerGrabPinup";
    public const string ON_PLAYER_HEALTH_CHANGE = "OnPlayerHealthChange";
    public const string ON_SHOW_REWARD = "OnShowReward";
    public const string ON_TIME_OUT = "OnTimeOut";
    public const string ON_TIP = "OnTip";

    // Flags
    public static bool POPUP_MODE = false;
    /// <summary>
    /// Each flag starts false at the class's first use and keeps its last assigned value across
    /// scene loads, since static fields are not reset when a scene loads.
    /// </summary>
    public static bool IS_PAUSED = false;
    public static bool SHOW_REWARD_MODE = false;
    public static bool IS_LOADING = false;
    public static bool ALCOHOL_MODE = false;
    public static bool DRUG_MODE = false;
    public static bool BULLET_MODE = false;

    // This game's figures
    public static int PLAYER_POINTS = 0;
    /// <summary>
    /// These counters start at 0 only once per run, not once per game.
    /// </summary>
    public static int PLAYER_KILLS_COUNT = 0;
    public static int PLAYER_HEADSHOTS_COUNT = 0;
    public static int PLAYER_PERFECT_HEADSHOTS_COUNT = 0;
    public static int PLAYER_PINUPS_COUNT = 0;
    public static int PLAYER_BEST_COMBO = 0;
    public static int PLAYER_COMBOS_COUNT = 0;
    public static int PLAYER_ALCOHOL_COUNT = 0;
    public static int PLAYER_DRUG_COUNT = 0;

    // Stock a game starts with
    public const int DEFAULT_ALCOHOL_REMAINING = 3;
    public const int DEFAULT_DRUG_REMAINING = 3;
    public const int DEFAULT_BULLET_REMAINING = 2;
    /// <summary>
    /// Each REMAINING counter takes its DEFAULT_ value only at first use, for example 3 bottles and
    /// 2 bullets; a later game starts with a full stock only if something assigns the DEFAULT_
    /// constants again.
    /// </summary>
    public static int PLAYER_ALCOHOL_REMAINING = DEFAULT_ALCOHOL_REMAINING;
    public static int PLAYER_DRUG_REMAINING = DEFAULT_DRUG_REMAINING;
    public static int PLAYER_BULLET_REMAINING = DEFAULT_BULLET_REMAINING;

    // Weapon and level being played
    public static int CURRENT_WEAPON_ID = 0;
    public static int CURRENT_LEVEL_GAME_ID = 0;
    public static int CURRENT_LEVEL_STEP = 0;

    // Store. No billing key is made, so it stays empty.
    public static string ANDROID_MARKET_KEY = "";
    public static string ANDROID_APP_ID = "com.studio.zombies";
    public static bool IS_AMAZON_STORE = false;
}
