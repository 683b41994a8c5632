/*
 * Covers the paths that join menus, pause, weapons, damage and level end, all in one scene
 * harness. Helpers build a level-end screen with both textures and a skin, and a machine gun
 * placed under a WeaponsManager with an audio source, a shot clip and a "Model" animation child.
 * Each test adds the components it needs and steps frames. Input is simulated through Tap,
 * ClickOn, touches and buttons, and the checks read the drawn GUI, ApplicationModel statics and
 * persisted PlayerStats. Most tests add GameController first so that pause, end and reset
 * notifications have a handler.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JoinTests : SceneTest
{
    static GUILevelEnd LevelEnd()
    {
        GUILevelEnd end = Add<GUILevelEnd>();
        // The reward and score screens share one 1024×768 texture, which is enough for the GUI
        // layout to be computed.
        end.textureReward = end.textureScores = Tex(1024, 768);
        end.skin = new GUISkin();
        return end;
    }

    static MachineGun Gun()
    {
        // The gun hangs under a WeaponsManager, and the "Model" animation child is what the gun
        // animates when firing.
        MachineGun gun = Add<MachineGun>("MachineGun", Add<WeaponsManager>().transform);
        gun.gameObject.AddComponent<AudioSource>();
        gun.shotSound = new AudioClip();
        Add<Animation>("Model", gun.transform);
        return gun;
    }

    // The quit button quits.
    [Fact]
    public void QuitButtonQuits()
    {
        Add<GameController>();
        StartQuitButton quit = Add<StartQuitButton>();
        Frames();
        // OnMouseDown is sent directly, so the test does not depend on a camera or raycast.
        quit.SendMessage("OnMouseDown");
        Assert.True(Application.isQuit);
    }

    // The menu button pauses the game; End the game resumes it, shows the level end and
    // stops the joystick.
    [Fact]
    public void PauseThenEndTheGameShowsTheLevelEnd()
    {
        Add<GameController>();
        MyJoystick stick = Add<MyJoystick>();
        stick.joystickTexture = stick.joystickBackgroudDownTexture = stick.joystickBackgroudUpTexture = Tex();
        GUIPause pause = Add<GUIPause>();
        pause.back = Tex(1024, 768);
        Add<MenuButton>().texture = Tex();
        LevelEnd();
        Frames();
        // (50, 720) is where the menu button is hit in these tests. The tap pauses the game at
        // once, without a frame in between.
        Tap(50, 720);
        Assert.True(ApplicationModel.IS_PAUSED);

        ClickOn(I18n.Get("btEndTheGame"));
        Frames();
        Assert.False(pause.enabled);
        Assert.True(Shows(I18n.Get("btExitTheGame")));
        // Ending the game disables the pause screen, shows the level end with its exit button, and
        // deactivates the joystick's object.
        Assert.False(stick.gameObject.activeSelf);
    }

    // Paused, the countdown holds and the zombies' animations stop; Restart fades from the
    // paused game and loads the level again, with a new game.
    [Fact]
    public void PauseHoldsTheCountdownAndZombiesAndRestartLoadsTheLevelAnew()
    {
        int loads = 0;
        // Every Application.LoadLevel runs this builder, so loads counts scene builds. The first
        // LoadLevel makes it 1 and Restart must make it 2.
        Engine.SceneBuilder = name =>
        {
            loads++;
            Add<GameController>();
            Add<TimeCounter>().gameObject.AddComponent<timer>();
            Add<Animation>("Model", Add<ZombieAnimation>().transform);
            Add<GUIPause>().back = Tex(1024, 768);
            Add<MenuButton>().texture = Tex();
            DisplayTextureFullScreen fade = Add<DisplayTextureFullScreen>("FadeInLoading");
            fade.graphic = Tex();
            fade.useFadeIn = true;
        };
        Application.LoadLevel("sceneLevel1");
        Frames(2);
        // The premium descriptor sets the countdown to 2:00. It must still read 2:00 after 10 s
        // spent paused.
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_PLAYER_ACCESS_LEVEL, new[] { 0, 0, 0, 1 });
        ZombieAnimation zombie = (ZombieAnimation)Object.FindObjectOfType(typeof(ZombieAnimation));
        zombie.Walk();
        // Set to non-zero so that the reset on restart can be seen.
        ApplicationModel.PLAYER_KILLS_COUNT = 5;
        Tap(50, 720);
        Engine.Run(10);
        Assert.True(Shows("2:00"));
        // Pausing stops the zombie model's animation, so nothing is playing.
        Assert.Null(zombie.transform.GetChild(0).animation.playing);

        ClickOn(I18n.Get("btRestart"));
        // Four seconds cover the fade and the new load. The zombie from the old scene is destroyed
        // and the new game starts with zero kills and no pause.
        Engine.Run(4);
        Assert.Equal(2, loads);
        Assert.Equal("sceneLevel1", Application.loadedLevelName);
        Assert.False(zombie);
        Assert.Equal((0, false), (ApplicationModel.PLAYER_KILLS_COUNT, ApplicationModel.IS_PAUSED));
    }

    // The machine gun's ray on a zombie's head kills it; the kill and the
    // headshot are counted and shown.
    [Fact]
    public void MachineGunHeadshotKillsTheZombieAndCountsIt()
    {
        Add<GameController>();
        Add<KillsCounter>().textureBackground = Tex();
        MachineGun gun = Gun();
        // The gun sits at height 1. The head collider at local up on a zombie at (0, 0, 10) places
        // the head at (0, 1, 10), level with the gun 10 units ahead, while the body collider is
        // lower.
        gun.transform.position = Vector3.up;
        ZombieInterface zombie = Add<ZombieInterface>("Zombie");
        zombie.tag = "Zombie";
        zombie.transform.position = new Vector3(0, 0, 10);
        zombie.gameObject.AddComponent<BoxCollider>();
        // An empty texture array lets ZombieDamage run with nothing to apply.
        zombie.GetComponent<ZombieDamage>().textures = new Texture2D[0];
        Add<BoxCollider>("HeadCollider", zombie.transform).transform.localPosition = Vector3.up;
        new GameObject("body").transform.parent = zombie.transform;
        Frames();
        Assert.Equal("0", Engine.Drawn.Single(d => d.kind == "Label").text);

        // Holding Fire1 for 0.2 s is enough for the first shot to kill. The kill label goes from
        // "0" to "1", and one headshot counts in ApplicationModel, in the perfect count and in the
        // player's lifetime total.
        Input.SetButton("Fire1", true);
        Engine.Run(0.2f);
        Assert.False(zombie);
        Assert.Equal("1", Engine.Drawn.Single(d => d.kind == "Label").text);
        Assert.Equal(1, ApplicationModel.PLAYER_HEADSHOTS_COUNT);
        Assert.Equal(1, ApplicationModel.PLAYER_PERFECT_HEADSHOTS_COUNT);
        Assert.Equal(1, PlayerStats.instance.totalHeadshots);
    }

    // An explosion near the player lowers the health bar and raises the blood overlay;
    // enough damage ends the game.
    [Fact]
    public void ExplosionHurtsThePlayerUntilTheGameEnds()
    {
        Add<GameController>();
        HealthBar bar = Bar();
        BloodOverlay blood = Add<BloodOverlay>();
        blood.GetComponent<DisplayTextureFullScreen>().graphic = Tex();
        blood.GetComponent<DisplayTextureFullScreen>().graphic.name = "blood";
        LevelEnd();
        Add<BoxCollider>("Player").tag = "Player";
        Frames();
        Assert.DoesNotContain(Engine.Drawn, d => d.text == "blood");

        // An explosion 3.5 units from the player deals partial damage: the health bar group
        // shrinks to about 80 px, the blood overlay appears at alpha 0.6, and the game goes on.
        Add<Explosion>().transform.position = new Vector3(0, 0, 3.5f);
        Engine.Run(2.1f);
        Assert.Contains(Engine.Drawn, d => d.kind == "Group" && System.Math.Round(d.rect.width) == 80);
        Assert.Contains(Engine.Drawn, d => d.text == "blood");
        Assert.Equal(0.6f, GUI.color.a, 3);
        Assert.False(Shows(I18n.Get("btExitTheGame")));

        // A second explosion 0.5 units away empties the bar to width 0, and the level end appears
        // with its exit button.
        Add<Explosion>().transform.position = new Vector3(0, 0, 0.5f);
        Frames(2);
        Assert.Contains(Engine.Drawn, d => d.kind == "Group" && d.rect.width == 0);
        Assert.True(Shows(I18n.Get("btExitTheGame")));
    }

    // A touch held on the fire button fires the machine gun at its own rate.
    [Fact]
    public void HeldFireButtonFiresAtTheGunsRate()
    {
        MachineGun gun = Gun();
        Add<FireButton>().texture = Tex();
        Frames();
        // The touch at (1100, 200) stays on the fire button for 50 frames. The gun's own rate
        // allows only 8 to 10 shots in that time, not one per frame.
        for (int i = 0; i < 50; i++)
        {
            Input.SetTouches(new Touch(0, new Vector2(1100, 200), TouchPhase.Stationary));
            Frames();
        }
        Assert.InRange(gun.audio.played.Count, 8, 10);
        // The magazine holds 40: each played shot sound takes one bullet. Ten further frames with
        // no touch fire nothing.
        Assert.Equal(40 - gun.audio.played.Count, gun.GetBulletsLeft());
        Frames(10);
        Assert.Equal(40 - gun.audio.played.Count, gun.GetBulletsLeft());
    }

    // A tap on the slow-motion button slows time and sounds for 3 s, then they come back.
    [Fact]
    public void SlowDownButtonSlowsTimeForAWhile()
    {
        Add<GameController>();
        Add<SlowDownButton>().texture = Tex();
        Frames();
        // The tap takes effect at once: bullet mode on, time scale and sound pitch both at 0.5,
        // and the "x1" label shown.
        Tap(50, 500);
        Assert.True(ApplicationModel.BULLET_MODE);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(0.5f, iTween.SOUND_PITCH);
        Assert.True(Shows("x1"));

        // The effect lasts 3 s: still on at 2.9 s, and off at 3.1 s with scale and pitch back to
        // 1.
        Engine.Run(2.9f);
        Assert.True(ApplicationModel.BULLET_MODE);
        Engine.Run(0.2f);
        Assert.False(ApplicationModel.BULLET_MODE);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, iTween.SOUND_PITCH);
    }

    // With no saved name the prompt blocks the menu; an empty name shows the error, a
    // typed one is saved and frees the menu.
    [Fact]
    public void UsernamePromptNeedsANameThenFreesTheMenu()
    {
        Add<GameController>();
        StartQuitButton quit = Add<StartQuitButton>();
        GUIPseudo pseudo = Add<GUIPseudo>();
        pseudo.back = Tex(1024, 768);
        pseudo.mySkin = new GUISkin();
        Frames(2);
        // Without a saved username the prompt swallows menu input, so the quit button does
        // nothing.
        quit.SendMessage("OnMouseDown");
        Assert.False(Application.isQuit);

        ClickOn("OK");
        Frames();
        Assert.True(Shows(I18n.Get("usernameEmpty")));
        Rect field = Engine.Drawn.Single(d => d.kind == "TextField").rect;
        // Clicks inside the text field to focus it before typing, then lets one frame pass so the
        // field takes the typed text.
        Engine.Click(field.x + 5, field.y + 5);
        Engine.TypeText("Bob");
        Frames();
        // OK saves the name to PlayerPrefs synchronously, and the prompt's object is deactivated
        // so the quit button works again.
        ClickOn("OK");
        Assert.Equal("Bob", PlayerPrefs.GetString("username"));
        Assert.False(pseudo.gameObject.activeSelf);
        quit.SendMessage("OnMouseDown");
        Assert.True(Application.isQuit);
    }

    // A music volume set in the options reaches the music while open and is kept on OK; a
    // new menu's music and sounds start at the volumes kept.
    [Fact]
    public void OptionsMusicVolumeReachesTheMusicAndIsKept()
    {
        MusicPlayer music = Add<MusicPlayer>();
        GUIOptions options = Add<GUIOptions>("MenuOptions");
        options.back = Tex(1024, 768);
        options.mySkin = new GUISkin();
        StartOptionButton button = Add<StartOptionButton>();
        Frames(2);
        button.SendMessage("OnMouseDown");
        Frames();
        // The first slider is the sound volume: a click at its middle sets 0.5. It is re-read
        // after a frame because the layout may move once sound changes.
        Rect sound = Engine.Drawn.Where(d => d.kind == "Slider").ElementAt(0).rect;
        Engine.Click(sound.x + sound.width / 2, sound.y + 5);
        Frames();
        Rect slider = Engine.Drawn.Where(d => d.kind == "Slider").ElementAt(1).rect;
        // A click at a quarter of the second slider sets the music to 0.25. The music follows
        // within 0.5 s, while the options are still open.
        Engine.Click(slider.x + slider.width / 4, slider.y + 5);
        Engine.Run(0.5f);
        Assert.Equal(0.25f, music.audio.volume, 2);

        ClickOn("OK");
        Frames();
        Assert.False(options.enabled);
        // OK disables the options and writes musicVolume, and reopening shows "0.25" on the music
        // slider.
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("musicVolume"), 2);
        button.SendMessage("OnMouseDown");
        Frames();
        Assert.Equal("0.25", Engine.Drawn.Where(d => d.kind == "Slider").ElementAt(1).text);

        // Reset and PlayerStats.Clear drop the scene and the cached stats but keep PlayerPrefs. A
        // new MusicPlayer and FXInterface must start at the saved 0.25 and 0.5.
        Engine.Reset();
        PlayerStats.Clear();
        music = Add<MusicPlayer>();
        FXInterface fx = Add<FXInterface>();
        Frames();
        fx.PlayButton1();
        Assert.Equal((0.25f, 0.5f), (music.audio.volume, fx.audio.volume));
    }
}
