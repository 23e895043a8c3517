using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code from the real scripts as the scene files would hold them.
/// Clips and art are blank placeholders. Build indices: 0 title, 1 menu, 2 loading, 3 level 1.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes[0] = Menu;
        Engine.Scenes[1] = Menu;
        Engine.Scenes[2] = () => Loading();
        Engine.Scenes[3] = () => Level();
    }

    public static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, int layer = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { layer = layer, tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    public static T Add<T>(GameObject g, params (string field, object value)[] fields) where T : Component
    {
        T c = g.AddComponent<T>();
        foreach (var (field, value) in fields) Engine.Set(c, field, value);
        return c;
    }

    public static BoxCollider Box(GameObject g, float w, float h, float d, float cy = 0, bool trigger = false)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(w, h, d);
        box.center = new Vector3(0, cy, 0);
        box.isTrigger = trigger;
        return box;
    }

    public static Rigidbody Body(GameObject g, bool gravity = true, bool kinematic = false)
    {
        var rb = g.AddComponent<Rigidbody>();
        rb.useGravity = gravity;
        rb.isKinematic = kinematic;
        return rb;
    }

    public static AudioSource Audio(GameObject g, string clip, float length = 0.5f)
    {
        var a = g.AddComponent<AudioSource>();
        a.clip = new AudioClip(clip, length);
        return a;
    }

    public static Text Text(string name) => Make(name).AddComponent<Text>();

    public static GameObject Prefab(GameObject g)
    {
        Engine.Prefab(g);
        return g;
    }

    public static SceneFader Fader()
    {
        var g = Make("SceneFader");
        return Add<SceneFader>(g, ("img", g.AddComponent<Image>()), ("curve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1))));
    }

    static void Menu()
    {
        Add<MainMenu>(Make("MainMenu"), ("levelMainMenu", 0), ("levelToLoad", 1), ("levelToLoadButton1", 2));
        Fader();
    }

    public static LoadLv1 Loading()
    {
        var g = Make("Loading");
        return Add<LoadLv1>(g, ("loadingBar", g.AddComponent<Image>()), ("percent", Text("Percent")),
            ("loadiningCircleBar", Make("CircleBar").AddComponent<Image>().transform), ("textIndicatorCircle", Text("Indicator").transform));
    }

    /// <summary>
    /// What every level holds: ground, camera with music, game manager and texts, touch controls,
    /// both bullet pools, panels, pause menu, fader and the player.
    /// </summary>
    public class Core
    {
        public PlayerController player;
        public GameObject camera, ground, uiGameOver, uiEndLevel, panelDie, uiPause, hat;
        public GameManager manager;
        public Text time, gold;
        public Joystick joystick;
        public JoyButton jump;
        public JoyFireButton fire;
        public PauseMenu pause;
        public DropPanelScript drop;
        public SceneFader fader;
    }

    public static Core Base(float playerX = 0)
    {
        var c = new Core();
        c.ground = Make("Ground", 200, -0.5f);
        Box(c.ground, 440, 1, 10);
        c.camera = Make("Main Camera", playerX, 3, -12.85f, tag: "MainCamera");
        c.camera.AddComponent<Camera>();
        // The music plays as the scene loads.
        Audio(c.camera, "music", 600).Play();

        var gm = Make("GameManager");
        c.manager = Add<GameManager>(gm, ("healthText", Text("HealthText")), ("healthBar", Make("HealthBar").AddComponent<Image>()),
            ("digitalHealth", Make("DigitalHealth").AddComponent<Image>()), ("textLife", Text("Lives")),
            ("scoreValue", Text("Score")), ("hiScoreValue", Text("HiScore")));
        c.manager.textLife.gameObject.AddComponent<LifeTextScript>();
        c.gold = Text("GoldText");
        Add<GoldTextScript>(c.gold.gameObject, ("scoreGoldText", c.gold));
        c.time = Text("TimeText");
        Audio(c.time.gameObject, "hurry");
        c.time.gameObject.AddComponent<TimeLeftScript>();
        var images = new[] { "DropA", "DropB", "DropC" };
        c.drop = Add<DropPanelScript>(Make("DropPanel"), ("imageDrop", System.Array.ConvertAll(images, n => Make(n).AddComponent<Image>())));
        Make("Fps").AddComponent<Fps>();

        c.joystick = Make("Joystick", 200, 200).AddComponent<Joystick>();
        c.jump = Make("JumpButton").AddComponent<JoyButton>();
        c.fire = Make("FireButton").AddComponent<JoyFireButton>();
        Make("PauseButton").AddComponent<JoyPauseButton>();

        Add<NewObjectPoolerScript>(Make("RightPool"), ("objInstantiate", PlayerBullet("RightBullet", 1)), ("pooledAmount", 3));
        Add<LeftNOPS>(Make("LeftPool"), ("objInstantiate", PlayerBullet("LeftBullet", -1)), ("pooledAmount", 3));

        c.panelDie = Make("PanelDieRespawn");
        c.uiGameOver = Make("GameOver");
        c.uiEndLevel = Make("EndLevel01");
        c.uiPause = Make("PausePanel");
        foreach (var panel in new[] { c.panelDie, c.uiGameOver, c.uiEndLevel, c.uiPause }) panel.SetActive(false);
        c.fader = Fader();
        c.pause = Add<PauseMenu>(Make("PauseMenu"), ("uiPause", c.uiPause), ("mainCamera", c.camera.GetComponent<Camera>()), ("sceneFader", c.fader));

        var p = Make("Player", playerX, 0, 0, layer: 9, tag: "Player");
        p.transform.localEulerAngles = new Vector3(0, 90, 0);
        Make("Muzzle", 0, 1.3f, 0.8f, p.transform);
        Make("Body", 0, 1, 0, p.transform).AddComponent<SkinnedMeshRenderer>();
        c.hat = Make("Hat", 0, 2.6f, 0, p.transform);
        Make("HatMesh", 0, 0, 0, c.hat.transform).AddComponent<MeshRenderer>();
        c.hat.SetActive(false);
        Box(p, 1, 2.587152f, 0.4311683f, 1.293576f);
        Body(p);
        p.AddComponent<Animator>();
        p.AddComponent<AudioSource>();
        p.AddComponent<FireWithPooling>();
        p.AddComponent<LeftFireWithPooling>().enabled = false;
        c.player = Add<PlayerController>(p, ("walkSpeed", 5f), ("hat", c.hat.transform), ("invincibilityLength", 1.5f), ("respawnLength", 1f),
            ("PanelDieRespawn", c.panelDie), ("sceneFader", c.fader), ("uiGameOver", c.uiGameOver), ("uiEndLevel01", c.uiEndLevel),
            ("mainCamera", c.camera.GetComponent<Camera>()), ("textTime", c.time), ("gameOverAudio", new AudioClip("gameover", 2)));
        Add<AudioJump>(p, ("jumpClip", new AudioClip("jump", 0.3f)));
        Add<AudioFirePlayer>(p, ("fireClip", new AudioClip("fire", 0.3f)));
        Add<AudioOnDeath>(p, ("deathClip", new AudioClip("death", 0.3f)));
        Add<AudioOnLadder>(p, ("ladderClip", new AudioClip("ladder", 0.3f)));
        Add<CameraController>(c.camera, ("player", p));
        return c;
    }

    static GameObject PlayerBullet(string name, float direction)
    {
        var b = Make(name, layer: 13);
        Box(b, 0.3f, 0.3f, 0.3f);
        Body(b, false);
        Add<NewBulletScript>(b, ("velocita", 12f), ("direzione", direction));
        Add<BulletDestroyScript>(b, ("timeDestroy", 1f));
        return Prefab(b);
    }

    public static GameObject Pickup<T>(float x, float y = 1, string tag = "Untagged", int layer = 0) where T : Component
    {
        var g = Make(typeof(T).Name, x, y, 0, layer: layer, tag: tag);
        g.AddComponent<MeshRenderer>();
        Box(g, 1, 1, 1, 0, layer == 0);
        Audio(g, typeof(T).Name);
        if (typeof(T) != typeof(Component)) g.AddComponent<T>();
        return g;
    }

    public static GoldBigScript BigGold(float x)
    {
        var g = Pickup<Component>(x);
        Make("Shine", 0, 0, 0, g.transform);
        return g.AddComponent<GoldBigScript>();
    }

    public static DropHatScript HatPickup(float x, Transform hat)
    {
        var g = Make("HatPickup", x, 1);
        Make("HatPickupMesh", 0, 0, 0, g.transform).AddComponent<MeshRenderer>();
        Box(g, 1, 1, 1, 0, true);
        Audio(g, "hat");
        return Add<DropHatScript>(g, ("hat", hat));
    }

    public static GameObject Ladder(float x) => Box(Make("Ladder", x, 3, 0.4f, layer: 10, tag: "Ladder"), 1, 6, 0.4f, 0, true).gameObject;

    public static GameObject Rope(float x, float y)
    {
        var g = Make("Rope", x, y, 0, layer: 12);
        Box(g, 0.4f, 2, 1);
        Body(g, false);
        return g;
    }

    /// <summary>An enemy body: health-bar canvas (child 0), drop and explosion prefabs.</summary>
    public static GameObject Enemy(string name, float x, float y = 0, int extraChildren = 0, bool gravity = true, bool body = true)
    {
        var g = Make(name, x, y, 0, layer: 8);
        g.transform.localEulerAngles = new Vector3(0, 90, 0);
        var canvas = Make("Canvas", 0, 2.5f, 0, g.transform);
        Make("HealthBar", 0, 0, 0, canvas.transform).AddComponent<Image>();
        canvas.SetActive(false);
        for (int i = 1; i <= extraChildren; i++) Make("Part" + i, 0, 1, 0, g.transform);
        Box(g, 1, 2, 1, 1);
        if (body) Body(g, gravity);
        g.AddComponent<Animator>();
        Audio(g, name);
        return g;
    }

    static (string, object)[] EnemyData(GameObject g, params (string, object)[] more)
    {
        var drop = Prefab(Pickup<GoldScript>(0));
        var list = new List<(string, object)> { ("healthBar", g.transform.GetChild(0).GetChild(0).GetComponent<Image>()),
            ("myCanvas", g.transform.GetChild(0).gameObject), ("objToInst", new[] { drop }) };
        list.AddRange(more);
        return list.ToArray();
    }

    public static GameObject EnemyBullet<T>(float speed = 4) where T : Component
    {
        var b = Make(typeof(T).Name, layer: 8);
        Box(b, 0.3f, 0.3f, 0.3f);
        Body(b, false);
        Add<T>(b, (typeof(T) == typeof(BulletsPoolMoveNew) ? "velocita" : "speed", speed));
        Add<EnemyBulletDestroy>(b, ("timeToKill", 1.5f));
        return Prefab(b);
    }

    public static Enemy1 Enemy1(float x, float dest, GameObject target)
    {
        var g = Enemy("Enemy1", x);
        return Add<Enemy1>(g, EnemyData(g, ("Target", target), ("walkSpeed", 0.04f), ("dest", dest),
            ("bullet", EnemyBullet<EnemyBulletScrip>()), ("Explosion", Prefab(Make("Explosion")))));
    }

    public static Enemy2 Enemy2(float x, float dest, GameObject target)
    {
        var g = Enemy("Enemy2", x);
        return Add<Enemy2>(g, EnemyData(g, ("Target", target), ("walkSpeed", 0.04f), ("dest", dest),
            ("bullet", EnemyBullet<EnemyBulletScript2>()), ("Explosion", Prefab(Make("Explosion")))));
    }

    public static BerryMovement Berry(float x, float dest)
    {
        var g = Enemy("Berry", x, 0, 3);
        return Add<BerryMovement>(g, EnemyData(g, ("walkSpeed", 0.04f), ("dest", dest), ("Explosion", Prefab(Make("Explosion")))));
    }

    public static MageScript Mage(float x)
    {
        var g = Enemy("Mage", x, body: false);
        g.transform.localEulerAngles = Vector3.zero;
        return Add<MageScript>(g, EnemyData(g, ("bullet", EnemyBullet<BulletsPoolMoveNew>(-4))));
    }

    public static GhosTEnemy Ghost(float x, float dest) =>
        Add<GhosTEnemy>(Enemy("Ghost", x, 0, 0, false), ("walkSpeed", 0.05f), ("dest", dest));

    public static GameObject Path<T>(string name, params float[] xyPairs) where T : Component
    {
        var path = Make(name + "Path").AddComponent<PathDefinition>();
        var points = new Transform[xyPairs.Length / 2];
        for (int i = 0; i < points.Length; i++) points[i] = Make(name + "Point" + i, xyPairs[2 * i], xyPairs[2 * i + 1]).transform;
        path.Points = points;
        var platform = Make(name, xyPairs[0], xyPairs[1], 0, layer: 11);
        Box(platform, 3, 0.5f, 2);
        if (typeof(T) == typeof(FollowPath_Rb)) Body(platform, false, true);
        Add<T>(platform, ("Path", path), ("Speed", 2f), ("MaxDistanceToGoal", 0.1f));
        return platform;
    }

    public static GameObject Pendulum<T>(float x, float y) where T : Component
    {
        var g = Make(typeof(T).Name, x, y, 3);
        Body(g, false);
        var weight = Make("GravityPoint", 0, -3, 0, g.transform);
        var pendulum = Add<T>(g, ("GravityPoint", weight.transform), ("Init_Angle", 30f));
        if (pendulum is Pendolo) Engine.Set(pendulum, "TraceTime", 0.5f);
        return g;
    }

    public static GameObject Waypoints<T>(string name, float z, params float[] xyPairs) where T : Component
    {
        var g = Make(name);
        for (int i = 0; i < xyPairs.Length; i += 2) Make(name + i / 2, xyPairs[i], xyPairs[i + 1], z, g.transform);
        g.AddComponent<T>();
        return g;
    }

    public static DragonEnemy Dragon(float x, GameObject target)
    {
        var g = Enemy("Dragon", x, -0.5f, 3, false);
        g.transform.localPosition = new Vector3(x, -0.5f, 1);
        // Turned to yaw 90, the box's x is its depth: 3 reaches the player's bullets at z 0.
        var box = g.GetComponent<BoxCollider>();
        box.size = new Vector3(3, 2, 1);
        box.center = new Vector3(0, 2, 0);
        g.transform.GetChild(3).gameObject.SetActive(false);
        var door = Make("Door", x + 30, 2);
        door.AddComponent<Animator>();
        return Add<DragonEnemy>(g, EnemyData(g, ("TargetPlayer", target), ("Door", door), ("fireAudio", new AudioClip("flame", 1)),
            ("explosion", Prefab(Make("Explosion")))));
    }

    public static GlobinEnemyScript Goblin(float x, float y)
    {
        var g = Enemy("Goblin", x, y, 0, false);
        return Add<GlobinEnemyScript>(g, EnemyData(g));
    }

    public static BulletFireScript Cannon(float x, float y)
    {
        var g = Make("Cannon", x, y);
        g.transform.localEulerAngles = new Vector3(0, -90, 0);
        g.AddComponent<MeshRenderer>();
        Audio(g, "cannon", 0.2f);
        var bullet = Make("CannonBall", layer: 8);
        Box(bullet, 0.5f, 0.5f, 0.5f);
        Add<BulletScript>(bullet, ("speed", 6f));
        Add<BulletsPoolDestroy>(bullet, ("tTk", 1f));
        var fire = Add<BulletFireScript>(g, ("bullet", Prefab(bullet)), ("fireTime", 1.8f));
        g.AddComponent<MyFrustCulling>();
        g.AddComponent<FireAudioCannon>();
        return fire;
    }

    public static void Traces(int count)
    {
        for (int i = 0; i < count; i++) Make("Trace" + i).AddComponent<_Trace>();
    }

    /// <summary>Level 1: one play-through along x.</summary>
    public static Core Level()
    {
        Core c = Base();
        Pickup<GoldScript>(6);
        BigGold(8);
        Pickup<ClockScript>(10);
        HatPickup(12, c.hat.transform);
        Berry(30, 40);
        Enemy1(50, 60, c.player.gameObject);
        Enemy2(70, 80, c.player.gameObject);
        Pickup<Component>(90, 1, layer: 15).name = "OneUp";
        Box(Make("CheckPoint", 95, 1, 0, tag: "CheckPoint"), 1, 2, 1, 0, true);
        Ladder(100);
        Rope(110, 4.2f);
        Path<FollowPath>("Platform", 120, 1, 130, 1);
        Path<FollowPath_Rb>("PlatformRb", 140, 1, 140, 5);
        Traces(3);
        Pendulum<Pendolo>(150, 8);
        Pendulum<PendulumNew>(160, 8);
        Mage(180);
        Ghost(190, 200);
        // Low enough that the player's shots (muzzle 1.3 up, about 3.5 at the top of a jump) meet its box.
        Waypoints<WayPointsFirst>("WayPointsFirst", 0, 215, 1.4f, 230, 1.4f, 245, 1.4f);
        Goblin(205, 1.4f);
        Waypoints<WayPointSecond>("WayPointSecond", 1, 260, -0.5f, 290, -0.5f);
        Dragon(255, c.player.gameObject);
        var shooter = Make("EnemyShooter", 300, 0);
        Add<EnemyBulletFireScript>(shooter, ("bullet", EnemyBullet<EnemyBulletScrip>()));
        Cannon(320, 1);
        Box(Make("Bolt", 330, 1, 0, tag: "Bolt"), 1, 2, 1, 0, true);
        Box(Make("Pit", 340, 0, 0, layer: 14), 4, 0.2f, 10);
        var coin = Make("Coin", 20, 2);
        coin.AddComponent<CoinController>();
        Make("Moon", 0, 30, 50).AddComponent<MoonMove>();
        var sign = Make("Sign", 25, 3);
        Add<MyLoockAt>(Make("LookAt"), ("Target", c.player.gameObject), ("obj1", new[] { sign }));
        Box(Make("EndLevel", 380, 1, 0, tag: "EndLevel"), 1, 4, 4, 0, true);
        return c;
    }
}
