using UnityEngine;

/// <summary>
/// The player's settings, lifetime totals and unlocked items, kept with PlayerPrefs. Loaded once,
/// on the first Grab() or instance access, which also loads the texts' language.
/// </summary>
[System.Serializable]
public class PlayerStats
{
    private static PlayerStats loaded;

    public static PlayerStats instance
    {
        get { return Grab(); }
    }

    public string username = string.Empty;
    public string langPref = I18n.EN;
    public bool useGyroscope = false;
    public float joystickSensibility = 0.5f;
    public float musicVolume = 1;
    public float fxVolume = 1;
    public int currentAchievement = 0;
    public int totalKills = 0;
    public int totalHeadshots = 0;
    public int totalPoints = 0;
    public bool[] unlockedLevels;
    public bool[] unlockedWeapons;
    public bool[] unlockedBonus;

    public static PlayerStats Grab()
    {
        if (loaded == null)
        {
            loaded = new PlayerStats();
            loaded.Load();
            I18n.Load();
        }
        return loaded;
    }

    /// <summary>
    /// Drops the loaded stats, so that the next Grab() reads PlayerPrefs again.
    /// </summary>
    public static void Clear()
    {
        loaded = null;
    }

    public virtual void Load()
    {
        username = PlayerPrefs.GetString("username", string.Empty);
        langPref = PlayerPrefs.GetString("langPref", I18n.EN);
        useGyroscope = PlayerPrefs.GetInt("useGyroscope", 0) == 1;
        joystickSensibility = PlayerPrefs.GetFloat("joystickSensibility", 0.5f);
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1);
        fxVolume = PlayerPrefs.GetFloat("fxVolume", 1);
        currentAchievement = PlayerPrefs.GetInt("currentAchievement", 0);
        totalKills = PlayerPrefs.GetInt("totalKills", 0);
        totalHeadshots = PlayerPrefs.GetInt("totalHeadshots", 0);
        totalPoints = PlayerPrefs.GetInt("totalPoints", 0);
        // The first level and the first three weapons are the player's from the start.
        unlockedLevels = LoadFlags("unlockedLevels", LevelModel.LEVELS_MARKET_ID.Length, 1);
        unlockedWeapons = LoadFlags("unlockedWeapons", WeaponModel.WEAPONS_MARKET_ID.Length, 3);
        unlockedBonus = LoadFlags("unlockedBonus", BonusModel.BONUS_MARKET_ID.Length, 0);
    }

    /// <summary>
    /// Writes the loaded stats to PlayerPrefs.
    /// </summary>
    public static void Save()
    {
        PlayerStats stats = Grab();
        PlayerPrefs.SetString("username", stats.username);
        PlayerPrefs.SetString("langPref", stats.langPref);
        PlayerPrefs.SetInt("useGyroscope", stats.useGyroscope ? 1 : 0);
        PlayerPrefs.SetFloat("joystickSensibility", stats.joystickSensibility);
        PlayerPrefs.SetFloat("musicVolume", stats.musicVolume);
        PlayerPrefs.SetFloat("fxVolume", stats.fxVolume);
        PlayerPrefs.SetInt("currentAchievement", stats.currentAchievement);
        PlayerPrefs.SetInt("totalKills", stats.totalKills);
        PlayerPrefs.SetInt("totalHeadshots", stats.totalHeadshots);
        PlayerPrefs.SetInt("totalPoints", stats.totalPoints);
        PlayerPrefs.SetString("unlockedLevels", FlagsToString(stats.unlockedLevels));
        PlayerPrefs.SetString("unlockedWeapons", FlagsToString(stats.unlockedWeapons));
        PlayerPrefs.SetString("unlockedBonus", FlagsToString(stats.unlockedBonus));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Keeps the stats as they are now, the lifetime totals grown during the game included.
    /// </summary>
    public static void SaveCurrentPoints()
    {
        Save();
    }

    /// <summary>
    /// The points the player can spend: their own and their Tapjoy balance.
    /// </summary>
    public virtual int getRealTotalPoints()
    {
        return totalPoints + TapjoyPlugin.tapPoints;
    }

    /// <summary>
    /// Unlocks the level, weapon or bonus sold under this market id.
    /// </summary>
    public virtual void UnlockItemByStoreId(string storeId)
    {
        Unlock(unlockedLevels, LevelModel.LEVELS_MARKET_ID, storeId);
        Unlock(unlockedWeapons, WeaponModel.WEAPONS_MARKET_ID, storeId);
        Unlock(unlockedBonus, BonusModel.BONUS_MARKET_ID, storeId);
    }

    /// <summary>
    /// Whether this game's kills reach the current goal. The last grade has no goal, so it is
    /// never passed.
    /// </summary>
    public virtual bool processAchievement()
    {
        if (currentAchievement >= RewardModel.REWARD_GOAL_KILLS.Length - 1)
            return false;
        return ApplicationModel.PLAYER_KILLS_COUNT >= RewardModel.REWARD_GOAL_KILLS[currentAchievement];
    }

    private static void Unlock(bool[] flags, string[] marketIds, string storeId)
    {
        for (int i = 0; i < flags.Length; i++)
        {
            if (marketIds[i] == storeId)
                flags[i] = true;
        }
    }

    /// <summary>
    /// Reads flags saved as "1,0,0"; with nothing saved, the first unlockedAtStart are set.
    /// </summary>
    private static bool[] LoadFlags(string key, int size, int unlockedAtStart)
    {
        bool[] flags = new bool[size];
        string saved = PlayerPrefs.GetString(key, string.Empty);
        if (saved == string.Empty)
        {
            for (int i = 0; i < unlockedAtStart; i++)
                flags[i] = true;
            return flags;
        }
        string[] parts = saved.Split(',');
        for (int i = 0; i < size && i < parts.Length; i++)
            flags[i] = parts[i] == "1";
        return flags;
    }

    private static string FlagsToString(bool[] flags)
    {
        string text = string.Empty;
        for (int i = 0; i < flags.Length; i++)
            text += (i > 0 ? "," : "") + (flags[i] ? "1" : "0");
        return text;
    }
}
