/*
 * Builds each scene's objects in code: every method creates GameObjects, attaches the game's
 * scripts and built-in components, and fills the public fields those scripts read with new
 * placeholder textures, clips and skins. Build picks the menu or the first level by scene name.
 * Objects made early are handed to ones made later, so creation order matters. The menu's
 * FXInterface and MusicPlayer go to the popups and the store goes to the level select. In the
 * level, the blood prefab and the corpse template go to every zombie. Small helpers make single
 * objects, and Button, Weapon, Zombie, Stick and Fade assemble several.
 */
using System;
using UnityEngine;

/// <summary>
/// The game's two scenes as the editor would hold them: objects, components and the public fields
/// the scripts read, with blank placeholder art.
/// </summary>
public static class Scenes
{
    public static void Build(string scene)
    {
        // Any other name, including every later entry of LevelModel.LEVELS_SCENES, builds nothing.
        if (scene == "sceneMenu") Menu();
        else if (scene == LevelModel.LEVELS_SCENES[0]) Level();
    }

    /// <summary>The menu: 3D buttons in front of a camera that turns touches into clicks, and the popups.</summary>
    public static void Menu()
    {
        // Left at its default pose and field of view, because Button's placement math assumes a
        // camera at the origin looking down +z with a 60-degree vertical view.
        Add<Camera>("Main Camera").gameObject.AddComponent<Touch2MouseDown>();
        FXInterface fx = Add<FXInterface>("FXInterface");
        fx.button1 = fx.button2 = fx.swish1 = fx.swish2 = new AudioClip();
        MusicPlayer music = Add<MusicPlayer>("MusicPlayer");

        GUIStore store = Add<GUIStore>("MenuStore");
        // Each call to Back makes a separate 1024x768 texture, so no two popups share one.
        store.back = Back();
        store.scollView = new GUISkin();
        store.sound = fx;
        GUILevelSelect levels = Add<GUILevelSelect>("MenuLevelSelect");
        levels.back = Back();
        levels.scollView = new GUISkin();
        levels.sound = fx;
        levels.music = music;
        // The store popup must already exist when this link is made, so it is created before the
        // level select.
        levels.store = store;
        GUIOptions options = Add<GUIOptions>("MenuOptions");
        options.back = Back();
        options.mySkin = new GUISkin();
        GUIUserScores scores = Add<GUIUserScores>("MenuUserHighScore");
        scores.back = Back();
        scores.skin = new GUISkin();
        GUIGreetings greetings = Add<GUIGreetings>("MenuGreetings");
        greetings.back = Back();
        greetings.logo = Tex(300, 100);
        greetings.mySkin = new GUISkin();
        GUIUserStats stats = Add<GUIUserStats>("UserStats");
        stats.background = Tex(1280, 80);
        stats.guiSkin = new GUISkin();
        GUIPseudo pseudo = Add<GUIPseudo>("MenuPseudo");
        pseudo.back = Back();
        pseudo.mySkin = new GUISkin();

        // Touch points (origin bottom-left) of the buttons' middles.
        Button<StartSurvivalButton>("ButtonSurvival", 240, 400).popup = levels;
        // The survival button reaches its popup through popup, the store button through comp.
        Button<StartStoreButton>("ButtonStore", 400, 400).comp = store;
        Button<StartOptionButton>("ButtonOptions", 560, 400);
        Button<StartHighScoreButton>("ButtonHighScore", 720, 400);
        Button<StartGreetingsButton>("ButtonGreetings", 880, 400);
        Button<StartQuitButton>("ButtonQuit", 1040, 400);

        // Only the menu's fade gets the music player; the level's fade, made at the end of Level,
        // gets none.
        Fade().music = music;
        // Added last in both scenes, when every other object already exists.
        Add<GameController>("GameController");
    }

