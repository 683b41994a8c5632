/*
 * Runs the end-of-level screen. When the game-end notification arrives, it checks the current
 * achievement, saves progress on success, shows the component, and starts uploading scores and
 * fetching the high-score table. OnGUI then draws one of two panels. After a success it shows a
 * reward panel until Next is pressed. Otherwise it shows the scores panel, with the fetched table
 * and buttons to restart, go to the menu or quit. Start registers for the notification and
 * disables the component, so nothing is drawn until OnGameEnd passes true to show.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUILevelEnd : MonoBehaviour {

    public Texture2D textureReward;
    public Texture2D textureScores;
    public GUIStyle buttonStyle;
    public GUIStyle arrowStyle;
    public GUIStyle textStyle;
    public GUIStyle sliderStyle;
    public GUIStyle sliderButtonStyle;

    public Font font;
    public GUISkin skin;

    private bool paused;
    private Vector2 scrollPosition;
    private bool showReward;
    private int rewardId;
    private string rewardSentence;
    private string failSentence;
    private bool isSuccess;



    public virtual void OnEnable() {
    }

    public virtual void Start() {
                // Until OnGameEnd calls show(true), the component stays disabled and OnGUI draws
                // nothing.
                Notif.getInstance().Add(this, ApplicationModel.ON_GAME_END);
                show(false);
    }

    public virtual void OnGUI() {

        GUI.skin = skin;

        if(this.showReward) {
            GUI.BeginGroup(new Rect((Screen.width - this.textureReward.width) * 0.5f, (Screen.height - this.textureReward.height) * 0.5f, this.textureReward.width, this.textureReward.height));

                GUI.DrawTexture(new Rect(0, 0, this.textureReward.width, this.textureReward.height), this.textureReward);
                // rewardId still holds the achievement index from before the increment in
                // OnGameEnd, so the grade and text shown are for the goal just completed.
                GUI.Label(new Rect(0, 255, this.textureReward.width, 25), I18n.Get(RewardModel.REWARD_GRADE[this.rewardId]), skin.GetStyle("TextHighCenter"));

                GUI.BeginGroup(new Rect(180, 115,950, 640));
    
                    GUI.Label(new Rect(0, 15, 950, 25), this.rewardSentence +"\n"+ I18n.Get("nowGradded") , skin.GetStyle("TextMediumCenter"));
                    GUI.Label(new Rect(150, 300, 650, 150), I18n.Get(RewardModel.REWARD[this.rewardId]), skin.GetStyle("TextMediumCenterWrap"));
                    if( GUI.Button(new Rect(340, 425, 243, 85), I18n.Get("btNext"), this.buttonStyle) ) {
                      this.showReward = false;
                      // Picks up the index that OnGameEnd already incremented, so the scores
                      // panel's goal line shows the next achievement.
                      this.rewardId = PlayerStats.instance.currentAchievement;
                    }
                GUI.EndGroup();
            GUI.EndGroup();
        }
        else {
            GUI.BeginGroup(new Rect((Screen.width - this.textureScores.width) * 0.5f, (Screen.height - this.textureScores.height) * 0.5f, this.textureScores.width, this.textureScores.height));
                GUI.DrawTexture(new Rect(0, 0, this.textureScores.width, this.textureScores.height), this.textureScores);

                    // Drawn outside the inner group at the same offset, so it sits 25 pixels below
                    // the inner group's first line.
                    GUI.Label(new Rect(180, 140,950, 25), I18n.Get("currentGoal")+" "+I18n.Get(RewardModel.REWARD_ACHIEVEMENT[this.rewardId]), skin.GetStyle("TextMediumCenter"));


                if(!isSuccess)
                    GUI.Label(new Rect(0, 70,textureScores.width, 25), this.failSentence,skin.GetStyle("TextMediumCenter"));

                GUI.BeginGroup(new Rect(180, 115,950, 640));
                // On success this line is a summary of the run; on failure it is the column header
                // for the table below.
                if (isSuccess)
                    GUI.Label(new Rect(0, 0,950, 25), PlayerStats.instance.username +", "+ I18n.Get("youWon") +" "+ ApplicationModel.PLAYER_POINTS+" points "+I18n.Get("with") +" "+ ApplicationModel.PLAYER_KILLS_COUNT +" "+I18n.Get("killsAnd") +" "+ ApplicationModel.PLAYER_HEADSHOTS_COUNT+" HeadShots !" ,skin.GetStyle("TextMediumCenter"));
                else
                GUI.Label(new Rect(15, 80,950, 25), "P    username                             \t               kills     headshots     points",skin.GetStyle("TextLeft"));
                    string text = HighScore.output;
                    // "|"[0] is the char '|', so the fetched text is split into one string per
                    // pipe-separated field.
                    string[] array = text.Split("|"[0]); 
                    int x = 0;
                    int column = 0;
                    // Column widths in pixels; each field of HighScore.output starts widths[column]
                    // to the right of the previous one. column is never reset, so the output must
                    // split into at most eight fields.
                    int[] widths = new int[] {45,350,130,130,130,70,70,50};
                    // Shows a 350-pixel-high window onto 760 pixels of content; scrollPosition is
                    // kept in a field so the scroll offset persists between frames.
                    scrollPosition = GUI.BeginScrollView(new Rect(15, 100, 930, 350), scrollPosition, new Rect(0, 0, 900, 760));
                    GUIStyle textStyle = null;
                    for(int i = 0; i<array.Length; i++) {
                        // Columns 0 and 1 (rank and name) are left-aligned and the rest
                        // right-aligned. With the widths above, fields start at x = 0, 45, 395,
                        // 525, 655 and so on.
                        if(column<2)
                            textStyle = skin.GetStyle("TextLeft");
                        else
                            textStyle = skin.GetStyle("TextRight");
                        // Each field is one label 760 pixels high, the full content height, placed
                        // at y = 0.
                        GUI.Label(new Rect(x, 0, 200, 760),array[i],textStyle);
                        x = x+widths[column];
                        column++;
                    }
                    GUI.EndScrollView();
                GUI.EndGroup();

                if( GUI.Button(new Rect(100, 450, 243, 85), I18n.Get("btRestart"), this.buttonStyle) ) {
                    string currentScene = Utils.GetCurrentScene();
                    FadeToLevel(currentScene);
                }

                if( GUI.Button(new Rect(340, 450, 243, 85), I18n.Get("btExitToMenu"), this.buttonStyle) )
                    FadeToLevel("sceneMenu");


                if( GUI.Button(new Rect(580, 450, 243, 85), I18n.Get("btExitTheGame"), this.buttonStyle) )
                    StartCoroutine(QuitTheGame());
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Started as a coroutine so the featured ad call gets half a second before the application
    /// quits.
    /// </summary>
    public virtual IEnumerator QuitTheGame() {
        TapjoyManager.ShowFeaturedAd();

        // Wait a little, then exit.
        yield return new WaitForSeconds(.5f); // wait 0.5 seconds

        Application.Quit();
    }

    /// <summary>
    /// Does not load the scene itself; it sends the scene name with the fade notification.
    /// </summary>
    public virtual void FadeToLevel(string scene) {
            Notif.getInstance().Dispatch(this, ApplicationModel.ON_FADE_TO_SCENE, scene);
    }


    public virtual void OnGameEnd(Notification n) {

        TapjoyPlugin.GetFeaturedApp();

        // Captured before processAchievement and the increment, so the reward panel can show the
        // achievement just evaluated.
        rewardId = PlayerStats.instance.currentAchievement;
        if( PlayerStats.instance.processAchievement()) {
            rewardSentence = RewardModel.getSuccessSentence();
            PlayerStats.instance.currentAchievement ++;
            PlayerStats.Save();
            showReward = true;
            isSuccess = true;
        }
        else {
            isSuccess = false;
            failSentence = RewardModel.getFailSentence();
        }
        // n.data must be a boxed bool or the cast throws, and in that case the score coroutines
        // below never start.
        show((bool)n.data);

        // None of the three coroutines is awaited. OnGUI reads HighScore.output on every frame, so
        // the table shows whatever it holds when drawn.
        StartCoroutine(HighScore.PostScores(PlayerStats.instance.username, ApplicationModel.PLAYER_KILLS_COUNT, ApplicationModel.PLAYER_HEADSHOTS_COUNT, ApplicationModel.PLAYER_POINTS, ApplicationModel.CURRENT_LEVEL_GAME_ID));
        StartCoroutine(HighScore.PostUser(PlayerStats.instance.username, PlayerStats.instance.totalKills, PlayerStats.instance.totalHeadshots, PlayerStats.instance.getRealTotalPoints()));
        StartCoroutine(HighScore.GetScores(ApplicationModel.CURRENT_LEVEL_GAME_ID));
    }

    public virtual void show(bool value) {
        this.paused = value;
        // Toggling enabled is what starts and stops the OnGUI calls.
        enabled = value;
    }

}
