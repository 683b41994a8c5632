using System.Linq;
using RAIN.Core;
using UnityEngine;
using Xunit;

public class CombatTests : SceneTest
{
    static GameObject Box(string name, float x = 0, float z = 0)
    {
        GameObject go = Add<BoxCollider>(name).gameObject;
        go.transform.position = new Vector3(x, 0, z);
        return go;
    }

    static MachineGun Gun(Transform weapons)
    {
        MachineGun gun = Add<MachineGun>(null, weapons);
        gun.gameObject.AddComponent<AudioSource>();
        Add<Animation>("Model", gun.transform);
        gun.shotSound = new AudioClip();
        return gun;
    }

    static int Shots(MachineGun gun) { return gun.audio.played.Count; }

    static int Count(string name) { return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name); }

    static Transform Corpse(string name)
    {
        Transform corpse = Engine.Prefab(new GameObject(name)).transform;
        new GameObject("HeadCollider").transform.parent = corpse;
        return corpse;
    }

    // A zombie at (x, 0, z) with a HeadCollider 1.5 up.
    static ZombieDamage Zombie(float x, float z = 5)
    {
        GameObject go = Add<ZombieInterface>().gameObject;
        go.tag = "Zombie";
        go.transform.position = new Vector3(x, 0, z);
        go.AddComponent<CharacterController>();
        go.AddComponent<AudioSource>();
        go.AddComponent<ZombieSoundController>().hitSounds = new[] { new AudioClip() };
        Transform head = Add<BoxCollider>("HeadCollider", go.transform).transform;
        head.tag = "Zombie";
        head.localPosition = new Vector3(0, 1.5f, 0);
        BloodReceiver blood = go.GetComponent<BloodReceiver>();
        blood.bloodSparkle = Engine.Prefab(new GameObject("Blood"));
        blood.bloodSounds = new[] { new AudioClip() };
        ZombieDamage damage = go.GetComponent<ZombieDamage>();
        damage.textures = new Texture2D[0];
        damage.deadReplacement = Corpse("Corpse");
        damage.deadReplacementNoHead = Corpse("NoHead");
        return damage;
    }

    // A bullet along +z at height y, handed on as the gun's ray does.
    static void Shoot(ZombieDamage zombie, float damage, float y)
    {
        Ray ray = new Ray(new Vector3(zombie.transform.position.x, y, 0), Vector3.forward);
        Physics.Raycast(ray, out RaycastHit hit);
        zombie.GetComponent<ZombieInterface>().OnBulletHit(damage, hit, ray);
    }

    static object Kills() { return (ApplicationModel.PLAYER_KILLS_COUNT, ApplicationModel.PLAYER_HEADSHOTS_COUNT, ApplicationModel.PLAYER_PERFECT_HEADSHOTS_COUNT); }

    // Key 2 selects weapon 2 only; after key 1 held Fire1 fires the gun once a fireRate at
    // most; its ray pushes and sparks the crate.
    [Fact]
    public void KeysSelectAWeaponAndFire1ShootsAtItsRatePushingAndSparking()
    {
        WeaponsManager weapons = Add<WeaponsManager>();
        MachineGun gun = Gun(weapons.transform);
        ParticleEmitter sparks = Add<ParticleEmitter>("Sparks", gun.transform);
        Add<ShotGun>("ShotGun", weapons.transform);
        Rigidbody crate = Box("Crate", 0, 10).AddComponent<Rigidbody>();
        Frames();
        Input.PressKey(KeyCode.Alpha2);
        Input.SetButton("Fire1", true);
        Engine.Run(0.3f);
        Assert.Equal(new[] { false, true }, weapons.transform.Cast<Transform>().Select(t => t.gameObject.activeSelf));
        Assert.Equal(0, Shots(gun));
        Input.PressKey(KeyCode.Alpha1);
        Engine.Run(1);
        Assert.InRange(Shots(gun), 8, 10);
        Assert.Equal(Shots(gun), sparks.emitted);
        Assert.True(crate.velocity.z > 0);
    }

    // No shot while an empty clip reloads; refilled after reloadTime while clips
    // remain; with none left the gun stays empty.
    [Fact]
    public void AnEmptyClipReloadsWhileClipsRemain()
    {
        MachineGun gun = Gun(Add<WeaponsManager>().transform);
        gun.bulletsPerClip = 3;
        gun.clips = 1;
        Input.SetButton("Fire1", true);
        Engine.Run(0.5f);
        Assert.Equal(3, Shots(gun));
        Engine.Run(0.8f);
        Assert.Equal(3, Shots(gun));
        Engine.Run(3);
        Assert.Equal(6, Shots(gun));
    }

    // ON_PLAYER_FIRE plays the shotgun's "Fire", then its reload sound 0.2 s later.
    [Fact]
    public void PlayerFirePlaysFireThenTheReloadSound()
    {
        ShotGun gun = Add<ShotGun>();
        gun.gameObject.AddComponent<AudioSource>();
        Animation model = Add<Animation>("Model", Add<Animation>("Arm", gun.transform).transform);
        gun.reloadSound = new AudioClip();
        Frames();
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_PLAYER_FIRE);
        Assert.Equal("Fire", model.playing);
        Engine.Run(0.1f);
        Assert.Empty(gun.audio.played);
        Engine.Run(0.12f);
        Assert.Equal(new[] { gun.reloadSound }, gun.audio.played);
    }

    // A rocket sounds, passes the FPSCamera, on the wall leaves an explosion and an impact
    // and goes; one hitting nothing goes after its timeOut.
    [Fact]
    public void ARocketExplodesOnAHitButTheCameraOrTimesOut()
    {
        GameObject go = Box("Rocket");
        go.AddComponent<AudioSource>();
        Rocket rocket = go.AddComponent<Rocket>();
        rocket.rigidbody.velocity = new Vector3(0, 0, 10);
        rocket.missileSounds = new[] { new AudioClip() };
        rocket.explosion = Engine.Prefab(new GameObject("Explosion"));
        rocket.impact = Engine.Prefab(new GameObject("Impact"));
        Engine.Prefab(go);
        rocket.timeOut = 1;
        Rocket hitting = (Rocket)Object.Instantiate(rocket), missing = (Rocket)Object.Instantiate(rocket, Vector3.right * 10, Quaternion.identity);
        Box("FPSCamera");
        Box("Wall", 0, 5);
        Frames();
        Assert.True(hitting.audio.isPlaying);
        Assert.Equal(0, Count("Explosion(Clone)"));
        Engine.Run(0.5f);
        Assert.False(hitting);
        Assert.Equal((1, 1), (Count("Explosion(Clone)"), Count("Impact(Clone)")));
        Assert.True(missing);
        Engine.Run(0.6f);
        Assert.False(missing);
    }

    // Damage falls off: 90 to the explodable 2 away, 75 to the player 2.5 away (health 25),
    // 30 to the zombie 4 away, none via its HeadCollider; both blasts push all but zombies; both go.
    [Fact]
    public void ExplosionsDamageByDistancePushAllButZombiesAndGo()
    {
        Add<GameController>();
        HealthBar bar = Bar();
        ExplodableObject barrel = Box("Barrel", 2.5f).AddComponent<ExplodableObject>();
        barrel.tag = "Explodable";
        Box("Player", -3).tag = "Player";
        ZombieDamage zombie = Zombie(0, 4.5f);
        Rigidbody body = zombie.gameObject.AddComponent<Rigidbody>(), crate = Box("Crate", 101.5f).AddComponent<Rigidbody>();
        Frames();
        Explosion blast = Add<Explosion>();
        ExplosionOld old = Add<ExplosionOld>();
        old.transform.position = new Vector3(100, 0, 0);
        Frames(4);
        Assert.Equal((10, 70), (barrel.hitPoints, zombie.hitPoints));
        Assert.Contains(Engine.Drawn, d => d.kind == "Group" && d.rect.width == 50);
        Assert.True(barrel.rigidbody.velocity.x > 0 && crate.velocity.x > 0 && body.velocity == Vector3.zero);
        Engine.Run(2.1f);
        Assert.False(blast || old);
    }

    // Damage to 0 starts the emitter; after the delay an explosion, a wreck moving on, the
    // emitter detached and stopped.
    [Fact]
    public void AnExplodableDetonatesAfterItsDelay()
    {
        ExplodableObject barrel = Add<ExplodableObject>();
        barrel.detonationDelay = 0.5f;
        barrel.explosion = Engine.Prefab(new GameObject("Boom")).transform;
        barrel.deadReplacement = Engine.Prefab(new GameObject("Wreck")).AddComponent<Rigidbody>();
        barrel.rigidbody.velocity = new Vector3(2, 0, 0);
        ParticleEmitter fire = Add<ParticleEmitter>("Fire", barrel.transform);
        fire.emit = false;
        Frames();
        barrel.BroadcastMessage("OnDamage", 100f);
        Assert.True(fire.emit);
        Engine.Run(0.4f);
        Assert.True(barrel);
        Engine.Run(0.2f);
        Assert.Equal(1, Count("Boom(Clone)"));
        Assert.Equal(new Vector3(2, 0, 0), GameObject.Find("Wreck(Clone)").GetComponent<Rigidbody>().velocity);
        Assert.True(!barrel && fire && !fire.emit && fire.transform.parent == null);
    }

    // An explosion only damages; a body bullet damages with blood and sound, at 0 kills:
    // a body kill (reason 1) is counted, the corpse takes the zombie's place and pose.
    [Fact]
    public void BulletsBleedAndKillIntoAPosedCorpseExplosionsOnlyDamage()
    {
        Add<GameController>();
        ZombieDamage zombie = Zombie(0);
        zombie.transform.rotation = Quaternion.Euler(0, 90, 0);
        Frames();
        zombie.GetComponent<ZombieInterface>().OnExplosionHit(30);
        Assert.Equal((70, 0), (zombie.hitPoints, Count("Blood(Clone)")));
        Shoot(zombie, 30, 0);
        Assert.Equal((40, 1, 3), (zombie.hitPoints, Count("Blood(Clone)"), Count("One shot audio")));
        Shoot(zombie, 50, 0);
        Frames();
        Assert.False(zombie);
        Assert.Equal((1, 0, 0), Kills());
        Transform corpse = GameObject.Find("Corpse(Clone)").transform;
        Assert.True(corpse.forward == Vector3.right && corpse.Find("HeadCollider").position == new Vector3(0, 1.5f, 5));
    }

    // A head hit kills at once, with blood and sound, into the headless corpse:
    // after a body hit a headshot (reason 2), as the first hit a perfect one (3).
    [Fact]
    public void AHeadHitKillsAtOnceAsAHeadshotOrFirstAPerfectOne()
    {
        Add<GameController>();
        ZombieDamage hurt = Zombie(0), fresh = Zombie(3);
        Frames();
        Shoot(hurt, 10, 0);
        Shoot(hurt, 10, 1.6f);
        Frames();
        Assert.Equal((1, 1, 0), Kills());
        Shoot(fresh, 10, 1.6f);
        Frames();
        Assert.Equal((2, 2, 1), Kills());
        Assert.Equal((2, 3, 6), (Count("NoHead(Clone)"), Count("Blood(Clone)"), Count("One shot audio")));
    }

    // WakeUp holds its clip, then the zombie is awake; idle, walk, run and shoot play and
    // give their lengths; a pause stops them.
    [Fact]
    public void AZombieWakesUpPlaysItsMovesAndStopsOnPause()
    {
        ZombieAnimation zombie = Add<ZombieAnimation>();
        zombie.idleAnim = "Idle";
        Animation model = Add<Animation>("Model", zombie.transform);
        model["Walk"].length = 2;
        model["HandShot"].length = 1.5f;
        Frames();
        zombie.SendMessage("WakeUp");
        Engine.Run(3.05f);
        Assert.Equal((true, "WakeUp"), (zombie.isWakeUp, model.playing));
        Assert.Equal((1f, "Idle"), (zombie.Idle(), model.playing));
        Assert.Equal((2f, "Walk"), (zombie.Walk(), model.playing));
        Assert.Equal((1f, "Run"), (zombie.Run(), model.playing));
        Assert.Equal((1.5f, "HandShot"), (zombie.Shoot(zombie.shootAnim), model.playing));
        Notif.getInstance().Dispatch(this, ApplicationModel.ON_GAME_PAUSE, true);
        Assert.Null(model.playing);
    }

    // A zombie cries when running (not walking, not over a cry), bites and attacks; hit
    // and die sounds play apart.
    [Fact]
    public void AZombieCriesWhileRunningAndPlaysItsSounds()
    {
        ZombieSoundController zombie = Add<ZombieSoundController>();
        AudioSource audio = zombie.gameObject.AddComponent<AudioSource>();
        CharacterController body = zombie.gameObject.AddComponent<CharacterController>();
        AudioClip cry = new AudioClip(), bite = new AudioClip(), attack = new AudioClip();
        zombie.crySounds = new[] { cry };
        zombie.biteSounds = new[] { bite };
        zombie.shootSounds = new[] { attack };
        zombie.hitSounds = new[] { new AudioClip() };
        Frames();
        body.Move(new Vector3(0, 0, 0.02f));
        Frames(5);
        Assert.Empty(audio.played);
        body.Move(new Vector3(0, 0, 0.1f));
        Frames(10);
        zombie.SendMessage("PlayBiteSound");
        zombie.SendMessage("PlayAttackSound");
        Assert.Equal(new[] { cry, bite, attack }, audio.played);
        zombie.SendMessage("PlayHitSound");
        zombie.SendMessage("PlayDieSound");
        Assert.Equal(2, Count("One shot audio"));
    }

    // The agent walks toward its target for the 10 frames Space is held, not the others.
    [Fact]
    public void TheAgentMovesOnlyWhileSpaceIsHeld()
    {
        RAINAgent agent = Add<RAINAgent>();
        Add<ZombieNavigator>("AI", agent.transform);
        agent.Agent.target = Box("Player", 0, 10).transform;
        Frames(5);
        Input.SetKey(KeyCode.Space, true);
        Frames(10);
        Input.SetKey(KeyCode.Space, false);
        Frames(5);
        Assert.Equal(0.2f, agent.transform.position.z, 3);
    }
}