    /// <summary>The level: the HUD, the touch controls, the player and its weapons, zombies, a barrel, the end screens.</summary>
    public static void Level()
    {
        HealthBar health = Add<HealthBar>("HealthBar");
        health.textureBackground = Tex(400, 100);
        health.textureHealthBar = Tex(200, 20);
        Add<KillsCounter>("KillsCounter").textureBackground = Tex(200, 100);
        Add<TimeCounter>("TimeCounter").gameObject.AddComponent<timer>();
        Add<AchivementBar>("AchivementBar").texture = Tex(1280, 100);
        Add<GUIBonus>("GUIBonus");
        Add<Crosshair>("Crosshair").crosshairTexture = Tex(64, 64);
        Add<Loading>("Loading");
        // Nothing here adds a DisplayTextureFullScreen, so this line relies on BloodOverlay
        // bringing one onto its object; if it does not, GetComponent returns null and the
        // assignment throws.
        Add<BloodOverlay>("BloodOverlay").GetComponent<DisplayTextureFullScreen>().graphic = Tex();

        Add<FireButton>("FireButton").texture = Tex();
        Add<MenuButton>("MenuButton").texture = Tex(110, 80);
        Add<ButtonAlcohol>("ButtonAlcohol").texture = Tex(64, 64);
        Add<ButtonDrug>("ButtonDrug").texture = Tex(64, 64);
        Add<SlowDownButton>("SlowDownButton").texture = Tex(64, 64);
        Stick("JoystickLeft", true);
        Stick("JoystickRight", false);

        // The player at the origin looks down +z; its weapons fire from the camera.
        BoxCollider player = Add<BoxCollider>("Player");
        player.tag = "Player";
        player.size = new Vector3(1, 2, 1);
        // The camera is the player's child and the weapons are the camera's child, so the weapons
        // follow both the player's movement and the view.
        Camera camera = Add<Camera>("FPSCamera", player.transform);
        Transform weapons = Add<WeaponsManager>("Weapons", camera.transform).transform;
        Weapon<MachineGun>("MachineGun", weapons);
        Weapon<MachineGun>("Uzi", weapons);
        // Weapon sets sounds only on a MachineGun, so the shotgun's reload clip is given here.
        Weapon<ShotGun>("ShotGun", weapons).reloadSound = new AudioClip();

        // One blood prefab and one corpse template are shared by all three zombies.
        GameObject blood = Prefab("Blood");
        GameObject corpse = new GameObject("ZombieDead");
        new GameObject("body").transform.parent = corpse.transform;
        Transform dead = Engine.Prefab(corpse).transform;
        // i runs from 0 to 2, which puts zombies at x -2, 0 and 2, ten units ahead of the player
        // on z.
        for (int i = 0; i < 3; i++) Zombie("Zombie" + i, new Vector3(i * 2 - 2, 0, 10), blood, dead);

        ExplodableObject barrel = Add<ExplodableObject>("Barrel");
        barrel.tag = "Explodable";
        barrel.transform.position = new Vector3(4, 0, 12);
        barrel.gameObject.AddComponent<BoxCollider>();
        barrel.detonationDelay = 0.5f;
        barrel.explosion = Prefab("Explosion").AddComponent<Explosion>().transform;
        // The explosion and the barrel's wreck are both prefabs made here, and the wreck is passed
        // as its Rigidbody.
        barrel.deadReplacement = Prefab("BarrelDead").AddComponent<Rigidbody>();

        GUIPause pause = Add<GUIPause>("GUIPause");
        pause.back = Back();
        pause.helpFR = pause.helpEN = Tex(1280, 800);
        GUILevelEnd end = Add<GUILevelEnd>("GUILevelEnd");
        // The end screen's two textures are one and the same Back() texture; the reward-only
        // screen below gets its own.
        end.textureReward = end.textureScores = Back();
        end.skin = new GUISkin();
        GUIRewardOnly reward = Add<GUIRewardOnly>("GUIRewardOnly");
        reward.textureReward = reward.textureScores = Back();
        reward.skin = new GUISkin();
        Fade();
        Add<GameController>("GameController");
    }

