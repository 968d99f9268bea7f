// The host's part, which Unity plays in the real game: the game's scene built on the engine
// stand-in as the scene file would hold it, every public field wired, with blank placeholders for
// the art and the sounds; the frames, the Play button and the physics engine's contacts.
using System.Linq;
using EZCameraShake;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class GameScene
{
    /// <summary>
    /// Thirteen fixed names, then bounce1 to bounce11 and perfect0 to perfect4, 29 in all;
    /// BuildAudio sends indices 0 to 4 to the music group, so the first five must stay first.
    /// </summary>
    public static readonly string[] soundNames = new[] { "music", "Forrest", "menu", "gameover", "credits", "fire", "bounceBlue", "bounceShield", "died", "bounce2_white", "bounce_green", "bubble", "upgrade2" }
        .Concat(Enumerable.Range(1, 11).Select(i => "bounce" + i))
        .Concat(Enumerable.Range(0, 5).Select(i => "perfect" + i)).ToArray();

    public Camera camera;
    public BackgroundManager backgroundManager;
    public AudioManager audioManager;
    public Ball ball;
    public CircleSpawn circleSpawn;
    public DataController dataController;
    public UIController uiController;
    public Levelmanager levelmanager;
    public GiftManager giftManager;
    public ShareAndRate shareAndRate;
    public BonusManager bonusManager;
    public CrossPromoManager crossPromoManager;
    public DailyGift dailyGift;
    /// <summary>
    /// Parent of the UI that BuildUI and BuildMenus make, so it is created before them.
    /// </summary>
    Transform canvas;

    public GameScene()
    {
        // Clears the engine's static objects, timers, pending destroys and clock; it comes first
        // because every new GameObject adds itself to that object list.
        Engine.NewScene();
        canvas = Make("Canvas").transform;
        // These components exist before the Build steps because those steps copy references to
        // them into other fields; a reference is copied as it stands, so creating one later would
        // leave those fields null.
        circleSpawn = Add<CircleSpawn>("CircleSpawn");
        dataController = Add<DataController>("DataController");
        uiController = Add<UIController>("UIController");
        levelmanager = Add<Levelmanager>("Levelmanager");
        giftManager = Add<GiftManager>("GiftManager");
        shareAndRate = Add<ShareAndRate>("ShareAndRate");
        // Order matters for the same reason: BuildBall reads the camera and the AudioManager, and
        // BuildCircleSpawn hands the finished ball to Levelmanager. An active component's Awake
        // runs inside Add, before wiring, while Start waits for the first frame.
        BuildBackground();
        BuildAudio();
        BuildBall();
        BuildCircleSpawn();
        BuildUI();
        BuildMenus();
    }

    void BuildBackground()
    {
        camera = Add<Camera>("Main Camera");
        camera.gameObject.AddComponent<CameraShaker>();
        backgroundManager = Add<BackgroundManager>("BackgroundManager");
        backgroundManager.camera = camera;
        backgroundManager.wallTop = Add<SpriteRenderer>("wallTop", tag: "wall");
        backgroundManager.wallBottom = Add<SpriteRenderer>("wallBottom", tag: "wall");
        backgroundManager.wallLeft = Add<SpriteRenderer>("wallLeft", tag: "wall");
        backgroundManager.wallRight = Add<SpriteRenderer>("wallRight", tag: "wall");
        backgroundManager.BackgrpundParticels = Make("BackgroundParticles");
        // Three inactive particlesN holders, each with a child named ParticleSystem that carries
        // the component; the child is inactive in the hierarchy, so frames skip it.
        for (int i = 0; i < 3; i++) Add<ParticleSystem>("ParticleSystem", Make("particles" + i, backgroundManager.BackgrpundParticels.transform, active: false).transform);
    }

    // Inactive until its sounds are set, as Awake reads them.
    void BuildAudio()
    {
        audioManager = Add<AudioManager>("AudioManager", active: false);
        audioManager.audioMixerSound = new AudioMixer();
        AudioMixerGroup music = new AudioMixerGroup { name = "Music" }, sound = new AudioMixerGroup { name = "Sound" };
        // Indices below 5 use the music group and loop, except gameover: music at 0 loops on
        // Music, gameover at 3 plays once on Music, and fire at 5 plays once on Sound.
        audioManager.sounds = soundNames.Select((n, i) => new Sound { name = n, clip = new AudioClip { name = n }, loop = i < 5 && n != "gameover", am = i < 5 ? music : sound }).ToArray();
        audioManager.gameObject.SetActive(true);
    }

    void BuildBall()
    {
        ball = Add<Ball>("Ball", tag: "Player");
        // Added after Ball, so it is absent during any Awake that Ball runs inside Add, but
        // present by Start on the first frame.
        ball.gameObject.AddComponent<Rigidbody2D>();
        ball.cameraShaker = camera.GetComponent<CameraShaker>();
        ball.shield = Make("shield", ball.transform, active: false);
        ball.rocket = Make("rocket", ball.transform, active: false);
        // Templates kept inactive at the scene root, as prefab assets would be, so they take no
        // frame work until copied or activated.
        ball.lineParticle = Add<ParticleSystem>("lineParticle", active: false).gameObject;
        ball.shieldParticle = Add<ParticleSystem>("shieldParticle", active: false).gameObject;
        ball.collectableParticle = Add<ParticleSystem>("collectableParticle", active: false).gameObject;
        ball.dieParticle = Add<ParticleSystem>("dieParticle", active: false).gameObject;
        ball.greenPart = Add<ParticleSystem>("greenPart", active: false).gameObject;
        ball.lineDissaperPref = Add<LineRenderer>("lineDisappear", active: false).gameObject;
        ball.circleSpawn = circleSpawn;
        ball.uIController = uiController;
        ball.audioManager = audioManager;
    }

    void BuildCircleSpawn()
    {
        // Circle uses its argument as both name and tag, so a copy's tag tells a plain circle from
        // a blue one.
        circleSpawn.circlePreflab = Circle("circle");
        circleSpawn.circlePreflab2 = Circle("blueCircle");
        // Inactive templates tagged as named; their Collider2D is what Trigger hands to the ball.
        circleSpawn.collectablePreflab = Add<Collider2D>("collectable", null, "collectable", false).gameObject;
        circleSpawn.rocketPreflab = Add<Collider2D>("rocket", null, "rocket", false).gameObject;
        circleSpawn.shieldPreflab = Add<Collider2D>("shield", null, "shield", false).gameObject;
        circleSpawn.timePreflab = Add<Collider2D>("time", null, "time", false).gameObject;
        circleSpawn.circleParent = Make("Circles");
        circleSpawn.collecatbleParent = Make("Collectables");
        circleSpawn.upgradeParent = Make("Upgrades");
        circleSpawn.obsticaleParent = Make("ObsticaleAreas");
        // Four areas, matching Levelmanager.nextLevel, which places at most one obstacle in each
        // of areas 0 to 3.
        for (int i = 0; i < 4; i++) Make("area" + i, circleSpawn.obsticaleParent.transform);
        circleSpawn.obsticales = Make("Obsticales");
        // nextLevel draws Random.Range(0, childCount), so with two templates it picks index 0 or
        // 1.
        for (int i = 0; i < 2; i++) Add<EdgeCollider2D>("obsticale" + i, circleSpawn.obsticales.transform, "obsticale", false);
        circleSpawn.levelmanager = levelmanager;
        // The managers reference each other, so both fields are set once both exist.
        levelmanager.circleSpawn = circleSpawn;
        levelmanager.ball = ball;
        levelmanager.backgroundManager = backgroundManager;
    }

    void BuildUI()
    {
        uiController.scoreText = Add<Text>("ScoreText", canvas);
        uiController.collectablesText = Add<Text>("CollectablesText", canvas);
        uiController.scoreTextPref = Add<Text>("ScoreAnimText", canvas, active: false).gameObject;
        uiController.gameOverPanel = Make("GameOverPanel", canvas, active: false);
        uiController.dataController = dataController;
        uiController.levelmanager = levelmanager;
        uiController.circleSpawn = circleSpawn;
        uiController.audioManager = audioManager;
        uiController.bounceAchivementId = "achievement_line_bounce";
        uiController.collectableAchivementId = "achievement_collectable";
        giftManager.uiController = uiController;
    }

    void BuildMenus()
    {
        bonusManager = Add<BonusManager>("BonusManager");
        bonusManager.fbButtons = Buttons("fb");
        bonusManager.rateButtons = Buttons("rate");
        bonusManager.twitterButtons = Buttons("twitter");
        bonusManager.instaButtons = Buttons("insta");
        bonusManager.dataController = dataController;
        bonusManager.uiController = uiController;
        bonusManager.shareAndRate = shareAndRate;
        crossPromoManager = Add<CrossPromoManager>("CrossPromoManager");
        crossPromoManager.crossPromoParent = Make("CrossPromos", canvas);
        Make("promoOne", crossPromoManager.crossPromoParent.transform);
        Make("promoTwo", crossPromoManager.crossPromoParent.transform);
        dailyGift = Add<DailyGift>("DailyGift");
        dailyGift.dailyGiftButton = Make("DailyGiftButton", canvas);
        dailyGift.dataController = dataController;
        dailyGift.giftManager = giftManager;
    }

    // What the scene's Play button calls.
    public void Play()
    {
        circleSpawn.newGame();
        audioManager.startGame();
        backgroundManager.randomBackground();
    }

    public void RunSeconds(float seconds)
    {
        // Runs round(seconds / 0.02) frames at RunFrame's default 0.02 s step: 0.5 gives 25
        // frames, 0.1 gives 5.
        for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++) Engine.RunFrame();
    }

    // The physics engine's contact of the ball with a collider.
    public void Collide(GameObject other)
    {
        // Delivered at once, outside any frame, to every MonoBehaviour on the ball, private
        // handlers included; results that wait on timers or destroys appear only after the next
        // RunSeconds.
        ball.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other));
    }

    // The physics engine's contact of the ball with a trigger.
    public void Trigger(GameObject other)
    {
        // Passes the other object's first Collider2D, an EdgeCollider2D counting as one; an object
        // with none sends null.
        ball.gameObject.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>());
    }

    // A line as the player draws it.
    public GameObject Line(Vector3 from, Vector3 to)
    {
        // Active at the root, tagged line and given an EdgeCollider2D, so Collide can hand it to
        // the ball like a drawn line.
        LineRenderer line = Add<LineRenderer>("line", tag: "line");
        line.gameObject.AddComponent<EdgeCollider2D>();
        line.SetPosition(0, from);
        line.SetPosition(1, to);
        line.startWidth = line.endWidth = 0.1f;
        return line.gameObject;
    }

    /// <summary>
    /// Direct children in the order they were parented; Program takes index 0 as the first circle
    /// or collectable.
    /// </summary>
    public GameObject[] Children(GameObject parent) => parent.transform.Cast<Transform>().Select(c => c.gameObject).ToArray();

    GameObject Circle(string tag)
    {
        // Inactive, so no Awake runs on the template or its copies until one is made active.
        CircleSize circle = Add<CircleSize>(tag, null, tag, false);
        circle.start = true;
        circle.circleSpawn = circleSpawn;
        circle.uIController = uiController;
        GameObject obj = circle.gameObject;
        obj.AddComponent<SpriteRenderer>();
        obj.AddComponent<Rigidbody2D>();
        obj.AddComponent<EdgeCollider2D>();
        obj.AddComponent<ParticleSystem>();
        // When played, the 0.5 s disappear state sends destroyThisCircle to the object's scripts
        // at its end.
        obj.AddComponent<Animator>().AddClip("circleDisappaper", 0.5f, "destroyThisCircle");
        // whitePart must stay the first child, since Program reaches it through GetChild(0);
        // bonusPart is second.
        Add<EdgeCollider2D>("whitePart", obj.transform, "whitePart");
        Add<Collider2D>("bonusPart", obj.transform, "bonusPart");
        return obj;
    }

    /// <summary>
    /// One button with a bonusMark child, as a one-element array for BonusManager's array fields.
    /// </summary>
    GameObject[] Buttons(string name)
    {
        GameObject button = Make(name + "Button", canvas);
        Make("bonusMark", button.transform);
        return new[] { button };
    }

    static T Add<T>(string name, Transform parent = null, string tag = "Untagged", bool active = true) where T : Component, new()
    {
        // Make activates before the component exists, so its Awake comes from AddComponent, at
        // once if active, else later on activation; BuildAudio relies on this.
        return Make(name, parent, tag, active).AddComponent<T>();
    }

    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.SetParent(parent);
        obj.SetActive(active);
        return obj;
    }
}
