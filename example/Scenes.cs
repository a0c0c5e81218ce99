/*
 * Builds the game's four scenes and twenty level prefabs in code. Register gives Engine each
 * scene's build action in build order, so Loading is index 0, MenuScene 1, Gameplay 2 and
 * LoadingScene 3, and it stores the level prefabs as resources under LevelDetails/lvl1 to lvl20. A
 * build action runs only when the engine loads its scene. It makes objects through Obj, Add and
 * Btn, which parent, place and activate them, then assigns the game scripts' public fields and
 * button listeners directly. Objects passed through Engine.Asset serve as prefabs: they are never
 * found, woken or updated.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builds what Unity would load from the game's scene and prefab files, in build order, with blank
/// placeholders for the art, and wires the scripts' fields and buttons as the inspector would.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Loading", () =>
        {
            Add<WLSDKManager>("WLSDKManager");
            Add<Loading>("Loading");
        });
        Engine.AddScene("MenuScene", Menu);
        Engine.AddScene("Gameplay", Gameplay);
        Engine.AddScene("LoadingScene", () => Add<LoadingScene>("LoadingScene"));
        // The levels are built once, here at registration rather than at a scene load; being
        // assets, they are skipped by the sweep in LoadPending and survive every scene change.
        for (int i = 1; i <= 20; i++) Engine.AddResource("LevelDetails/lvl" + i, Level(i));
    }

    /// <summary>
    /// Parents before setting localPosition, so x, y and z are relative to the parent; a root
    /// object stays at world coordinates. The active flag is applied last.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A new object holding just this component, returned so the caller can wire its fields.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// A button created with interactable false is one that Program's click reports as locked until
    /// a script unlocks it.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, Action onClick, bool interactable = true, bool active = true)
    {
        var button = Add<Button>(name, parent, active);
        button.interactable = interactable;
        button.onClick.AddListener(onClick);
        return button.gameObject;
    }

    /// <summary>
    /// Colliders made with enabled false are ones whose scripts or clip events switch them on
    /// later.
    /// </summary>
    static void Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false, bool enabled = true)
    {
        var box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        box.enabled = enabled;
    }

    static void Menu()
    {
        var canvas = Obj("Canvas");
        var m = Add<Menumanager>("Menumanager");
        // One AudioSource serves as both the click sound and the background music.
        m.ButtonClickSound = m.BGMusic = m.gameObject.AddComponent<AudioSource>();
        m.menuBG = Obj("MenuBG", canvas);
        m.playBtn = Btn("Play", m.menuBG, m.OnPlayBtnPressed);
        Btn("Exit", m.menuBG, m.OnExitPressed);
        m.rewardbutton = Btn("RewardCoins", m.menuBG, m.unityrewardedcoins);
        m.Wallet = Add<Text>("Wallet", m.menuBG);
        m.CoinTxt = Add<Text>("Coins", m.menuBG);
        m.exitScreen = Obj("ExitScreen", canvas, false);
        Btn("Yes", m.exitScreen, m.OnExitYes);
        Btn("No", m.exitScreen, m.OnExitNo);
        // All selection screens and the loading panel start inactive; only MenuBG under the canvas
        // shows at first.
        m.PlayerSelectionScreen = Obj("PlayerSelectionScreen", canvas, false);
        m.MissionPanel = Obj("MissionSelectionScreen", canvas, false);
        m.LevelSelectionScreen = Obj("LevelSelectionScreen", canvas, false);
        m.loadingPanel = Obj("LoadingPanel", canvas, false);

        var players = m.PlayerSelectionScreen.AddComponent<PlayerSelection>();
        players.Characters = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Cards are named "1" to "3" by their one-based index.
            var card = Add<CharacterSelection>((i + 1).ToString(), m.PlayerSelectionScreen);
            card.PlayerIndex = i;
            // Prices 0, 500 and 1000, so the first character is free.
            card.price = 500 * i;
            card.BuyBtn = Btn("Buy", card.gameObject, card.BuyBtnPressed);
            // The Locked marker sits under the Buy button, not under the card.
            card.Locked = Obj("Locked", card.BuyBtn);
            card.PriceText = Add<Text>("Price", card.gameObject).gameObject;
            card.PriceText.GetComponent<Text>().text = card.price.ToString();
            card.Select = Btn("Select", card.gameObject, card.SelectPressed);
            card.PlayerSelectionScreen = m.PlayerSelectionScreen;
            card.MissionSelectionScreen = m.MissionPanel;
            players.Characters[i] = card.gameObject;
        }
        players.leftBtn = Btn("Left", m.PlayerSelectionScreen, players.leftBtnPressed);
        players.rightBtn = Btn("Right", m.PlayerSelectionScreen, players.rightBtnPressed);
        Btn("Back", m.PlayerSelectionScreen, () => m.OnBackBtnPressed("PlayerSelection"));

        var missions = m.MissionPanel.AddComponent<MissionSelection>();
        missions.levelsContent = new GameObject[4];
        for (int i = 1; i <= 4; i++)
        {
            // A fresh copy each pass: a C# for loop has a single i, so a lambda capturing it would
            // see 5 once the loop ended and every button would pass 5.
            int mission = i;
            // The four mission buttons start locked; their index in levelsContent is the mission
            // number minus one.
            missions.levelsContent[i - 1] = Btn("Mission" + i, m.MissionPanel, () => m.OnMissionPressed(mission), false);
        }
        Btn("Back", m.MissionPanel, () => m.OnBackBtnPressed("MissionSelection"));

        var levels = m.LevelSelectionScreen.AddComponent<LevelIndex>();
        levels.levels = new GameObject[20];
        levels.loading = m.loadingPanel;
        var groups = new GameObject[4];
        for (int g = 0; g < 4; g++)
        {
            // Only the first group of five levels starts active.
            groups[g] = Obj("Levels" + (g + 1), m.LevelSelectionScreen, g == 0);
            for (int k = 1; k <= 5; k++)
            {
                // Numbers run 1 to 20 across the groups: g = 2, k = 3 gives level 13, stored at
                // levels[12] and named Level13. Every level button starts locked, with an inactive
                // Unlocked child.
                int level = g * 5 + k;
                levels.levels[level - 1] = Btn("Level" + level, groups[g], () => levels.LevelSelect(level), false);
                Obj("Unlocked", levels.levels[level - 1], false);
            }
        }
        // Group g + 1 is the level panel of mission g + 1.
        m.Mission1 = groups[0];
        m.Mission2 = groups[1];
        m.Mission3 = groups[2];
        m.Mission4 = groups[3];
        Btn("Back", m.LevelSelectionScreen, () => m.OnBackBtnPressed("LevelSelection"));
        Add<Dontdestroy>("Dontdestroy");
    }

    static void Gameplay()
    {
        var gm = Add<gamemanager>("GameManager");
        var canvas = Obj("Canvas");
        var audio = Obj("Audio");
        // All eight sounds are separate AudioSources on the one Audio object.
        gm.completeSound = audio.AddComponent<AudioSource>();
        gm.failedSound = audio.AddComponent<AudioSource>();
        gm.rewardSound = audio.AddComponent<AudioSource>();
        gm.hitSound = audio.AddComponent<AudioSource>();
        gm.clockTickingSound = audio.AddComponent<AudioSource>();
        gm.heartBeatSound = audio.AddComponent<AudioSource>();
        gm.buttonClickedSound = audio.AddComponent<AudioSource>();
        gm.gameplaySound = audio.AddComponent<AudioSource>();

        gm.GameGuide = Obj("Guide", canvas);
        // The game screen and the controls start hidden; the instructions object is handed both so
        // it can bring them up.
        gm.gameplayUI = Obj("GameScreen", canvas, false);
        gm.PlayerHealthBar = Add<Image>("HealthBar", gm.gameplayUI);
        gm.timeBar = Add<Image>("TimeBar", gm.gameplayUI);
        gm.No_of_enemies = Add<Text>("Enemies", gm.gameplayUI);
        gm.rewardText = Add<Text>("Reward", gm.gameplayUI);
        Btn("Pause", gm.gameplayUI, gm.Paused);
        Btn("HealthPlus", gm.gameplayUI, gm.AddHealth);
        Btn("TimePlus", gm.gameplayUI, gm.AddTimer);
        gm.controlFreakUI = Obj("Controls", canvas, false);
        gm.punchBtn = Btn("Punch", gm.controlFreakUI, gm.OnPunchPress);
        gm.kickBtn = Btn("Kick", gm.controlFreakUI, gm.OnKickPressed);
        // Btn returns the Special button's object, Add puts an inactive Image named Cover under
        // it, and that image becomes loadingCover.
        gm.loadingCover = Add<Image>("Cover", Btn("Special", gm.controlFreakUI, gm.OnSpecialAttackPressed), false);
        // Lift and Throw are interactable but start inactive.
        gm.LiftBtn = Btn("Lift", gm.controlFreakUI, gm.OnLiftingPressed, true, false);
        gm.ThrowBtn = Btn("Throw", gm.controlFreakUI, gm.OnThrowPressed, true, false);

        gm.pauseScreen = Obj("PauseScreen", canvas, false);
        Btn("Resume", gm.pauseScreen, gm.OnResumePressed);
        gm.levelFailedScreen = Obj("FailedScreen", canvas, false);
        gm.reliveBtn = Btn("Relive", gm.levelFailedScreen, gm.ReliveBtn);
        gm.levelCompleteScreen = Obj("CompleteScreen", canvas, false);
        Btn("Next", gm.levelCompleteScreen, gm.OnNextPressed);
        // Each end screen gets its own Restart and Menu buttons, so these names occur three times
        // in the scene.
        foreach (GameObject screen in new[] { gm.pauseScreen, gm.levelFailedScreen, gm.levelCompleteScreen })
        {
            Btn("Restart", screen, gm.OnRestartPressed);
            Btn("Menu", screen, gm.OnMenuPressed);
        }
        gm.addTimerPanel = Obj("AddTimePanel", canvas, false);
        // Both the time and the blood panels have a text named Message.
        gm.addtimeText = Add<Text>("Message", gm.addTimerPanel);
        Btn("AddTime", gm.addTimerPanel, gm.AddTimeBtn);
        Btn("NoTime", gm.addTimerPanel, gm.UnAddTimeBtn);
        gm.AddBloodPanel = Obj("AddBloodPanel", canvas, false);
        gm.addBloodText = Add<Text>("Message", gm.AddBloodPanel);
        Btn("AddBlood", gm.AddBloodPanel, gm.AddBloodBtn);
        Btn("NoBlood", gm.AddBloodPanel, gm.UnAddBloodBtn);

        var instructionScreen = Obj("InstructionScreen", canvas);
        var ins = Add<instructions>("Instructions");
        ins.text = Add<Text>("InstructionText", instructionScreen);
        ins.gamescreen = gm.gameplayUI;
        ins.controlFreakUI = gm.controlFreakUI;
        ins.parentscreen = instructionScreen;

        // A single blood splash prefab is shared by both enemy kinds.
        var bloodSplash = Engine.Asset(Obj("BloodSplash"));
        var spawner = Add<LevelSpawner>("LevelSpawner");
        spawner.Enemy = Enemy("Enemy", 10, bloodSplash);
        spawner.Gangster = Enemy("Gangster", 20, bloodSplash);
        // Finish is an ordinary inactive scene object, not a prefab.
        spawner.finish = Obj("Finish", null, false);
        spawner.ins = ins;
        spawner.Player = new GameObject[3];
        var bloodStain = Engine.Asset(Obj("BloodStain"));
        // Three player objects, one per character card, all inactive at z = -20.
        for (int i = 0; i < 3; i++) spawner.Player[i] = Player("Player" + (i + 1), bloodStain);
        spawner.Liftables = LiftCar();
        Add<LevelLoader>("LevelLoader").Environment = Engine.Asset(Obj("Environment"));

        // The camera sits 3 up and 6 back, and LookAtCamera is given the first player.
        var camera = Add<Camera>("Camera");
        camera.transform.localPosition = new Vector3(0, 3, -6);
        camera.gameObject.AddComponent<LookAtCamera>().Player = spawner.Player[0];
        var coin = Add<ObjectRotation>("Coin");
        coin.speed = 90;
        coin.y = true;
        // The raycaster stands at x = 30 and a unit crate sits 5 along z from it.
        Add<RaycastTest>("Raycaster").transform.localPosition = new Vector3(30, 1, 0);
        Box(Obj("Crate", null, true, 30, 1, 5), Vector3.zero, Vector3.one);

        // A traffic car tagged Car, carrying a wreck prefab as its DestructionPrefab.
        var traffic = Obj("TrafficCar", null, true, 0, 0, 5);
        traffic.tag = "Car";
        Box(traffic, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4));
        traffic.AddComponent<NavMeshMovementTraffic>().DestructionPrefab = Engine.Asset(Obj("Wreck"));
    }

    /// <summary>
    /// A player at rest: inactive, kinematic, with a 0.8 by 2 by 0.8 box centred 1 up so its base
    /// rests on y = 0.
    /// </summary>
    static GameObject Player(string name, GameObject bloodStain)
    {
        var p = Obj(name, null, false, 0, 0, -20);
        p.tag = "Player";
        p.AddComponent<Rigidbody>().isKinematic = true;
        Box(p, new Vector3(0, 1, 0), new Vector3(0.8f, 2, 0.8f));
        var health = p.AddComponent<HealthController>();
        health.isPlayer = true;
        // One AudioSource plays both the death and the power-up sounds.
        health.deathSound = health.powerUpSound = p.AddComponent<AudioSource>();
        health.bloodStain = bloodStain;
        health.playerMouth = Obj("Mouth", p, true, 0, 1.7f, 0.2f);
        var anim = p.AddComponent<Animator>();
        anim.Play("Grounded");
        // Each attack clip gets a Hit event, the message that PlayerAttack.Hit answers.
        foreach (string attack in new[] { "punch", "punchL", "punchR", "kickL", "kickR", "SpecialAttack" })
            anim.AddClipEvents(attack, "Hit");
        p.AddComponent<PlayerAttack>();
        var lift = Add<CarLift>("CarLift", p);
        // A 4 by 4 trigger around the player for CarLift.
        Box(lift.gameObject, new Vector3(0, 1, 0), new Vector3(4, 2, 4), true);
        lift.carTransform = Obj("CarTransform", p, true, 0, 2, 1.5f).transform;
        // The carry point is 2 up and 1.5 ahead, with a disabled car-sized trigger.
        Box(lift.carTransform.gameObject, Vector3.zero, new Vector3(2, 1.5f, 4), true, false);
        lift.liftCarParent = Obj("LiftCarParent", p, true, 0, 2, 0);
        return p;
    }

    /// <summary>
    /// An enemy prefab; its reward goes to HealthController, 10 for Enemy and 20 for Gangster.
    /// </summary>
    static GameObject Enemy(string name, int reward, GameObject bloodSplash)
    {
        var e = Engine.Asset(Obj(name));
        e.tag = "Enemy";
        e.AddComponent<Rigidbody>();
        Box(e, new Vector3(0, 1, 0), new Vector3(0.5f, 2, 0.5f));
        var health = e.AddComponent<HealthController>();
        health.reward = reward;
        health.deathSound = e.AddComponent<AudioSource>();
        health.healthBar = Add<Image>("HealthBar", e).gameObject;
        var ai = e.AddComponent<EnemyAI>();
        // The AI and the agent start disabled on the prefab.
        ai.enabled = false;
        ai.followThreshold = 15;
        ai.attackThreshold = 1.5f;
        ai.bloodSplashEffect = bloodSplash;
        ai.mouth = Obj("Mouth", e, true, 0, 1.7f, 0.2f).transform;
        ai.L_Arm = Limb("L_Arm", e, -0.25f, 1.3f);
        ai.R_Arm = Limb("R_Arm", e, 0.25f, 1.3f);
        ai.Leg = Limb("Leg", e, 0, 0.5f);
        var agent = e.AddComponent<NavMeshAgent>();
        agent.enabled = false;
        agent.speed = 3;
        agent.stoppingDistance = 1;
        var anim = e.AddComponent<Animator>();
        // Each attack clip switches its limb's collider on and then off, and the death clip
        // switches them all off.
        anim.AddClipEvents("isAttacking", "Leg_collider_enable", "Leg_collider_disable");
        anim.AddClipEvents("leftPunch", "L_Arm_collider_enable", "L_Arm_collider_disable");
        anim.AddClipEvents("rightPunch", "R_Arm_collider_enable", "R_Arm_collider_disable");
        anim.AddClipEvents("isDead", "All_colliders_disable");
        e.AddComponent<bl_MiniMapItem>();
        return e;
    }

    /// <summary>
    /// A limb is a disabled 0.2 cube trigger 0.7 in front of the enemy, with WeaponDamage and its
    /// own AudioSource.
    /// </summary>
    static GameObject Limb(string name, GameObject enemy, float x, float y)
    {
        var limb = Obj(name, enemy, true, x, y, 0.7f);
        Box(limb, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), true, false);
        limb.AddComponent<WeaponDamage>().CarExplosion = limb.AddComponent<AudioSource>();
        return limb;
    }

    /// <summary>
    /// The one liftable car in the scene, tagged LiftCar, 2.5 to the side of the origin.
    /// </summary>
    static GameObject LiftCar()
    {
        var car = Obj("Car", null, true, 2.5f, 0, 0);
        car.tag = "LiftCar";
        car.AddComponent<Rigidbody>();
        Box(car, new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4));
        Obj("Body", car);
        // The child named 1 carries a second box of the same size as the car's own.
        Box(Obj("1", car), new Vector3(0, 0.75f, 0), new Vector3(2, 1.5f, 4));
        var module = car.AddComponent<ThrowingCarModule>();
        module.Fire = Obj("Fire", car, false);
        module.explosion = car.AddComponent<AudioSource>();
        module.enemyKiller = Obj("EnemyKiller", car);
        // EnemyKiller is a disabled 3 by 3 by 6 trigger reaching 1 unit forward of the car;
        // KillEverything shares the car's explosion sound.
        Box(module.enemyKiller, new Vector3(0, 0, 1), new Vector3(3, 3, 6), true, false);
        module.enemyKiller.AddComponent<KillEverything>().CarExplosion = module.explosion;
        return car;
    }

    /// <summary>
    /// Every level has the same layout: start at the origin, two enemies at x = ±7 and z = 4, a
    /// gangster at z = 10 and the finish at z = 14. Only the reward (50 per level number, so lvl3
    /// gives 150) and the text differ.
    /// </summary>
    static GameObject Level(int n)
    {
        // The root is marked an asset first, and the children added under it count as asset too,
        // since Asset covers all below.
        var root = Engine.Asset(new GameObject("lvl" + n));
        var level = root.AddComponent<LevelDetails>();
        level.player = Obj("Start", root).transform;
        level.enemies = new[] { Spot<EnemyData>("Enemy1", root, -7, 4), Spot<EnemyData>("Enemy2", root, 7, 4) };
        level.gangsters = new[] { Spot<GangstersData>("Gangster", root, 0, 10) };
        level.finish = Obj("Finish", root, true, 0, 0, 14).transform;
        level.timer = 100;
        level.reward = 50 * n;
        level.mainString = new[] { "Level " + n + ": a gang blocks the street.", "Punch, kick and throw cars!" };
        return root;
    }

    static T Spot<T>(string name, GameObject root, float x, float z) where T : Component
    {
        var spot = Obj(name, root, true, x, 0, z);
        // Turned 180° about y so each spot faces -z, back toward the start at the origin.
        spot.transform.localRotation = Quaternion.Euler(0, 180, 0);
        return spot.AddComponent<T>();
    }
}
