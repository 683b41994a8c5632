/*
 * Covers the main menu's popups (level select, store, greetings, stats bar), the 3D menu buttons,
 * the logo movie, and two rules on purchases and goals. Helpers build each popup under its menu
 * object name, with its back texture and, where it plays sounds, an FXInterface. Start buttons
 * open a popup through OnMouseDown, and ClickOn, Tap and key presses act inside it. Store
 * purchases go through EtceteraAndroid's alert, and the test answers that alert by its button
 * text. The results are read from PlayerStats, PlayerPrefs, the plugin counters and what is drawn.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    static GUIStore Store()
    {
        // The name matches the menu object that other menus look up when opening the store.
        GUIStore store = Add<GUIStore>("MenuStore");
        store.back = Tex(1024, 768);
        store.sound = Add<FXInterface>();
        return store;
    }

    static GUILevelSelect Levels(GUIStore store = null)
    {
        // The store passed in is the one Buy opens. It is null when the test never buys.
        GUILevelSelect levels = Add<GUILevelSelect>("MenuLevels");
        levels.back = Tex(1280, 768);
        levels.sound = Add<FXInterface>();
        levels.store = store;
        return levels;
    }

    static GUIGreetings Greetings()
    {
        GUIGreetings greetings = Add<GUIGreetings>("MenuGreetings");
        greetings.back = Tex(1024, 768);
        greetings.logo = Tex();
        return greetings;
    }

    /// <summary>
    /// Vertical position of the drawn item with this text, used to follow the store list as it
    /// scrolls.
    /// </summary>
    static float Y(string text) { return Drawn(text).rect.y; }

    // Play on level 0 sets the game id, zooms the camera, removes the menus, fades and
    // loads the level's scene.
    [Fact]
    public void LevelSelectPlaysLevelZeroThroughZoomFadeAndLoad()
    {
        string built = null;
        // Records the scene name instead of building it, so the last assertion sees which scene
        // was loaded.
        Engine.SceneBuilder = name => built = name;
        Camera cam = Add<Camera>("Main Camera");
        GUIUserStats stats = Add<GUIUserStats>();
        stats.background = Tex(1280, 100);
        DisplayTextureFullScreen fade = Add<DisplayTextureFullScreen>("FadeInLoading");
        fade.graphic = Tex();
        fade.useFadeIn = true;
        StartSurvivalButton button = Add<StartSurvivalButton>();
        button.popup = Levels();
        Frames();
        button.SendMessage("OnMouseDown");
        Frames();
        Assert.True(Shows(LevelModel.LEVELS_NAMES[0]));

        ClickOn(I18n.Get("btPlay"));
        // Play sets the level's game id synchronously, before any frame.
        Assert.Equal(LevelModel.LEVELS_GAME_ID[0], ApplicationModel.CURRENT_LEVEL_GAME_ID);
        Engine.Run(0.5f);
        // Half a second in, the camera zoom has moved the field of view away from 60, the stats
        // bar is destroyed, and the full-width fade texture is drawn. The scene loads by 4 s.
        Assert.NotEqual(60f, cam.fieldOfView);
        Assert.False(stats);
        Assert.Contains(Engine.Drawn, d => d.kind == "Texture" && d.rect.width == Screen.width);
        Engine.Run(3.5f);
        Assert.Equal(LevelModel.LEVELS_SCENES[0], built);
    }

    // A locked level shows its prices and Buy opens the store; Back and Escape close; each
    // level has its own 920 px page.
    [Fact]
    public void LockedLevelBuyOpensTheStoreAndBackOrEscapeClose()
    {
        // Replaces the level tables with two levels so that the second, at 5000 points or 2, is
        // locked and priced.
        LevelModel.LEVELS_NAMES = new[] { LevelModel.LEVELS_NAMES[0], "Harbour" };
        LevelModel.LEVELS_BIG_THUMBS = new[] { "level1Big", "level2Big" };
        LevelModel.LEVELS_DETAILS = new[] { "level1Details", "level2Details" };
        LevelModel.LEVELS_POINTS = new[] { 0, 5000 };
        LevelModel.LEVELS_PRICE = new[] { 0, 2 };
        GUIStore store = Store();
        GUILevelSelect levels = Levels(store);
        StartSurvivalButton button = Add<StartSurvivalButton>();
        button.popup = levels;
        Frames();
        // Set after the first frame and before opening, so the popup reads both levels as locked.
        PlayerStats.instance.unlockedLevels = new[] { false, false };
        button.SendMessage("OnMouseDown");
        Frames();
        Assert.True(Shows("Price : " + LevelModel.LEVELS_POINTS[0] + " POINTS"));
        Assert.True(Shows("or : " + LevelModel.LEVELS_PRICE[0] + ".00$"));
        // Levels sit side by side, each page 920 px to the right of the one before.
        Assert.Equal(Drawn(LevelModel.LEVELS_NAMES[0]).rect.x + 920, Drawn("Harbour").rect.x);
        Assert.True(Shows("Price : 5000 POINTS"));
        // Buy deactivates the level select and activates the store in the same call.
        ClickOn("Buy");
        Assert.False(levels.gameObject.activeSelf);
        Assert.True(store.gameObject.activeSelf);

        Frames();
        // OK closes the store. The level select is then reopened to check Back, and opened again
        // to check Escape.
        ClickOn("OK");
        button.SendMessage("OnMouseDown");
        Frames();
        ClickOn(I18n.Get("btBack"));
        Assert.False(levels.gameObject.activeSelf);
        button.SendMessage("OnMouseDown");
        Input.PressKey(KeyCode.Escape);
        Frames();
        Assert.False(levels.gameObject.activeSelf);
    }

    // The store lists its items, sells for points, cancels when too few, offers Tapjoy,
    // scrolls by drag and flick, and OK and Escape close it.
    [Fact]
    public void StoreListsSellsForPointsScrollsAndCloses()
    {
        PlayerPrefs.SetInt("totalPoints", 1000);
        GUIStore store = Store();
        StartStoreButton button = Add<StartStoreButton>();
        button.comp = store;
        Frames();
        button.SendMessage("OnMouseDown");
        Frames();
        // With 1000 points the store draws 16 boxes and 15 price labels, and at least one item
        // reads as already owned.
        Assert.Equal(16, Engine.Drawn.Count(d => d.kind == "Box"));
        Assert.Equal(15, Engine.Drawn.Count(d => d.kind == "Label" && d.text.StartsWith("Price : ")));
        Assert.True(Shows(I18n.Get("youGotIt")));

        ClickOn("Buy");
        // Buying with enough points offers points or money. The first button spends
        // BONUS_POINTS[0], unlocks the first bonus and shows a thank-you toast.
        Assert.Equal("Use my points", EtceteraAndroid.alertPositiveButton);
        Assert.Equal("Pay with money", EtceteraAndroid.alertNegativeButton);
        EtceteraAndroid.answerAlert("Use my points");
        Assert.True(PlayerStats.instance.unlockedBonus[0]);
        Assert.Equal(1000 - BonusModel.BONUS_POINTS[0], PlayerStats.instance.totalPoints);
        Assert.Equal(I18n.Get("buyThankyou"), EtceteraAndroid.lastToast);

        Frames();
        ClickOn("Buy");
        // With the points left after the first purchase, only the money option stays. Cancel
        // unlocks nothing and shows a cancel toast.
        Assert.Equal("Buy with money", EtceteraAndroid.alertPositiveButton);
        EtceteraAndroid.answerAlert("Cancel");
        Assert.Equal("Cancelled", EtceteraAndroid.lastToast);
        Assert.False(PlayerStats.instance.unlockedBonus[1]);

        ClickOn(I18n.Get("tapjoyOffers"));
        Assert.Equal(1, TapjoyPlugin.offersShown);

        string first = I18n.Get(BonusModel.BONUS_NAMES[0]);
        float top = Y(first);
        Vector2 at = new Vector2(700, 400);
        Input.SetTouches(new Touch(0, at, TouchPhase.Began));
        Frames();
        // A 5 px move scrolls the list by 50 px, ten times the touch delta.
        Input.SetTouches(new Touch(0, at, TouchPhase.Moved) { deltaPosition = new Vector2(0, 5) });
        Frames();
        Assert.Equal(top - 50, Y(first));
        // Release with a 20 px delta flicks the list: within 0.5 s it keeps moving more than 100
        // px past where it was released.
        Input.SetTouches(new Touch(0, at, TouchPhase.Ended) { deltaPosition = new Vector2(0, 20) });
        Frames();
        float released = Y(first);
        Engine.Run(0.5f);
        Assert.True(Y(first) < released - 100);

        ClickOn("OK");
        Assert.False(store.gameObject.activeSelf);
        button.SendMessage("OnMouseDown");
        Input.PressKey(KeyCode.Escape);
        Frames();
        Assert.False(store.gameObject.activeSelf);
        // Closing by Escape also clears POPUP_MODE, which other menus read to hide.
        Assert.False(ApplicationModel.POPUP_MODE);
    }

    // The greetings show the credits and the website button; OK and Escape close.
    [Fact]
    public void GreetingsShowCreditsOpenTheWebsiteAndClose()
    {
        GUIGreetings greetings = Greetings();
        StartGreetingsButton button = Add<StartGreetingsButton>();
        Frames();
        button.SendMessage("OnMouseDown");
        Frames();
        Assert.Contains(Engine.Drawn, d => d.text != null && d.text.StartsWith("Created and developed"));
        ClickOn("VISIT WEBSITE");
        // The website button goes through Application.OpenURL, which the harness logs as "OpenURL
        // " followed by the address.
        Assert.Contains(Engine.Log, l => l.StartsWith("OpenURL http"));

        ClickOn("OK");
        Frames();
        Assert.False(Shows("GREETINGS"));
        button.SendMessage("OnMouseDown");
        Frames();
        Assert.True(Shows("GREETINGS"));
        Input.PressKey(KeyCode.Escape);
        Frames();
        Assert.False(Shows("GREETINGS"));
    }

    // The bar draws the lifetime totals, hides under a popup and asks for a review.
    [Fact]
    public void StatsBarShowsLifetimeTotalsHidesUnderPopupsAndAsksForReview()
    {
        PlayerPrefs.SetInt("totalKills", 12);
        PlayerPrefs.SetInt("totalHeadshots", 7);
        PlayerPrefs.SetInt("totalPoints", 300);
        // The shown points add tap points to the saved total: 300 + 50 = 350.
        TapjoyPlugin.AwardTapPoints(50);
        GUIUserStats stats = Add<GUIUserStats>();
        stats.background = Tex(1280, 100);
        Frames();
        Assert.True(Shows("12") && Shows("7") && Shows("350"));

        ClickOn("Rate");
        // Rate opens the review prompt with the localized title.
        Assert.Equal(I18n.Get("rateTitle"), EtceteraAndroid.lastReviewTitle);

        ApplicationModel.POPUP_MODE = true;
        Frames();
        // Any open popup hides the whole bar.
        Assert.Empty(Engine.Drawn);
    }

    // A touch on a 3D menu button in front of the camera clicks it; one beside it doesn't.
    [Fact]
    public void TouchOnA3DMenuButtonClicksIt()
    {
        Greetings();
        Camera cam = Add<Camera>("Main Camera");
        // Touch2MouseDown on the camera turns touches into OnMouseDown on the collider they hit.
        cam.gameObject.AddComponent<Touch2MouseDown>();
        StartGreetingsButton button = Add<StartGreetingsButton>();
        button.transform.position = new Vector3(0, 0, 10);
        button.gameObject.AddComponent<BoxCollider>();
        Frames();
        // (5, 5) misses the button 10 units ahead, so no popup opens. The screen centre hits it
        // and opens the greetings.
        Tap(5, 5);
        Assert.False(ApplicationModel.POPUP_MODE);
        Tap(Screen.width / 2, Screen.height / 2);
        Assert.True(Shows("GREETINGS"));
    }

    // The logo movie draws blood/40001..40025 in a loop, one frame each 0.1 s.
    [Fact]
    public void LogoMovieLoopsItsFramesEveryTenthOfASecond()
    {
        Add<LogoMovie>();
        List<string> shown = new List<string>();
        // Records each change of the single drawn texture. 128 frames run through all 25 frames
        // and back to the first.
        for (int i = 0; i < 128; i++)
        {
            Frames();
            string name = Engine.Drawn.Single(d => d.kind == "Texture").text;
            if (shown.Count == 0 || shown[shown.Count - 1] != name) shown.Add(name);
        }
        // Names "blood/40001" to "blood/40025", then "blood/40001" again after the wrap.
        List<string> expected = Enumerable.Range(1, 25).Select(i => "blood/400" + i.ToString("00")).ToList();
        expected.Add("blood/40001");
        Assert.Equal(expected, shown);
    }

    // Store rule: a points purchase beyond the own points takes the rest from Tapjoy points and
    // floors the total at 0; a money purchase stays unpaid and unlocks nothing.
    [Fact]
    public void PointsDeficitComesFromTapjoyAndMoneyPurchaseStaysUnpaid()
    {
        PlayerPrefs.SetInt("totalPoints", 300);
        // 300 own points plus 600 tap points give 900 to spend.
        TapjoyPlugin.AwardTapPoints(600);
        GUIStore earlier = Store(); // the store of a menu scene left before: it must not charge too
        Frames();
        Object.Destroy(earlier.gameObject);
        GUIStore store = Store();
        Frames();
        // Opens the store directly, without a start button.
        store.show(true);
        Frames();
        ClickOn("Buy");
        EtceteraAndroid.answerAlert("Use my points");
        Assert.True(PlayerStats.instance.unlockedBonus[0]);
        // The own points go to 0 first and the rest comes from tap points, so tap points end at
        // 900 − BONUS_POINTS[0]. Both the total and the unlocked flag are saved, the flags as a
        // comma-separated list starting with 1.
        Assert.Equal(0, PlayerStats.instance.totalPoints);
        Assert.Equal(900 - BonusModel.BONUS_POINTS[0], TapjoyPlugin.tapPoints);
        Assert.Equal(0, PlayerPrefs.GetInt("totalPoints"));
        Assert.StartsWith("1,", PlayerPrefs.GetString("unlockedBonus"));

        Frames();
        ClickOn("Buy");
        // Buying with money sends one purchase request for the item's market id and leaves the
        // bonus locked until it is paid.
        EtceteraAndroid.answerAlert("Buy with money");
        Assert.Equal(1, IABAndroid.purchaseRequests);
        Assert.Equal(BonusModel.BONUS_MARKET_ID[1], IABAndroid.lastProductId);
        Assert.False(PlayerStats.instance.unlockedBonus[1]);
    }

    // Goal rule: reaching the last goal shows its grade and saves the new one; at the last grade
    // no goal is ever passed again.
    [Fact]
    public void LastGoalIsGradedOnceAndTheLastGradeIsNeverPassed()
    {
        // Starts at the last goal, index 4.
        PlayerPrefs.SetInt("currentAchievement", 4);
        GUIRewardOnly reward = Add<GUIRewardOnly>();
        reward.textureReward = Tex(1024, 768);
        reward.skin = new GUISkin();
        Frames();
        // Reaching goal 4's kill count shows grade4 and saves the achievement as 5.
        ApplicationModel.PLAYER_KILLS_COUNT = RewardModel.REWARD_GOAL_KILLS[4];
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_SHOW_REWARD);
        Frames();
        Assert.True(Shows(I18n.Get("grade4")));
        Assert.Equal(5, PlayerPrefs.GetInt("currentAchievement"));

        ClickOn(I18n.Get("btNext"));
        // Past the last grade, even 1000 kills show no reward, and the achievement stays at 5.
        ApplicationModel.PLAYER_KILLS_COUNT = 1000;
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_SHOW_REWARD);
        Frames();
        Assert.False(reward.enabled);
        Assert.Equal(5, PlayerStats.instance.currentAchievement);
    }
}
