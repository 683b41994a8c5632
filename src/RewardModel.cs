using UnityEngine;

/// <summary>
/// The grades. Reaching goal i in one game (at least REWARD_GOAL_KILLS[i] kills) earns grade i and
/// its reward, then goal i + 1 is next. The last entry is the end: it has no goal left to reach.
/// </summary>
[System.Serializable]
public class RewardModel
{
    /// <summary>Goal text keys.</summary>
    public static string[] REWARD_ACHIEVEMENT = new string[] { "goal0", "goal1", "goal2", "goal3", "goal4", "goalDone" };
    /// <summary>Grade name keys.</summary>
    public static string[] REWARD_GRADE = new string[] { "grade0", "grade1", "grade2", "grade3", "grade4", "grade5" };
    /// <summary>Reward text keys.</summary>
    public static string[] REWARD = new string[] { "reward0", "reward1", "reward2", "reward3", "reward4", "reward5" };
    /// <summary>Kills in one game that reach each goal (the last grade has none).</summary>
    public static int[] REWARD_GOAL_KILLS = new int[] { 10, 25, 50, 75, 100, 0 };

    /// <summary>
    /// Says that the current goal is reached.
    /// </summary>
    public static string getSuccessSentence()
    {
        return I18n.Get("goalReached") + I18n.Get(REWARD_ACHIEVEMENT[PlayerStats.instance.currentAchievement]);
    }

    /// <summary>
    /// Says that the current goal is missed, or that none is left.
    /// </summary>
    public static string getFailSentence()
    {
        int current = PlayerStats.instance.currentAchievement;
        if (current >= REWARD_ACHIEVEMENT.Length - 1)
            return I18n.Get("goalDone");
        return I18n.Get("goalFailed") + I18n.Get(REWARD_ACHIEVEMENT[current]);
    }
}
