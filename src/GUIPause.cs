/*
 * Pause menu drawn with immediate-mode GUI. Start registers for the game-pause notification and
 * hides the component, and OnGamePause turns the menu on or off with the bool that the
 * notification carries. While enabled, OnGUI shows one of two things: a centred panel with resume,
 * restart, help and end-game buttons, or a full-screen help image in the player's language. It
 * draws nothing while a reward screen is up.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GUIPause : MonoBehaviour
{
    public Texture2D back;

    public Texture2D helpFR;

    public Texture2D helpEN;

    public GUIStyle buttonStyle;

    public GUIStyle arrowStyle;

    public GUIStyle textStyle;

    public GUIStyle sliderStyle;

    public GUIStyle sliderButtonStyle;

    private bool paused = false;

    private string strPoints;

    private string strKills;

    private string strHS;

    private string strPHS;

    private string strPinups;

    private string strCombos;

    private string strAlcools;

    private string strDrugs;

    private string strComboCount;

    private bool showHelp = false;

    /// <summary>
    /// Runs each time show(true) enables the component, so the cached strings hold the
    /// ApplicationModel counters as they stood when the game was paused.
    /// </summary>
    public virtual void OnEnable()
    {
        this.strPoints = ApplicationModel.PLAYER_POINTS.ToString();
        this.strKills = ApplicationModel.PLAYER_KILLS_COUNT.ToString();
        this.strHS = ApplicationModel.PLAYER_HEADSHOTS_COUNT.ToString();
        this.strPHS = ApplicationModel.PLAYER_PERFECT_HEADSHOTS_COUNT.ToString();
        this.strPinups = ApplicationModel.PLAYER_PINUPS_COUNT.ToString();
        this.strCombos = ApplicationModel.PLAYER_BEST_COMBO.ToString();
        this.strAlcools = ApplicationModel.PLAYER_ALCOHOL_COUNT.ToString();
        this.strDrugs = ApplicationModel.PLAYER_DRUG_COUNT.ToString();
        this.strComboCount = ApplicationModel.PLAYER_COMBOS_COUNT.ToString();
    }

    public virtual void Start()
    {
        Notif.getInstance().Add(this, ApplicationModel.ON_GAME_PAUSE);
        this.show(false);
    }

    public virtual void OnGUI()
    {
        // The reward screen sets this flag while it holds the pause, so the menu stays hidden
        // beneath it even though the component is enabled.
        if (ApplicationModel.SHOW_REWARD_MODE == true)
            return;
        if (this.showHelp == true)
        {
            // Only the French preference selects helpFR; every other language falls back to
            // helpEN.
            Texture2D img = (PlayerStats.Grab().langPref == I18n.FR ? this.helpFR : this.helpEN);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), img);
            if (GUI.Button(new Rect(Screen.width * 0.5f - 125, Screen.height * 0.5f - 25, 250, 50), I18n.Get("btBack"), this.buttonStyle))
                this.showHelp = !this.showHelp;
        }
        else
        {
            // Centres the background: with a 1280-wide screen and a 1000-wide texture the group
            // starts at x = (1280 - 1000) * 0.5 = 140. The button rects below are relative to the
            // inner group.
            GUI.BeginGroup(new Rect((Screen.width - this.back.width) * 0.5f, (Screen.height - this.back.height) * 0.5f, this.back.width, this.back.height));
            GUI.DrawTexture(new Rect(0, 0, this.back.width, this.back.height), this.back);
            GUI.Label(new Rect(0, 70, this.back.width, 100), I18n.Get("currentGoal") + I18n.Get(RewardModel.REWARD_ACHIEVEMENT[PlayerStats.instance.currentAchievement]), this.textStyle);
            GUI.BeginGroup(new Rect(180, 115, 950, 640));
            if (GUI.Button(new Rect(215, 20, 243, 85), I18n.Get("btResume"), this.buttonStyle))
                Notif.getInstance().Dispatch(this, ApplicationModel.ON_GAME_PAUSE, false);
            if (GUI.Button(new Rect(215, 110, 243, 85), I18n.Get("btRestart"), this.buttonStyle))
            {
                string scene = Utils.GetCurrentScene();
                this.FadeToLevel(scene);
            }
            if (GUI.Button(new Rect(215, 200, 243, 85), I18n.Get("btHelp"), this.buttonStyle))
                this.showHelp = !this.showHelp;
            if (GUI.Button(new Rect(215, 290, 243, 85), I18n.Get("btEndTheGame"), this.buttonStyle))
            {
                // The pause flag is cleared before the two dispatches, so both the unpause and the
                // player-death notifications go out with the game already marked unpaused.
                ApplicationModel.IS_PAUSED = false;
                Notif.getInstance().Dispatch(this, ApplicationModel.ON_GAME_PAUSE, false);
                Notif.getInstance().Dispatch(this, ApplicationModel.ON_PLAYER_DIE);
            }
            GUI.EndGroup();
            GUI.EndGroup();
        }
    }

    public virtual void FadeToLevel(string scene)
    {
        // Needs a scene object named FadeInLoading that carries DisplayTextureFullScreen. The
        // target scene is handed over through loadLevelAtTheEnd before the fade coroutine starts
        // on that component.
        DisplayTextureFullScreen disp = (DisplayTextureFullScreen)GameObject.Find("FadeInLoading").GetComponent(typeof(DisplayTextureFullScreen));
        disp.loadLevelAtTheEnd = scene;
        disp.StartCoroutine(disp.Play());
    }
    public virtual void OnGamePause(Notification n) => this.show((bool)n.data);
    public virtual void show(bool value)
    {
        // Disabling the MonoBehaviour stops Unity from calling OnGUI, which is what actually hides
        // the menu.
        this.paused = value;
        this.enabled = value;
    }
}
