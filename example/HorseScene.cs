/*
 * Creates the whole playable scene from code and registers that builder so a restart can rebuild
 * it. Build wires each script's public fields to the objects it needs; SaveData is handed to the
 * shop, the score and the menu, and the shop and SaveData point at each other. Objects that must
 * start hidden (overlay screens, the shop, the obstacle sets and the spare track sections) are
 * switched off after their children are made. The positions and box sizes below decide where the
 * horse, the AI, the obstacles and the track meet, so changing one means rechecking the others.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene 0 as Unity would load it: every object with the inspector values the scripts read.
/// Blank art: objects, colliders and UI with no pictures. Objects are made in the order their
/// scripts must start (SaveData before the shop, whose Start saves).
/// </summary>
public static class HorseScene
{
    /// <summary>
    /// Layer index for ground: the start map is put on it, and the mouse mover's mask is built from
    /// it as 1 &lt;&lt; 8 = 256, so its ray only considers that layer.
    /// </summary>
    public const int GroundLayer = 8;

    /// <summary>Registers the builder as scene 0, so MenuManager.Restart builds it again, and builds it.</summary>
    public static void Load()
    {
        // The builder is stored for later loads of scene 0, and this first build runs at once.
        UnityEngine.SceneManagement.SceneManager.Register(0, Build);
        Build();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // The parent is set before localPosition, so x, y and z are an offset from the parent;
        // with no parent they are a world position.
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static Text Label(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    static Collider Box(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        // The box is axis-aligned around the object's position shifted by center; a pair of boxes
        // raises OnTriggerEnter only when at least one of them is a trigger.
        Collider c = go.AddComponent<Collider>();
        c.center = center;
        c.size = size;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>A track section 50 long: a trigger across it and its end point.</summary>
    static GameObject Section(string name, GameObject[] sections, GameObject[] obstacleSets, float z)
    {
        GameObject section = Make(name, null, 0, 0, z);
        ProceduralGeneration generation = section.AddComponent<ProceduralGeneration>();
        // The end point sits 50 ahead of the section's origin, at the far edge of its trigger.
        generation.endPoint = Make("EndPoint", section, 0, 0, 50).transform;
        generation.mapObjects = sections;
        generation.obstacleSets = obstacleSets;
        // The trigger spans x -10..10, y 0..4 and z 0..50 from the section's origin, so the active
        // section at z 50 covers z 50 to 100.
        Box(section, new Vector3(0, 2, 25), new Vector3(20, 4, 50), true);
        return section;
    }

    static GameObject Obstacle(string name, GameObject parent, float x, float z)
    {
        GameObject obstacle = Make(name, parent, x, 0, z);
        obstacle.AddComponent<ObstacleDamage>();
        // This box covers y 0..1.5 and x -3..3; the horse's box, y 0..2, overlaps it on the
        // ground, but once RootMotion's jump puts the horse at y 2 its box starts above 1.5 and
        // misses.
        Box(obstacle, new Vector3(0, 0.75f, 0), new Vector3(6, 1.5f, 1), true);
        return obstacle;
    }

    static GameObject ObstacleSet(int index)
    {
        GameObject set = Make("ObstacleSet" + index);
        // Every set has obstacles 15 and 35 into its section; only set 5 gives the first one
        // spikes and only set 6 makes it rotate.
        GameObject first = Obstacle("Obstacle", set, 0, 15);
        Obstacle("Obstacle", set, 0, 35);
        if (index == 5)
        {
            Spikes spikes = first.AddComponent<Spikes>();
            // The spikes' far end is 6 to the side of the first obstacle, at the same depth.
            spikes.farEnd = Make("SpikesEnd", set, 6, 0, 15).transform;
            spikes.secondsForOnLength = 2f;
        }
        else if (index == 6)
        {
            first.AddComponent<RotateObject>().rotateSpeed = 5f;
        }
        // Switched off, so the templates run no Start or Update and their colliders are left out
        // of the active ones.
        set.SetActive(false);
        return set;
    }

    static void Build()
    {
        // The profile of a new player.
        SaveData data = Make("SaveData").AddComponent<SaveData>();
        data.level = 1;
        data.cash = 500;
        data.audioOn = "ON";
        data.tutScreen = "ON";
        data.Ads = "ShowAds";
        data.activeHorse = "Horse1";
        data.horse1Status = "owned";
        // Only Horse1 is owned and active; the shop below gives no cost to horse 1 either.
        data.horse2Status = data.horse3Status = data.horse4Status = data.horse5Status = "buy";

        // The menu's canvas with every screen.
        GameObject canvas = Make("MainMenuCanvas");
        GameObject scorePanel = Make("ScorePanel", canvas);
        data.highScoreDistance = Label("BestDistance", scorePanel);
        data.cashText = Label("Cash", scorePanel);
        GameObject startUI = Make("StartUI", canvas);
        GameObject startScore = Make("StartScore", canvas);
        GameObject ingameUI = Make("IngameUI", canvas);
        GameObject jumpButton = Make("JumpButton", ingameUI);
        GameObject gameOverUI = Make("GameOverUI", canvas);
        GameObject pauseUI = Make("PauseUI", canvas);
        GameObject tutUI = Make("TutorialUI", canvas);
        GameObject levelUI = Make("LevelUI", ingameUI);
        // Game over, pause and tutorial start hidden, while StartUI, StartScore and IngameUI stay
        // shown.
        gameOverUI.SetActive(false);
        pauseUI.SetActive(false);
        tutUI.SetActive(false);

        // The shop.
        GameObject selectionCanvas = Make("SelectionCanvas");
        GameObject showcase = Make("Showcase", null, 100, 0, 0);
        GameObject pivot = Make("CameraPivot", null, 100, 0, 0);
        pivot.AddComponent<RotateObject>().rotateSpeed = 0.5f;
        GameObject mainCamera = Make("MainCamera", null, 0, 20, 0);
        // Euler(90, 0, 0) turns the camera's forward straight down, so its screen rays fall from y
        // 20 onto the ground.
        mainCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        GameObject selectionCamera = Make("SelectionCamera", pivot, 0, 3, -8);
        // Both cameras carry the MainCamera tag; Camera.main returns the first active one, so
        // while the selection camera is off the top-down camera is main.
        foreach (GameObject camera in new[] { mainCamera, selectionCamera })
        {
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
        }
        GameObject skyDome = Make("SkyDome", showcase);
        SelectionScreen shop = Make("SelectionScreen").AddComponent<SelectionScreen>();
        shop.data = data;
        // The two links are set before either script starts.
        data.inventory = shop;
        shop.selectionShowcase = showcase;
        shop.skyDome = skyDome;
        shop.cameraPivot = pivot;
        shop.selectionCanvas = selectionCanvas;
        shop.mainMenuCanvas = canvas;
        shop.mainCamera = mainCamera;
        shop.selectionCamera = selectionCamera;
        // Index i in these five arrays is horse i + 1.
        var horses = new GameObject[5];
        var buttons = new GameObject[5];
        var costs = new Text[5];
        var buy = new GameObject[5];
        var select = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            horses[i] = Make("ShowHorse" + (i + 1), showcase);
            buttons[i] = Make("Horse" + (i + 1) + "Buttons", selectionCanvas);
            buy[i] = Make("Horse" + (i + 1) + "Buy", buttons[i]);
            select[i] = Make("Horse" + (i + 1) + "Select", buttons[i]);
            costs[i] = Label("Horse" + (i + 1) + "Cost", buttons[i]);
            // Only horse 1 and its buttons start shown, the horse the new profile owns.
            horses[i].SetActive(i == 0);
            buttons[i].SetActive(i == 0);
        }
        shop.horse1 = horses[0]; shop.horse2 = horses[1]; shop.horse3 = horses[2]; shop.horse4 = horses[3]; shop.horse5 = horses[4];
        shop.horse1Name = "Horse1"; shop.horse2Name = "Horse2"; shop.horse3Name = "Horse3"; shop.horse4Name = "Horse4"; shop.horse5Name = "Horse5";
        shop.horse2Cost = 250; shop.horse3Cost = 500; shop.horse4Cost = 1000; shop.horse5Cost = 2000;
        shop.horse1Buy = buy[0]; shop.horse2Buy = buy[1]; shop.horse3Buy = buy[2]; shop.horse4Buy = buy[3]; shop.horse5Buy = buy[4];
        shop.horse1Select = select[0]; shop.horse2Select = select[1]; shop.horse3Select = select[2]; shop.horse4Select = select[3]; shop.horse5Select = select[4];
        shop.horse2CostText = costs[1]; shop.horse3CostText = costs[2]; shop.horse4CostText = costs[3]; shop.horse5CostText = costs[4];
        SwitchObject carousel = showcase.AddComponent<SwitchObject>();
        // 4 is the last index of the five-element arrays given below.
        carousel.maxIndex = 4;
        carousel.objectSelection = horses;
        carousel.buttonSelection = buttons;
        // Turned off only after their children are made, so those children are inactive with them.
        selectionCanvas.SetActive(false);
        showcase.SetActive(false);
        selectionCamera.SetActive(false);

        // The horse and its rider.
        GameObject horse = Make("Horse", null, 0, 0, 40);
        horse.tag = "Player";
        // As a child the rider moves with the horse; it has no RootMotion or collider of its own.
        GameObject rider = Make("Rider", horse, 0, 1.5f, 0);
        rider.tag = "Rider";
        // Both objects get an Animator and a MovementController with the same settings and the
        // same jump button.
        foreach (GameObject go in new[] { horse, rider })
        {
            go.AddComponent<Animator>();
            MovementController control = go.AddComponent<MovementController>();
            control.vertical = 1f;
            control.jumpTimer = 1f;
            control.jumpButton = jumpButton;
        }
        ScoreManager score = horse.AddComponent<ScoreManager>();
        score.data = data;
        Damaged damaged = horse.AddComponent<Damaged>();
        horse.AddComponent<DetectCollision>();
        horse.AddComponent<RootMotion>();
        // A solid box; it still gets trigger events because the sections, obstacles and death trap
        // it meets are triggers.
        Box(horse, new Vector3(0, 1, 0), new Vector3(1, 2, 2), false);

        // The AI horse, its rider and its death trap.
        GameObject ai = Make("AIHorse", null, 0, 0, 30);
        ai.tag = "Enemy";
        GameObject aiRider = Make("AIRider", ai, 0, 1.5f, 0);
        aiRider.tag = "EnemyRider";
        ai.AddComponent<Animator>();
        aiRider.AddComponent<Animator>();
        // With needsRun off, RootMotion moves the AI while Idle is unset, at Forward x 10 units a
        // second; AIHorse writes Forward from its forward field, 0 by default, so the AI stands
        // still at first.
        ai.AddComponent<RootMotion>().needsRun = false;
        // The trap's box spans z 30.5..31.5 at start, so it touches the horse's rear at z 39 once
        // the AI gains 7.5 units on it; its ObstacleDamage then lets Damaged end the run unless
        // cont is set.
        GameObject deathTrap = Make("DeathTrap", ai, 0, 0, 1);
        deathTrap.AddComponent<ObstacleDamage>();
        Box(deathTrap, new Vector3(0, 1, 0), new Vector3(2, 2, 1), true);

        // The game manager.
        GameObject manager = Make("GameManager");
        MenuManager menu = manager.AddComponent<MenuManager>();
        HorseSounds sounds = manager.AddComponent<HorseSounds>();
        sounds.neigh = Make("Neigh", manager).AddComponent<AudioSource>();
        LevelSystem levels = manager.AddComponent<LevelSystem>();
        manager.AddComponent<LevelLoader>();
        levels.levelMax = new int[21];
        // Entry i is 10 * (i + 1): 10, 20, ... up to 210 for i = 20.
        for (int i = 0; i < 21; i++) levels.levelMax[i] = 10 * (i + 1);
        levels.sliderSystemObj = levelUI;
        levels.levelSlider = Make("LevelSlider", levelUI).AddComponent<Slider>();
        levels.previousLevelText = Label("PreviousLevel", levelUI);
        levels.nextLevelText = Label("NextLevel", levelUI);
        levels.newLevelText = Label("NewLevel", levelUI);

        menu.data = data;
        menu.countDown = 5f;
        menu.distanceText = Label("Distance", ingameUI);
        menu.gameOverDistance = Label("GameOverDistance", gameOverUI);
        menu.pauseGameDistance = Label("PauseDistance", pauseUI);
        menu.gameOverCountDown = Label("CountDown", gameOverUI);
        menu.watchAdButton = Make("WatchAdButton", gameOverUI);
        menu.purchaseReplayButton = Make("ReplayButton", gameOverUI);
        menu.premiumButton = Make("PremiumButton", gameOverUI);
        menu.igAndScore = scorePanel;
        menu.startScore = startScore;
        menu.IngameUI = ingameUI;
        menu.gameOverUI = gameOverUI;
        menu.pauseUI = pauseUI;
        menu.StartUI = startUI;
        menu.tutUI = tutUI;
        menu.playerDeath = damaged;
        // Each AIHorse feeds only the Animator on its own object, so both the AI and its rider
        // need one.
        menu.aiHorse = ai.AddComponent<AIHorse>();
        menu.aiRider = aiRider.AddComponent<AIHorse>();
        menu.aiDeathTrap = deathTrap;

        // Music: four tracks, kept together by DontDestroyOnLoad.
        MusicLoop music = Make("Music").AddComponent<MusicLoop>();
        var tracks = new AudioSource[4];
        for (int i = 0; i < 4; i++) tracks[i] = Make("Track" + i, music.gameObject).AddComponent<AudioSource>();
        music.audioSource0 = tracks[0]; music.audioSource1 = tracks[1]; music.audioSource2 = tracks[2]; music.audioSource3 = tracks[3];
        music.clip0 = tracks[0].gameObject; music.clip1 = tracks[1].gameObject; music.clip2 = tracks[2].gameObject; music.clip3 = tracks[3].gameObject;

        Make("AdController").AddComponent<myAdController>().pingce = false;

        // The start map, the first section and the prefabs the track is built from.
        GameObject startMap = Make("StartMap", null, 0, 0, 25);
        startMap.layer = GroundLayer;
        // The box top is at y 0 and it spans x -10..10 and z -5..55; it is the only object placed
        // on the ground layer here.
        Box(startMap, new Vector3(0, -0.5f, 0), new Vector3(20, 1, 60), false);
        menu.startMap = startMap;
        var sets = new GameObject[7];
        // Sets 0 to 6, which differ only as ObstacleSet arranges for 5 and 6.
        for (int i = 0; i < 7; i++) sets[i] = ObstacleSet(i);
        var sections = new GameObject[13];
        for (int i = 0; i < 13; i++)
        {
            // The array is handed over while still being filled; since it is a reference, every
            // section sees all 13 entries once the loop ends.
            sections[i] = Section("Section" + i, sections, sets, 0);
            sections[i].SetActive(false);
        }
        // The one active section starts at z 50, so the horse, whose front is at z 41, enters its
        // trigger after 9 units and DetectCollision builds the next section.
        Section("Section", sections, sets, 50);

        // The pointer: moveThis follows it over the ground.
        MoveToMouse mover = Make("MouseMover").AddComponent<MoveToMouse>();
        mover.moveThis = Make("Pointer").transform;
        // With the stub camera, mouse (3, 5) gives a ray from (3, 20, 5) straight down that enters
        // the start map's top at (3, 0, 5), 20 along the ray.
        mover.hitLayers = 1 << GroundLayer;
    }
}