    static void Zombie(string name, Vector3 at, GameObject blood, Transform dead)
    {
        ZombieInterface zombie = Add<ZombieInterface>(name);
        zombie.tag = "Zombie";
        zombie.transform.position = at;
        Add<Animation>("Model", zombie.transform);
        Add<BoxCollider>("HeadCollider", zombie.transform).size = new Vector3(0.5f, 0.5f, 0.5f);
        // The head collider is placed by world position after parenting, 1.25 above the zombie's
        // base: for the first zombie, at (-2,0,10), it lands at (-2,1.25,10).
        zombie.transform.Find("HeadCollider").position = at + new Vector3(0, 1.25f, 0);
        new GameObject("body").transform.parent = zombie.transform;
        // ZombieDamage and BloodReceiver are not added here, so they must come with
        // ZombieInterface; both dead replacements then take the shared corpse.
        ZombieDamage damage = zombie.GetComponent<ZombieDamage>();
        damage.deadReplacement = damage.deadReplacementNoHead = dead;
        BloodReceiver receiver = zombie.GetComponent<BloodReceiver>();
        receiver.bloodSparkle = blood;
        // Each Clips() call makes a new one-clip array, so no two sound lists share an array.
        receiver.bloodSounds = Clips();
        zombie.gameObject.AddComponent<ZombieAnimation>();
        zombie.gameObject.AddComponent<AudioSource>();
        zombie.gameObject.AddComponent<CharacterController>();
        ZombieSoundController sound = zombie.gameObject.AddComponent<ZombieSoundController>();
        sound.walkSounds = Clips();
        sound.crySounds = Clips();
        sound.hitSounds = Clips();
        sound.dieSounds = Clips();
        sound.shootSounds = Clips();
        sound.biteSounds = Clips();
    }

    /// <summary>A weapon with its sound and a model (child, and grandchild for the shotgun) that animates.</summary>
    static T Weapon<T>(string name, Transform parent) where T : Component
    {
        T weapon = Add<T>(name, parent);
        weapon.gameObject.AddComponent<AudioSource>();
        // The pattern test also matches any class derived from MachineGun; other weapons get no
        // clips here.
        if (weapon is MachineGun gun) gun.shotSound = gun.reloadSound = new AudioClip();
        Animation model = Add<Animation>("Model", weapon.transform);
        // Every weapon, the shotgun included, gets the Mesh grandchild under its Model.
        Add<Animation>("Mesh", model.transform);
        return weapon;
    }

    static void Stick(string name, bool left)
    {
        MyJoystick stick = Add<MyJoystick>(name);
        stick.touchPad = true;
        stick.touchPadIsLeft = left;
        stick.touchPadTexture = Tex();
        stick.joystickTexture = Tex(64, 64);
        // Both sticks get the same setup and differ only in touchPadIsLeft.
        stick.joystickBackgroudUpTexture = stick.joystickBackgroudDownTexture = Tex();
        stick.joystickBackgroudPositionFromBottom = new Vector2(40, 40);
    }

    /// <summary>The fade that plays before a scene loads, found by name.</summary>
    static DisplayTextureFullScreen Fade()
    {
        // The name must stay FadeInLoading for the fade to be found.
        DisplayTextureFullScreen fade = Add<DisplayTextureFullScreen>("FadeInLoading");
        fade.graphic = Tex();
        fade.useFadeIn = true;
        return fade;
    }

    /// <summary>A 3D button whose middle shows at (x, y) in touch coordinates, through the menu camera.</summary>
    static T Button<T>(string name, float x, float y) where T : Component
    {
        T button = Add<T>(name);
        // tan is the half-height of the view at depth 10 for a 60-degree vertical field of view:
        // tan(30°)·10 ≈ 5.77.
        float depth = 10, tan = (float)Math.Tan(30 * Mathf.Deg2Rad) * depth;
        // Maps a touch point to the spot at depth 10 that the camera shows there; for a 1280x800
        // screen, (240, 400) gives x = (0.375·2−1)·5.77·1.6 ≈ −5.77 and y = 0.
        button.transform.position = new Vector3((x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height, (y / Screen.height * 2 - 1) * tan, depth);
        // A collider 2 wide, 1 high and 0.2 deep, for the camera's rays to hit.
        button.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 1, 0.2f);
        return button;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    static GameObject Prefab(string name) { return Engine.Prefab(new GameObject(name)); }

    static AudioClip[] Clips() { return new[] { new AudioClip() }; }

    static Texture2D Tex(int w = 100, int h = 100) { return new Texture2D(w, h); }

    /// <summary>A popup's back: its buttons lie inside it.</summary>
    static Texture2D Back() { return Tex(1024, 768); }
}
