/*
 * Drives the in-game HUD components through a scene harness. Each test adds components with Add,
 * advances time with Frames or Engine.Run, sends notifications through Notif's singleton, and then
 * checks what Engine.Drawn recorded for the last drawn frame or the components' own state. Statics
 * such as ApplicationModel.CURRENT_LEVEL_STEP or IS_LOADING are set directly before the frame that
 * must read them, so the order of setting and stepping matters. The Heard listener collects
 * notification names in arrival order so that one assertion can check both sequence and count.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : SceneTest
{
    /// <summary>
    /// Receives the three notifications it is registered for, by method name, and appends each name
    /// to one shared list, so duplicates and order both show in that list.
    /// </summary>
    class Heard : MonoBehaviour
    {
        public List<string> names = new List<string>();
        void OnTimeOut(Notification n) { names.Add(n.name); }
        void OnPlayerCompleteLevel(Notification n) { names.Add(n.name); }
        void OnGameEnd(Notification n) { names.Add(n.name); }
    }

    /// <summary>
    /// Dispatches with a null sender; the optional data travels as the notification payload, for
    /// example the level descriptor int array.
    /// </summary>
    static void Send(string name, object data = null) { Notif.getInstance().Dispatch(null, name, data); }
    /// <summary>
    /// Takes the width of the first drawn group. The goal bar's slide position is read from this
    /// width: Screen.width when fully in, 0 when out.
    /// </summary>
    static float GroupWidth() { return Engine.Drawn.First(d => d.kind == "Group").rect.width; }

    /// <summary>
    /// A TimeCounter needs a timer component on the same object. Both are attached before any frame
    /// runs, so TimeCounter's Start finds the timer.
    /// </summary>
    static TimeCounter Counter()
    {
        TimeCounter counter = Add<TimeCounter>();
        counter.gameObject.AddComponent<timer>();
        return counter;
    }

    // A premium level shows its countdown; running out sends ON_TIME_OUT once, hides it
    // and ends the game; the pinup stops it and completes the level.
    [Fact]
    public void PremiumLevelCountsDownTimesOutOnceAndThePinupCompletesTheLevel()
    {
        Heard heard = Add<Heard>();
        // Registers before GameController exists, so every dispatch of these names from the first
        // frame on is recorded.
        Notif.getInstance().Add(heard, ApplicationModel.ON_TIME_OUT);
        Notif.getInstance().Add(heard, ApplicationModel.ON_PLAYER_COMPLETE_LEVEL);
        Notif.getInstance().Add(heard, ApplicationModel.ON_GAME_END);
        Add<GameController>();
        Counter();
        Frames();
        // Level descriptor ending in 0: the countdown must stay hidden, so nothing at all is
        // drawn.
        Send(ApplicationModel.ON_PLAYER_ACCESS_LEVEL, new[] { 0, 0, 0, 0 });
        Frames();
        Assert.Empty(Engine.Drawn);
        // Only the last element changes, from 0 to 1, which marks the premium level whose
        // countdown starts at 2:00.
        Send(ApplicationModel.ON_PLAYER_ACCESS_LEVEL, new[] { 0, 0, 0, 1 });
        Frames();
        Assert.True(Shows("2:00"));
        // 121 s exceeds the 120 s countdown by one second. The list must then hold ON_TIME_OUT
        // exactly once, followed by ON_GAME_END, with nothing repeated in the extra frames.
        Engine.Run(121);
        Assert.Equal(new[] { ApplicationModel.ON_TIME_OUT, ApplicationModel.ON_GAME_END }, heard.names);
        Assert.Empty(Engine.Drawn);

        // A second access restarts the countdown at 2:00. After 59.5 s it reads 1:01, so the
        // formatted value rounds the remaining 60.5 s up rather than down.
        Send(ApplicationModel.ON_PLAYER_ACCESS_LEVEL, new[] { 0, 0, 0, 1 });
        Engine.Run(59.5f);
        Assert.True(Shows("1:01"));
        // Grabbing the pinup stops the countdown. The 61 s run that follows passes the point where
        // time would have run out, yet no second ON_TIME_OUT appears and only
        // ON_PLAYER_COMPLETE_LEVEL is added.
        Send(ApplicationModel.ON_PLAYER_GRAB_PINUP);
        Engine.Run(61);
        Assert.Equal(new[] { ApplicationModel.ON_TIME_OUT, ApplicationModel.ON_GAME_END, ApplicationModel.ON_PLAYER_COMPLETE_LEVEL }, heard.names);
        Assert.Empty(Engine.Drawn);
    }

    // TimeCounter's durations: 150 s less 5 a step (45 at least) at Start, 120 s less 10 a step
    // (30 at least) on a premium level.
    [Fact]
    public void CountdownShortensByLevelStepDownToItsFloor()
    {
        // Worked cases. Step 3 gives 150 − 15 = 135 s ("2:15") at start and 120 − 30 = 90 s
        // ("1:30") when premium. Step 25 gives 150 − 125 = 25 s, raised to the floor of 45
        // ("0:45"), and 120 − 250, raised to 30 ("0:30").
        foreach (var (step, atStart, premium) in new[] { (3, "2:15", "1:30"), (25, "0:45", "0:30") })
        {
            // Clears the previous iteration's scene so each case starts from a fresh counter.
            Engine.Reset();
            // Set before Counter() and Frames() so that Start reads the new step.
            ApplicationModel.CURRENT_LEVEL_STEP = step;
            timer t = Counter().GetComponent<timer>();
            Frames();
            Assert.Equal(atStart, t.GetFormattedTime(1));
            Send(ApplicationModel.ON_PLAYER_ACCESS_LEVEL, new[] { 0, 0, 0, 1 });
            // The premium duration is checked right after the dispatch with no frame between, so
            // the counter resets it synchronously inside the notification handler.
            Assert.Equal(premium, t.GetFormattedTime(1));
        }
    }

    // The current goal slides in at start and out after sleepTIme; ON_ACHIEVEMENT slides
    // its text in and out the same way.
    [Fact]
    public void GoalBarSlidesTheGoalAndEachAchievementInAndOut()
    {
        AchivementBar bar = Add<AchivementBar>();
        bar.texture = Tex(1280, 100);
        // With sleepTIme 2, the 1.1 s mark falls while the bar is fully in, and 3.1 s falls after
        // it has slid out.
        bar.sleepTIme = 2;
        Frames();
        Assert.True(Shows("Goal: kill 10 zombies in one game"));
        Engine.Run(1.1f);
        Assert.Equal(Screen.width, GroupWidth());
        Engine.Run(2);
        Assert.Equal(0, GroupWidth());

        // The achievement text arrives as the notification payload and follows the same in, hold
        // and out timing as the goal.
        Send(ApplicationModel.ON_ACHIEVEMENT, "Well done");
        Engine.Run(1.1f);
        Assert.True(Shows("Well done"));
        Assert.Equal(Screen.width, GroupWidth());
        Engine.Run(2);
        Assert.Equal(0, GroupWidth());
    }

    // The two start tips scroll into the one-line window in turn, then out; ON_TIP
    // scrolls a new one in.
    [Fact]
    public void StartTipsScrollInTurnAndATipNotificationAddsOne()
    {
        Add<GUIBonus>();
        // The tip window is the label drawn at y 115. The local function returns null when no tip
        // is on that line.
        string Line() => Engine.Drawn.FirstOrDefault(d => d.kind == "Label" && d.rect.y == 115)?.text;
        Frames();
        Engine.Run(1);
        // Tips appear in list order, each holding its line for about 2 s. After both have passed,
        // the line is empty until ON_TIP supplies a new text.
        Assert.Equal(I18n.Get("tipFindWeapon"), Line());
        Engine.Run(2);
        Assert.Equal(I18n.Get("tipRun"), Line());
        Engine.Run(2);
        Assert.Null(Line());
        Send(ApplicationModel.ON_TIP, "Grab the shotgun");
        Engine.Run(1);
        Assert.Equal("Grab the shotgun", Line());
    }

    // Crosshair centred, scope between ZoomIn and ZoomOut, loading text while loading,
    // debug text until the next Update.
    [Fact]
    public void OverlaysDrawWhileTheirStateAsks()
    {
        Add<Crosshair>().crosshairTexture = Tex(64, 64);
        ZoomToScope scope = Add<ZoomToScope>();
        scope.graphic = Tex();
        Add<Loading>();
        GUITextDebug debug = Add<GUITextDebug>();
        Frames();
        // After the first frame only the crosshair is drawn: a 64×64 rect centred on (640, 400).
        // The scope is not zoomed, nothing is loading, and the debug text is empty.
        Assert.Equal(new[] { new Rect(608, 368, 64, 64) }, Engine.Drawn.Select(d => d.rect));

        scope.SendMessage("ZoomIn");
        ApplicationModel.IS_LOADING = true;
        Frames();
        // While zoomed in, the scope graphic covers the whole screen, and IS_LOADING adds the
        // localized loading text in the same frame.
        Assert.Contains(Engine.Drawn, d => d.kind == "Texture" && d.rect == new Rect(0, 0, Screen.width, Screen.height));
        Assert.True(Shows(I18n.Get("loading")));
        scope.SendMessage("ZoomOut");
        ApplicationModel.IS_LOADING = false;
        // SaySomething writes immediately, before any frame, with a leading newline and space
        // before the message. The next Update clears it, which leaves the crosshair as the single
        // drawn item.
        debug.SendMessage("SaySomething", "hit");
        Assert.StartsWith("\n hit", debug.guiText.text);
        Frames();
        Assert.Single(Engine.Drawn);
        Assert.Equal("", debug.guiText.text);
    }

    // A drag gives -1..1 clamped, the knob stays on its radius, a finger on
    // one stick is not taken by the other, a touch on a GUI button is ignored (only within its
    // texture), normalize gives ±1 and 0 at rest.
    [Fact]
    public void JoysticksFollowTheirOwnFingerClampedAndIgnoreGUIButtons()
    {
        // Builds one touch-pad stick. Only the right stick normalizes, so its axes snap to ±1 or 0
        // while the left one reports the proportional drag.
        MyJoystick Stick(bool left)
        {
            MyJoystick s = Add<MyJoystick>();
            s.touchPad = true;
            s.touchPadIsLeft = left;
            s.normalize = !left;
            s.joystickTexture = Tex(40, 40);
            s.joystickBackgroudUpTexture = s.joystickBackgroudDownTexture = Tex();
            return s;
        }
        MyJoystick left = Stick(true), right = Stick(false);
        Add<MenuButton>().texture = Tex(110, 80);
        GUITexture knob = left.GetComponent<GUITexture>();
        // Two frames let both sticks and the menu button finish initializing before any touch
        // arrives.
        Frames(2);
        Input.SetTouches(new Touch(0, new Vector2(200, 300), TouchPhase.Began));
        Frames();
        // A 160 px drag to the right reads as 0.5. The knob centre, its inset x plus half of the
        // 40 px texture, is 250.
        Input.SetTouches(new Touch(0, new Vector2(360, 300), TouchPhase.Moved));
        Frames();
        Assert.Equal(new Vector2(0.5f, 0), left.position);
        Assert.Equal(250, knob.pixelInset.x + 20);

        Input.SetTouches(new Touch(0, new Vector2(360, 300), TouchPhase.Stationary), new Touch(1, new Vector2(900, 300), TouchPhase.Began));
        Frames();
        // The left finger drags to 1000, far beyond its range: position clamps to 1 and the knob
        // centre stays at 250. The second finger, down on the right half, moves only the right
        // stick, which normalizes a (−50, −50) drag to (−1, −1).
        Input.SetTouches(new Touch(0, new Vector2(1000, 300), TouchPhase.Moved), new Touch(1, new Vector2(850, 250), TouchPhase.Moved));
        Frames();
        Assert.Equal(new Vector2(1, 0), left.position);
        Assert.Equal(250, knob.pixelInset.x + 20);
        Assert.Equal(new Vector2(-1, -1), right.position);

        // A frame with no touches in it brings the normalized stick back to zero.
        Frames();
        Assert.Equal(Vector2.zero, right.position);
        // A touch at (50, 750) falls on the 110×80 menu-button texture, so the left stick ignores
        // it. The touch at (50, 705) lies outside that texture and is taken.
        Input.SetTouches(new Touch(2, new Vector2(50, 750), TouchPhase.Began));
        Frames();
        Assert.False(left.IsFingerDown());
        Input.SetTouches(new Touch(3, new Vector2(50, 705), TouchPhase.Began));
        Frames();
        Assert.True(left.IsFingerDown());
    }

    // The goal reached pauses on the grade; Next resumes and announces the next goal; the
    // scores are posted on each ON_SHOW_REWARD, goal reached or not.
    [Fact]
    public async System.Threading.Tasks.Task RewardPausesOnTheGradeNextAnnouncesTheNextGoalAndScoresArePosted()
    {
        using ScoreServer server = ScoreServer.Start();
        HighScore.url = server.Url;
        GUIRewardOnly reward = Add<GUIRewardOnly>();
        reward.textureReward = Tex(1024, 768);
        reward.skin = new GUISkin();
        Add<AchivementBar>().texture = Tex(1280, 100);
        PlayerStats.instance.username = "Zed";
        // Kills equal to the first goal, so the first ON_SHOW_REWARD counts as the goal reached.
        ApplicationModel.PLAYER_KILLS_COUNT = RewardModel.REWARD_GOAL_KILLS[0];
        Frames();
        Send(ApplicationModel.ON_SHOW_REWARD);
        Frames();
        Assert.True(ApplicationModel.IS_PAUSED);
        Assert.True(Shows(I18n.Get("grade0")));
        // Next unpauses, hides the grade, and lets the goal bar announce the following goal, 25
        // kills.
        ClickOn(I18n.Get("btNext"));
        Frames();
        Assert.False(ApplicationModel.IS_PAUSED);
        Assert.False(Shows(I18n.Get("grade0")));
        Assert.True(Shows("Goal: kill 25 zombies in one game"));

        // With no new goal reached, this second reward neither pauses nor shows a grade, yet its
        // score is still posted.
        Send(ApplicationModel.ON_SHOW_REWARD);
        Assert.False(ApplicationModel.IS_PAUSED);
        var http = new System.Net.Http.HttpClient();
        string scores = "", users = "";
        // Polls up to 100 times, 20 ms apart, since posting is asynchronous. It stops once the
        // level's scores hold the username twice (Split gives 3 parts) and the user list contains
        // it.
        for (int i = 0; i < 100 && (scores.Split("Zed").Length < 3 || !users.Contains("Zed")); i++)
        {
            await System.Threading.Tasks.Task.Delay(20);
            scores = await http.GetStringAsync(server.Url + "scores?level=" + ApplicationModel.CURRENT_LEVEL_GAME_ID);
            users = await http.GetStringAsync(server.Url + "users");
        }
        Assert.Equal(3, scores.Split("Zed").Length);
        Assert.Contains("Zed", users);
    }

    // The lights go through their phases; level access sets the texture again.
    [Fact]
    public void LightsBlinkAndFlickerAndTheTextureIsSetAgainOnLevelAccess()
    {
        LightBlink blink = Add<LightBlink>();
        blink.thelight = blink.gameObject.AddComponent<Light>();
        GameObject god = new GameObject("God");
        // The child named "God" with a renderer lets the test see that it is inactive whenever the
        // light is off.
        god.AddComponent<Renderer>();
        god.transform.parent = blink.transform;
        Flickeringlight flicker = Add<Flickeringlight>();
        flicker.gameObject.AddComponent<Light>();
        Material tint = flicker.gameObject.AddComponent<Renderer>().material;
        TextureSwitcher switcher = Add<TextureSwitcher>();
        switcher.textures = new[] { Tex(), Tex() };
        Material skin = switcher.gameObject.AddComponent<Renderer>().material;
        HashSet<string> seen = new HashSet<string>();
        // 1500 frames are enough to pass through every phase. Each frame's intensity is classed as
        // off (0), on (1) or blinking (anything else), and the off class also records whether the
        // child is active.
        for (int i = 0; i < 1500; i++)
        {
            Frames();
            float v = blink.thelight.intensity;
            seen.Add(v == 0 ? "off, god " + god.activeSelf : v == 1 ? "on" : "blink");
        }
        // The phases seen must be exactly these three, with the child never active while off. The
        // joined set becomes the failure message.
        Assert.True(seen.SetEquals(new[] { "blink", "on", "off, god False" }), string.Join("; ", seen));
        Assert.NotEqual(1, flicker.light.intensity);
        // The flicker drives both the light and the material: the tint's red channel equals the
        // intensity, and the interlace texture's y offset advances by 0.1 per second of Time.time.
        Assert.Equal(flicker.light.intensity, tint.GetColor("_TintColor").r, 4);
        Assert.Equal(Time.time * 0.1f, tint.GetTextureOffset("_Interlace").y, 4);

        Texture chosen = skin.mainTexture;
        Assert.Contains(chosen, switcher.textures);
        // The chosen texture is cleared so that the assertion below can only pass if level access
        // sets it again. Assert.Same proves the same texture is used, not a new pick.
        skin.mainTexture = null;
        Send(ApplicationModel.ON_PLAYER_ACCESS_LEVEL, new[] { 0, 0, 0, 0 });
        Assert.Same(chosen, skin.mainTexture);
    }

    // AutoDestroy and DeleteOnMobile remove their object after their time, Clear its
    // children; FollowObjectXZ takes its target's x and z.
    [Fact]
    public void TimedRemovalsClearAndFollowingOnXZ()
    {
        AutoDestroy auto = Add<AutoDestroy>();
        auto.timeout = 1;
        DeleteOnMobile mobile = Add<DeleteOnMobile>();
        mobile.delay = 3;
        GameObject child = new GameObject("Child");
        child.transform.parent = mobile.transform;
        FollowObjectXZ follow = Add<FollowObjectXZ>();
        follow.target = new GameObject("Target").transform;
        follow.target.position = new Vector3(3, 9, 4);
        follow.transform.position = new Vector3(0, 5, 0);
        Frames();
        Assert.Equal(new Vector3(3, 5, 4), follow.transform.position);
        // Clear removes the children before 0.9 s have passed, and the object itself survives
        // until its own 3 s delay.
        mobile.SendMessage("Clear");
        Engine.Run(0.9f);
        // Destroyed Unity objects compare as false, so Assert.False and Assert.True here check
        // whether an object has been destroyed.
        Assert.False(child);
        Assert.True(auto);
        // AutoDestroy's 1 s timeout lies between 0.9 s and 1.1 s. DeleteOnMobile's 3 s lies
        // between 1.1 s and 3.1 s.
        Engine.Run(0.2f);
        Assert.False(auto);
        Assert.True(mobile);
        Engine.Run(2);
        Assert.False(mobile);
    }

    // The adapted window function calls the callable.
    [Fact]
    public void WindowFunctionAdapterCallsTheCallable()
    {
        int calls = 0;
        // The adapter type is looked up by name through reflection on ApplicationModel's assembly.
        // Adapt turns a Callable into a GUI.WindowFunction.
        var adapt = typeof(ApplicationModel).Assembly.GetType("CompilerGenerated.WindowFunctionAdapter").GetMethod("Adapt");
        var window = (GUI.WindowFunction)adapt.Invoke(null, new object[] { (CompilerGenerated.Callable)(() => calls++) });
        // The window id passed in does not matter. The callable must run exactly once per call.
        window(3);
        Assert.Equal(1, calls);
    }
}
