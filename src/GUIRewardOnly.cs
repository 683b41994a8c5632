/*
 * Reward screen for achievements. OnShowReward checks the current achievement. On success it
 * advances to the next one, saves points, sets the reward and pause flags, dispatches a pause and
 * enables itself; on failure it only picks a fail sentence. Scores are posted either way, and Next
 * clears the flags, unpauses and announces the new goal.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GUIRewardOnly : MonoBehaviour
{

    public Texture2D textureReward;

    public Texture2D textureScores;

    public GUIStyle buttonStyle;

    public GUIStyle arrowStyle;

    public GUIStyle textStyle;

    public GUIStyle sliderStyle;

    public GUIStyle sliderButtonStyle;

    public Font font;

    private bool paused = false;

    private Vector2 scrollPosition;

    private bool showReward = false;

    private int rewardId;

    private string rewardSentence;
    private string failSentence;

    private bool isSuccess = false;
    public GUISkin skin;
    public virtual void Start()
    {
        Notif.getInstance().Add(this, ApplicationModel.ON_SHOW_REWARD);
        this.show(false);
    }

    public virtual void OnGUI()
    {
        GUI.skin = this.skin;
        GUI.BeginGroup(new Rect((Screen.width - this.textureReward.width) * 0.5f, (Screen.height - this.textureReward.height) * 0.5f, this.textureReward.width, this.textureReward.height));
        GUI.DrawTexture(new Rect(0, 0, this.textureReward.width, this.textureReward.height), this.textureReward);

        GUI.Label(new Rect(0, 255, this.textureReward.width, 25), I18n.Get(RewardModel.REWARD_GRADE[rewardId]), skin.GetStyle("TextHighCenter"));

        GUI.BeginGroup(new Rect(180, 115, 950, 640));

        GUI.Label(new Rect(0, 15, 950, 25), rewardSentence + "\n" + I18n.Get("nowGradded"), skin.GetStyle("TextMediumCenter"));
        GUI.Label(new Rect(150, 300, 650, 150), I18n.Get(RewardModel.REWARD[rewardId]), skin.GetStyle("TextMediumCenterWrap"));

        if (GUI.Button(new Rect(340, 425, 243, 85), I18n.Get("btNext"), this.buttonStyle))
        {
            this.show(false);
            // Clearing SHOW_REWARD_MODE lets the pause menu draw again; show(false) has already
            // disabled this panel for the following GUI passes.
            ApplicationModel.SHOW_REWARD_MODE = false;
            ApplicationModel.IS_PAUSED = false;
            Notif.getInstance().Dispatch(this, ApplicationModel.ON_GAME_PAUSE, false);

            Notif.getInstance().Dispatch(this, ApplicationModel.ON_ACHIEVEMENT, I18n.Get("currentGoal") + I18n.Get(RewardModel.REWARD_ACHIEVEMENT[PlayerStats.instance.currentAchievement]));
            // OnShowReward has already advanced currentAchievement, so rewardId moves to the index
            // of the next goal.
            this.rewardId = PlayerStats.instance.currentAchievement;
        }
        GUI.EndGroup();
        GUI.EndGroup();
    }
    public virtual void OnShowReward(Notification n)
    {
        // rewardId is taken before the increment, so the screen names the achievement just
        // completed. With currentAchievement at 2, rewardId is 2 and the new goal becomes 3.
        this.rewardId = PlayerStats.instance.currentAchievement;
        if (PlayerStats.instance.processAchievement())
        {
            this.rewardSentence = RewardModel.getSuccessSentence();
            PlayerStats.instance.currentAchievement = PlayerStats.instance.currentAchievement + 1;
            PlayerStats.SaveCurrentPoints();
            this.isSuccess = true;
            // GUIPause skips drawing while this flag is set, so it stays hidden behind the reward
            // even though it listens for the pause dispatched below.
            ApplicationModel.SHOW_REWARD_MODE = true;
            ApplicationModel.IS_PAUSED = true;

            Notif.getInstance().Dispatch(this, ApplicationModel.ON_GAME_PAUSE, true);

            this.show(true);
        }
        else
        {
            this.isSuccess = false;
            this.failSentence = RewardModel.getFailSentence();
        }
        // Both posts run as coroutines for success and failure alike. One sends this run's counts
        // with the level id, the other the player's lifetime totals.
        StartCoroutine(HighScore.PostScores(PlayerStats.instance.username, ApplicationModel.PLAYER_KILLS_COUNT, ApplicationModel.PLAYER_HEADSHOTS_COUNT, ApplicationModel.PLAYER_POINTS, ApplicationModel.CURRENT_LEVEL_GAME_ID));
        StartCoroutine(HighScore.PostUser(PlayerStats.instance.username, PlayerStats.instance.totalKills, PlayerStats.instance.totalHeadshots, PlayerStats.instance.getRealTotalPoints()));
    }

    public virtual void show(bool value)
    {
        this.paused = value;
        this.enabled = value;
    }
}
