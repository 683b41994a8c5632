using System.Collections;
using UnityEngine;

/// <summary>
/// Hands on the game's notifications: quitting, the game's end, the level's completion, the kills
/// and their points, the player's health, pause, and the alcohol, drug and slow-motion bonuses.
/// Present in every scene; in a level (any scene but the menu) its Start begins a new game.
/// </summary>
[System.Serializable]
public class GameController : MonoBehaviour
{
    public float slowDownScale = 0.5f;
    /// <summary>How long slow motion lasts, in real seconds.</summary>
    public float slowDownDuration = 3;

    private float health = 100;

    public virtual void Start()
    {
        Notif.getInstance().Add(this, ApplicationModel.ON_CLICK_QUIT);
        Notif.getInstance().Add(this, ApplicationModel.ON_PLAYER_DIE);
        Notif.getInstance().Add(this, ApplicationModel.ON_TIME_OUT);
        Notif.getInstance().Add(this, ApplicationModel.ON_PLAYER_COMPLETE_LEVEL);
        Notif.getInstance().Add(this, "OnZombieKilled");
        Notif.getInstance().Add(this, ApplicationModel.ON_PLAYER_DAMAGED);
        Notif.getInstance().Add(this, ApplicationModel.ON_GAME_PAUSE);
        Notif.getInstance().Add(this, ApplicationModel.ON_CLICK_ALCOHOL);
        Notif.getInstance().Add(this, ApplicationModel.ON_CLICK_DRUG);
        Notif.getInstance().Add(this, ApplicationModel.ON_CLICK_SLOW);
        if (Application.loadedLevelName != "sceneMenu")
            NewGame();
    }

    /// <summary>
    /// The game's figures from zero, the bonuses' stock from the defaults, full health, running.
    /// </summary>
    public virtual void NewGame()
    {
        ApplicationModel.PLAYER_POINTS = 0;
        ApplicationModel.PLAYER_KILLS_COUNT = 0;
        ApplicationModel.PLAYER_HEADSHOTS_COUNT = 0;
        ApplicationModel.PLAYER_PERFECT_HEADSHOTS_COUNT = 0;
        ApplicationModel.PLAYER_PINUPS_COUNT = 0;
        ApplicationModel.PLAYER_BEST_COMBO = 0;
        ApplicationModel.PLAYER_COMBOS_COUNT = 0;
        ApplicationModel.PLAYER_ALCOHOL_COUNT = 0;
        ApplicationModel.PLAYER_DRUG_COUNT = 0;
        ApplicationModel.PLAYER_ALCOHOL_REMAINING = ApplicationModel.DEFAULT_ALCOHOL_REMAINING;
        ApplicationModel.PLAYER_DRUG_REMAINING = ApplicationModel.DEFAULT_DRUG_REMAINING;
        ApplicationModel.PLAYER_BULLET_REMAINING = ApplicationModel.DEFAULT_BULLET_REMAINING;
        ApplicationModel.IS_PAUSED = false;
        health = 100;
        Time.timeScale = 1;
    }

    public virtual void OnClickQuit(Notification n)
    {
        Application.Quit();
    }

    public virtual void OnPlayerDie(Notification n)
    {
        EndGame();
    }

    public virtual void OnTimeOut(Notification n)
    {
        EndGame();
    }

    /// <summary>
    /// Keeps the points and shows the end screen; the joysticks stop.
    /// </summary>
    public virtual void EndGame()
    {
        PlayerStats.SaveCurrentPoints();
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_GAME_END, true);
        foreach (MyJoystick joystick in FindObjectsOfType(typeof(MyJoystick)))
            joystick.OnEndGame();
    }

    public virtual void OnPlayerCompleteLevel(Notification n)
    {
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_SHOW_REWARD);
    }

    /// <summary>
    /// The data is the reason: 1 body, 2 headshot, 3 perfect headshot; each gives 10 points more.
    /// </summary>
    public virtual void OnZombieKilled(Notification n)
    {
        int reason = System.Convert.ToInt32(n.data);
        int points = 10 * reason;
        PlayerStats stats = PlayerStats.instance;
        ApplicationModel.PLAYER_KILLS_COUNT++;
        stats.totalKills++;
        if (reason >= 2)
        {
            ApplicationModel.PLAYER_HEADSHOTS_COUNT++;
            stats.totalHeadshots++;
        }
        if (reason == 3)
            ApplicationModel.PLAYER_PERFECT_HEADSHOTS_COUNT++;
        ApplicationModel.PLAYER_POINTS += points;
        stats.totalPoints += points;
    }

    /// <summary>
    /// The data is the damage; the health (0 to 100) goes out, and the player dies once at 0.
    /// </summary>
    public virtual void OnPlayerDamaged(Notification n)
    {
        if (health == 0)
            return;
        health = Mathf.Max(0, health - System.Convert.ToSingle(n.data));
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_PLAYER_HEALTH_CHANGE, health);
        if (health == 0)
            Notif.getInstance().Dispatch(this, ApplicationModel.ON_PLAYER_DIE);
    }

    /// <summary>
    /// Game time goes on while paused (the pause menu's Restart fades); what must hold reads
    /// IS_PAUSED.
    /// </summary>
    public virtual void OnGamePause(Notification n)
    {
        ApplicationModel.IS_PAUSED = (bool)n.data;
    }

    public virtual void OnClickAlcohol(Notification n)
    {
        ApplicationModel.PLAYER_ALCOHOL_COUNT++;
    }

    public virtual void OnClickDrug(Notification n)
    {
        ApplicationModel.PLAYER_DRUG_COUNT++;
    }

    public virtual void OnClickSlow(Notification n)
    {
        StartCoroutine(SlowDown());
    }

    /// <summary>
    /// Slows the game and its sounds, then brings them back after slowDownDuration real seconds.
    /// </summary>
    public virtual IEnumerator SlowDown()
    {
        ApplicationModel.BULLET_MODE = true;
        Time.timeScale = slowDownScale;
        iTween.SOUND_PITCH = slowDownScale;
        // Game time runs slowDownScale times slower, so this is slowDownDuration real seconds.
        yield return new WaitForSeconds(slowDownDuration * slowDownScale);
        ApplicationModel.BULLET_MODE = false;
        Time.timeScale = 1;
        iTween.SOUND_PITCH = 1;
    }
}
