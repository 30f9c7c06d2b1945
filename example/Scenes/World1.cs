/*
 * Builds the World1 scene in code through the Build helpers, imported as Make, which look up
 * objects, prefabs, sprites and texts by path or name. Build first configures the shared collect
 * effect and coin prefab. It then sets up the camera, controls, player, car and HUD, and fills
 * GameManager with the scene's objects and UI holders. Grandpa, enemies, barriers and the
 * environment come after that. Order matters, because helpers read the static coin and effect
 * fields and objects made by earlier steps, such as the car's portal. Prefabs are set up once and
 * handed by reference to spawners, pools and drop tables, so one prefab's settings apply wherever
 * it spawns.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Make = Build;

public static class World1Scene
{
    /// <summary>
    /// Index 0 is the empty star and 1 the full one; Build hands this array to GameManager as
    /// starSp.
    /// </summary>
    static readonly Sprite[] StarSprites = { Make.Sprite("StarEmpty"), Make.Sprite("StarFull") };
    /// <summary>
    /// Built once for the class; each Enemy and BigEnemy built below gets this same mixer, whose
    /// only group is named Sfx.
    /// </summary>
    static readonly AudioMixer Mixer = new AudioMixer { groups = { new AudioMixerGroup { name = "Sfx" } } };
    /// <summary>
    /// Null until Build sets them; Car, Enemies, BigZombie and Environment read them, so Build
    /// assigns both before calling any of those.
    /// </summary>
    static GameObject collectEffect, coin;

    public static void Build()
    {
        collectEffect = Make.Prefab("CollectEffect");
        collectEffect.AddComponent<ParticleDestroy>().timeToDestroy = 1;
        // This one coin prefab goes to the car's CoinSpawner and to the boxes' drop table, so its
        // 5-coin value and effect hold for both.
        coin = Pickup("Coin", "Untagged", Make.Prefab("Coin").AddComponent<CoinPickUp>());
        coin.GetComponent<CoinPickUp>().playerCoinsGiven = 5;
        coin.GetComponent<CoinPickUp>().effect = collectEffect;
        GameManager game = Make.Add<GameManager>("GameManager");
        // GameManager's object also carries a stopwatch flagged to start and a Timer set to 60
        // that starts disabled.
        Make.Add<StopwatchTimer>("GameManager").startStopwatch = true;
        Timer timer = Make.Add<Timer>("GameManager");
        timer.timer = 60;
        timer.enabled = false;
        // The camera sits at x -14 like the car, one unit above the car's y of -13 and 10 units
        // toward the viewer on z; CameraFollow gets the car as target once Car has run.
        GameObject camera = Make.Obj("MainCamera", "MainCamera", new Vector3(-14, -12, -10));
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraShaker>();
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        // Controls runs before Player, which reads the joystick, attack icons and melee button
        // from the same Canvas paths.
        Controls();
        PlayerController player = Player(follow);
        // Car needs the player for its joystick and player object, so it comes after Player; the
        // camera target is set only once the car exists.
        Car car = Car(player);
        follow.target = car.gameObject;
        Hud(game);
        game.roundStartTime = 5;
        game.playerHP = 100;
        game.playerMissionSuccessCoinsReward = 50;
        game.starSp = StarSprites;
        game.cameraFollow = follow;
        game.car = car;
        game.carObj = car.gameObject;
        game.playerObj = player.gameObject;
        // Only the body is listed as a player part.
        game.playerParts = new[] { Make.Obj("Player/Body") };
        game.cameraObj = camera;
        game.levelUpEffect = Make.Prefab("LevelUpEffect");
        // Grandpa is built inactive and returned as a GameObject for GameManager.
        game.grandpa = Grandpa(game);
        // Enemies must follow Car: it looks up the PortalEnd on the car's portal and hands it the
        // enemy spawner it creates.
        Enemies(game, car);
        // Two barriers 6 units apart at y -17; their names come from x, giving Barriers/Barrier-9
        // and Barriers/Barrier-3.
        Barrier(new Vector3(-9, -17, 0));
        Barrier(new Vector3(-3, -17, 0));
        Environment();
        // The other World1 builders run last, once every object above is in place.
        World1Guns.Build();
        World1Boosters.Build();
        World1Friends.Build();
        World1Scenery.Build();
    }

    /// <summary>
    /// Adds rect transforms before the joystick images and adds the VirtualJoystick that Player
    /// later fetches by the same path; the melee button's image is handed to WeaponMelee.
    /// </summary>
    static void Controls()
    {
        Make.Add<RectTransform>("Canvas/Controls/Joystick");
        Make.Image("Canvas/Controls/Joystick", "JoystickBackground");
        Make.Add<VirtualJoystick>("Canvas/Controls/Joystick");
        Make.Add<RectTransform>("Canvas/Controls/Joystick/Knob");
        Make.Image("Canvas/Controls/Joystick/Knob", "JoystickKnob");
        Make.Image("Canvas/Controls/Attack/Melee", "MeleeAttack");
        Make.Image("Canvas/Controls/Attack/Gun", "GunAttack");
        Make.Add<WeaponMelee>("Canvas/Controls/Melee").meleeWeaponImage = Make.Image("Canvas/Controls/Melee");
    }

    static PlayerController Player(CameraFollow follow)
    {
        GameObject go = Make.Obj("Player", "Player", new Vector3(3, -14, 0));
        go.AddComponent<Animator>();
        go.AddComponent<SortingGroup>().sortingOrder = 5;
        go.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        Renderer("Player/Body", "Player");
        // The foot sits one unit below the player's (3, -14), half the height of the player's 1 by
        // 2 collider, and gets a flatter 0.8 by 0.3 box.
        Make.Obj("Player/Foot", "PlayerFoot", new Vector3(3, -15, 0)).AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.3f);
        PlayerController player = go.AddComponent<PlayerController>();
        // Same path as the joystick set up in Controls; Car later copies this reference.
        player.joystick = Make.Add<VirtualJoystick>("Canvas/Controls/Joystick");
        player.cameraFollow = follow;
        player.meleSelect = Make.Obj("Canvas/Controls/Attack/Melee");
        player.gunSelect = Make.Obj("Canvas/Controls/Attack/Gun");
        player.bgAnimator = Make.Add<Animator>("Canvas/BloodScreen");
        player.sword = Make.Obj("Player/Sword");
        // Same path as the melee button set up in Controls; its weapon list is filled here.
        WeaponMelee melee = Make.Add<WeaponMelee>("Canvas/Controls/Melee");
        // One weapon per meleData entry, each driving the player's Animator; an entry named Knife
        // would give the object Player/Sword/Knife and the parameter KnifeAttack.
        melee.meleeWeapons = Array.ConvertAll(Configurations.Instance.meleData, m => MeleeWeapon(go.GetComponent<Animator>(), m.name));
        player.gun = Make.Obj("Player/Gun");
        player.gun2 = Make.Obj("Player/Gun2");
        // Point sets local positions, so these offsets are relative to each point's parent, e.g.
        // the bullet spawn 0.8 right and 0.3 up.
        player.bloodSplatSpawnPoint = Point("Player/BloodSpawn", 0, -0.5f);
        player.bulletSpawn = Point("Player/BulletSpawn", 0.8f, 0.3f);
        player.awpBulletSpawn = Point("Player/AwpSpawn", 1, 0.3f);
        player.bulletShellSpawnPoint = Point("Player/ShellSpawn", 0.3f, 0.3f);
        player.bulletShellSpawnPoint2 = Point("Player/ShellSpawn2", 0.5f, 0.3f);
        player.playerBloodSplat = Make.Prefab("PlayerBloodSplat");
        // The bullet prefab is tagged Bullet and gets a 0.3 by 0.1 trigger collider before its
        // Bullet component is added.
        player.bulletPrefab = Projectile("Bullet", "Bullet", new Vector2(0.3f, 0.1f));
        player.bulletPrefab.AddComponent<Bullet>();
        player.bulletShellPrefab = Make.Prefab("BulletShell");
        player.bulletShellLeftPrefab = Make.Prefab("BulletShellLeft");
        WeaponGuns guns = Make.Add<WeaponGuns>("Canvas/Controls/Gun");
        // Four slots, all null here.
        guns.gunNames = new string[4];
        guns.gunImage = Make.Image("Canvas/Controls/Gun");
        guns.melee = player.sword;
        guns.gunSlot = player.gun;
        guns.gunSlot2 = player.gun2;
        // One gun object per gunData entry, under Player/Gun and named after the entry.
        guns.gunsObjects = Array.ConvertAll(Configurations.Instance.gunData, g => Make.Obj("Player/Gun/" + g.name, false));
        // The mission panel path is also given to Car and Hud, which store it in their own fields.
        guns.mainMissonPanel = Make.Obj("Canvas/MissionPanel", false);
        guns.mainMissionPanelText = Make.Text("Canvas/MissionPanel/Text");
        return player;
    }

    /// <summary>
    /// Builds one melee weapon: a sprite named after it and a child Melee hit box reaching from
    /// 0.05 to 1.55 units right of the weapon's origin (offset 0.8, width 1.5), 2 units tall.
    /// </summary>
    static GameObject MeleeWeapon(Animator animator, string name)
    {
        GameObject weapon = Make.Obj("Player/Sword/" + name);
        Renderer("Player/Sword/" + name, name);
        Attack(weapon, Make.Child(weapon, "Melee"), animator, "Melee", name + "Attack", 0.4f, new Vector2(0.8f, 0), new Vector2(1.5f, 2));
        return weapon;
    }

    public static void Attack(GameObject owner, GameObject attack, Animator animator, string tag, string parameter, float length, Vector2 offset, Vector2 size)
    {
        // The tag goes on the hit-box child, not on the owner.
        attack.tag = tag;
        // The Clip lives on the owner and holds the animator, the parameter name and the length;
        // each call adds a new Clip.
        Clip clip = owner.AddComponent<Clip>();
        clip.animator = animator;
        clip.parameter = parameter;
        clip.length = length;
        BoxCollider2D hit = attack.AddComponent<BoxCollider2D>();
        hit.isTrigger = true;
        hit.offset = offset;
        hit.size = size;
        // The box starts disabled; the only reference kept to it is clip.hit.
        hit.enabled = false;
        clip.hit = hit;
    }

    /// <summary>
    /// Adds a SpriteRenderer at the path and sets its sprite by name; the player, car, grandpa and
    /// weapons use it for their body sprites.
    /// </summary>
    public static SpriteRenderer Renderer(string path, string sprite)
    {
        SpriteRenderer renderer = Make.Add<SpriteRenderer>(path);
        renderer.sprite = Make.Sprite(sprite);
        return renderer;
    }

    public static GameObject Projectile(string name, string tag, Vector2 size)
    {
        // The prefab name doubles as the sprite name; the Rigidbody2D keeps its default settings.
        GameObject go = Make.Prefab(name);
        go.tag = tag;
        go.AddComponent<SpriteRenderer>().sprite = Make.Sprite(name);
        BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
        collider.isTrigger = true;
        collider.size = size;
        go.AddComponent<Rigidbody2D>();
        return go;
    }

    /// <summary>
    /// Sets localPosition, so x and y are relative to the object's parent and z is always 0;
    /// returns the transform so callers can store it as a spawn point.
    /// </summary>
    public static Transform Point(string path, float x, float y)
    {
        GameObject go = Make.Obj(path);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go.transform;
    }

    static Car Car(PlayerController player)
    {
        // The car is built at (-14, -13), one unit below the camera.
        GameObject go = Make.Obj("Car", "Car", new Vector3(-14, -13, 0));
        Car car = go.AddComponent<Car>();
        car.carSpeed = 8;
        car.carAnimator = go.AddComponent<Animator>();
        car.carAudio = go.AddComponent<AudioSource>();
        car.carAudio.clip = Make.Clip("Car", 2);
        car.rb = go.AddComponent<Rigidbody2D>();
        BoxCollider2D body = go.AddComponent<BoxCollider2D>();
        // The 4 by 2 body is a trigger, so it reports overlaps without blocking.
        body.isTrigger = true;
        body.size = new Vector2(4, 2);
        Renderer("Car/Body", "Car");
        car.player = player.gameObject;
        car.joystick = player.joystick;
        car.mainMissionPanel = Make.Obj("Canvas/MissionPanel", false);
        car.portal = Make.Obj("Car/Portal", false);
        // The portal sits at local x -3, one unit beyond the left edge of the car's 4-wide body
        // (which reaches from -2 to 2), and at y -1.
        car.portal.transform.localPosition = new Vector3(-3, -1, 0);
        car.portal.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        car.portal.GetComponent<BoxCollider2D>().isTrigger = true;
        PortalEnd portal = car.portal.AddComponent<PortalEnd>();
        portal.uiAnimator = Make.Add<Animator>("Canvas");
        portal.car = car;
        portal.carObject = go;
        portal.carBackdoorIndicator = Make.Obj("Car/BackdoorIndicator", false);
        Renderer("Car/BackdoorIndicator", "Arrow");
        portal.coinSpawner = Make.Obj("Car/CoinSpawner", false);
        // Coins start 10 units right of the car; the end enemy spawn point sits 15 units right.
        portal.coinSpawner.transform.localPosition = new Vector3(10, 0, 0);
        CoinSpawner coins = portal.coinSpawner.AddComponent<CoinSpawner>();
        coins.coinPrefab = coin;
        // Minimum and maximum spacing are both 3, so only one spacing is possible; a full line of
        // 20 at that spacing spans 19 gaps, 57 units.
        coins.minDistanceBetweenCoins = 3;
        coins.maxDistanceBetweenCoins = 3;
        coins.maxCoinsInOneLine = 20;
        portal.endEnemySpawner = Make.Obj("Car/EndEnemySpawner", false);
        EndStateEnemySpawner end = portal.endEnemySpawner.AddComponent<EndStateEnemySpawner>();
        end.selectedSpawnPoint = Point("Car/EndSpawnPoint", 15, 0);
        // Between 3 and 6 enemies are requested for the end spawn.
        end.minEnemiesToSpawn = 3;
        end.maxEnemiesToSpawn = 6;
        return car;
    }

    /// <summary>
    /// Splits each HUD counter in two: GameManager gets the holder object under Canvas/HUD and
    /// UserI gets the Text inside it, e.g. Zombies and Zombies/Count.
    /// </summary>
    static void Hud(GameManager game)
    {
        string p = "Canvas/HUD/";
        UserI hud = Make.Add<UserI>("Canvas/HUD");
        hud.playerHPBar = Make.Add<Slider>(p + "HPBar");
        hud.playerHP = Make.Text(p + "HPBar/HP");
        hud.bulletText = Make.Text(p + "Ammo");
        hud.coins = Make.Text(p + "Coins");
        game.timerUI = Make.Obj(p + "Timer");
        hud.timerMinutes = Make.Text(p + "Timer/Minutes");
        hud.timerSeconds = Make.Text(p + "Timer/Seconds");
        game.zombieCounterUI = Make.Obj(p + "Zombies");
        hud.zombieCounterUI = Make.Text(p + "Zombies/Count");
        game.distanceCounterUI = Make.Obj(p + "Distance");
        hud.distanceUI = Make.Text(p + "Distance/Count");
        game.blueCoinsCounterUI = Make.Obj(p + "BlueTickets");
        hud.blueCoinsCollectedText = Make.Text(p + "BlueTickets/Count");
        game.tntCounterUI = Make.Obj(p + "TNT");
        hud.tntBoxCounterText = Make.Text(p + "TNT/Count");
        game.bigZombieCounterUI = Make.Obj(p + "BigZombies");
        hud.bigZombieCounterText = Make.Text(p + "BigZombies/Count");
        game.mobileControls = Make.Obj("Canvas/Controls");
        game.disableControls = Make.Obj("Canvas/DisableControls", false);
        game.mainMissionPanel = Make.Obj("Canvas/MissionPanel", false);
        game.mainMissionPanelText = Make.Text("Canvas/MissionPanel/Text");
        game.rightArrow = Make.Obj("Canvas/RightArrow", false);
        Make.Image("Canvas/RightArrow", "RightArrow");
        game.leftArrow = Make.Obj("Canvas/LeftArrow", false);
        Make.Image("Canvas/LeftArrow", "LeftArrow");
        game.barrierInfoPanel = Make.Obj("Canvas/BarrierInfo", false);
        Make.Text("Canvas/BarrierInfo/Text", "Protect the barriers");
        game.pauseScreen = Make.Obj("Canvas/Pause", false);
        game.successPanel = Make.Obj("Canvas/Success", false);
        game.coinsText = Make.Text("Canvas/Success/Coins");
        game.expText = Make.Text("Canvas/Success/Exp");
        // The Success and Failed panels each get three star images, in order Star1 to Star3.
        game.clearStarImg = Stars("Canvas/Success/");
        game.failedPanel = Make.Obj("Canvas/Failed", false);
        game.coinsTextFailed = Make.Text("Canvas/Failed/Coins");
        game.expTextFailed = Make.Text("Canvas/Failed/Exp");
        game.failedStarImg = Stars("Canvas/Failed/");
        game.mission1Text = MissionTexts(1);
        game.mission2Text = MissionTexts(2);
        game.mission3Text = MissionTexts(3);
    }

    static Image[] Stars(string path)
    {
        return new[] { Make.Image(path + "Star1"), Make.Image(path + "Star2"), Make.Image(path + "Star3") };
    }

    /// <summary>
    /// Returns one Text per panel in the order Pause, Success, Failed; id 2 gives
    /// Canvas/Pause/Mission2, Canvas/Success/Mission2 and Canvas/Failed/Mission2.
    /// </summary>
    static Text[] MissionTexts(int id)
    {
        return Array.ConvertAll(new[] { "Pause", "Success", "Failed" }, panel => Make.Text("Canvas/" + panel + "/Mission" + id));
    }

    static GameObject Grandpa(GameManager game)
    {
        GameObject go = Make.Obj("Grandpa", "Grandpa", new Vector3(1, -15, 0));
        // Deactivated before its components are added, so in Unity their Awake waits until the
        // object is activated.
        go.SetActive(false);
        go.AddComponent<SortingGroup>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        Renderer("Grandpa/Body", "Grandpa");
        Grandpa grandpa = go.AddComponent<Grandpa>();
        grandpa.moveSpeed = 1;
        grandpa.health = 100;
        grandpa.gameManager = game;
        grandpa.animator = go.AddComponent<Animator>();
        grandpa.hpBar = Make.Add<Slider>("Grandpa/HPBar");
        return go;
    }

    static void Enemies(GameManager game, Car car)
    {
        // The blood prefab, casino chip and enemy coin are shared by every ground zombie and both
        // round aliens; the big zombie gets only the blood.
        GameObject blood = Make.Prefab("BloodSplat");
        // The chip is tagged CasinoChips and its coin value is left at the component's default;
        // the enemy coin gives 5.
        GameObject chip = Pickup("CasinoChip", "CasinoChips", Make.Prefab("CasinoChip").AddComponent<EnemyCoinPickUp>());
        chip.GetComponent<EnemyCoinPickUp>().effect = collectEffect;
        GameObject drop = Pickup("EnemyCoin", "Untagged", Make.Prefab("EnemyCoin").AddComponent<EnemyCoinPickUp>());
        drop.GetComponent<EnemyCoinPickUp>().playerCoinsGiven = 5;
        drop.GetComponent<EnemyCoinPickUp>().effect = collectEffect;
        NewObjectPoolerScript pool = Make.Add<NewObjectPoolerScript>("ObjectPooler");
        // pooledAmount is 10, set for the three ground zombie prefabs below.
        pool.pooledAmount = 10;
        pool.pooledObject = Zombie("Zombie", Enemy.AlienType.Ground, drop, chip, blood);
        pool.pooledObject2 = Zombie("Zombie2", Enemy.AlienType.Ground, drop, chip, blood);
        pool.pooledObject3 = Zombie("Zombie3", Enemy.AlienType.Ground, drop, chip, blood);
        game.enemySpawner = Make.Obj("EnemySpawner", false);
        Spawner spawner = game.enemySpawner.AddComponent<Spawner>();
        spawner.timeBetweenWaves = 3;
        spawner.timeToFindSpawnPointAgain = 2;
        // Wave1 brings 3 enemies at 100 health and Wave2 brings 5 at 150, with 3 seconds between
        // waves.
        spawner.waves = new[]
        {
            new Spawner.Wave { name = "Wave1", count = 3, rateToSpawnEnemies = 1, enemyHealth = 100 },
            new Spawner.Wave { name = "Wave2", count = 5, rateToSpawnEnemies = 1, enemyHealth = 150 }
        };
        // Six spawn points 18 units apart on y -14: i from 0 to 5 gives x -9, 9, 27, 45, 63 and
        // 81, named SpawnPoints/1 to SpawnPoints/6.
        spawner.spawnPoints = new Transform[6];
        for (int i = 0; i < spawner.spawnPoints.Length; i++)
        {
            spawner.spawnPoints[i] = Make.Obj("SpawnPoints/" + (i + 1), "Untagged", new Vector3(-9 + i * 18, -14, 0)).transform;
        }
        RoundAlienSpawner aliens = Make.Add<RoundAlienSpawner>("EnemySpawner/RoundAlienSpawner");
        // Ships get start time 10 and rate 20; their points sit 8 units left and right of the
        // spawner at local y -10.
        aliens.shipSpawnStartTime = 10;
        aliens.shipSpawnRate = 20;
        aliens.shipPos1 = Point("EnemySpawner/RoundAlienSpawner/Left", -8, -10);
        aliens.shipPos2 = Point("EnemySpawner/RoundAlienSpawner/Right", 8, -10);
        aliens.spaceshipPrefabLeft = RoundAlien("RoundAlienLeft", drop, chip, blood);
        aliens.spaceshipPrefabRight = RoundAlien("RoundAlienRight", drop, chip, blood);
        game.bigZombieSpawner = Make.Obj("BigZombieSpawner");
        BigZombieSpawner big = game.bigZombieSpawner.AddComponent<BigZombieSpawner>();
        // Big zombies use points at local x -10 and 14, both at y -14.
        big.spawnPoints = new[] { Point("BigZombieSpawner/Left", -10, -14), Point("BigZombieSpawner/Right", 14, -14) };
        big.bigZombiePrefab = BigZombie(blood);
        // Reads the PortalEnd that Car added, so Car must have run; enemySpawner was assigned
        // above.
        PortalEnd portal = car.portal.GetComponent<PortalEnd>();
        portal.waveSpawner = game.enemySpawner;
    }

    /// <summary>
    /// Shared setup for ground zombies and round aliens: Enemy tag, a 1 by 2 collider, the shared
    /// drops and mixer, and a child canvas with an HP bar and +3 and +6 XP labels.
    /// </summary>
    static GameObject Zombie(string name, Enemy.AlienType type, GameObject drop, GameObject chip, GameObject blood)
    {
        GameObject go = Make.Prefab(name);
        go.tag = "Enemy";
        go.AddComponent<SpriteRenderer>().sprite = Make.Sprite(name);
        go.AddComponent<SortingGroup>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        Enemy enemy = go.AddComponent<Enemy>();
        enemy.alienType = type;
        enemy.timerLimit = 2;
        enemy.distanceToKeep = 1;
        enemy.distanceToAttack = 1.5f;
        enemy.bloodSplatters_YPos = 0.5f;
        enemy.enemyDropItem = drop;
        enemy.enemyDropCasinoChip = chip;
        enemy.bloodSplats = blood;
        enemy.audioMixer = Mixer;
        enemy.canvas = Make.Child(go, "Canvas");
        enemy.enemyHPBar = Make.Child(enemy.canvas, "HPBar").AddComponent<Slider>();
        enemy.enemyExp_3_GameObject = Make.Child(enemy.canvas, "Exp3");
        enemy.enemyExp_3_GameObject.AddComponent<Text>().text = "+3 XP";
        enemy.enemyExp_6_GameObject = Make.Child(enemy.canvas, "Exp6");
        enemy.enemyExp_6_GameObject.AddComponent<Text>().text = "+6 XP";
        // The Animator added inline is the one the Clip drives; the attack box spans x -1.3 to
        // -0.3 (offset -0.8, width 1), to the zombie's left.
        Attack(go, Make.Child(go, "EnemyAttack"), go.AddComponent<Animator>(), "EnemyAttack", "ZombieAttack", 1.5f, new Vector2(-0.8f, 0), new Vector2(1, 1));
        return go;
    }

    static GameObject RoundAlien(string name, GameObject drop, GameObject chip, GameObject blood)
    {
        // Reuses Zombie, then replaces the Enemy tag with RoundAlien, so searches for the Enemy
        // tag do not find these aliens.
        GameObject go = Zombie(name, Enemy.AlienType.HoverRound, drop, chip, blood);
        go.tag = "RoundAlien";
        go.AddComponent<RoundAlien>();
        go.AddComponent<MoveAlien>().moveSpeed = 2;
        return go;
    }

    /// <summary>
    /// Built apart from Zombie, with BigEnemy instead of Enemy: no sorting group, 300 health, a
    /// larger 2 by 3 body, and a 50-coin pack instead of the shared drops.
    /// </summary>
    static GameObject BigZombie(GameObject blood)
    {
        GameObject go = Make.Prefab("BigZombie");
        go.tag = "BigZombie";
        go.AddComponent<SpriteRenderer>().sprite = Make.Sprite("BigZombie");
        go.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
        BigEnemy enemy = go.AddComponent<BigEnemy>();
        enemy.enemyHealth = 300;
        enemy.moveSpeed = 1;
        enemy.distanceToKeep = 1.5f;
        enemy.distanceToAttack = 2;
        enemy.damage = 10;
        enemy.audioMixer = Mixer;
        enemy.bloodSplats = blood;
        // Blood and ground cracks both spawn at the big zombie's own transform.
        enemy.bloodSplatspawn = go.transform;
        enemy.crackSpawnPoint = go.transform;
        enemy.groundCrackPrefab = Make.Prefab("GroundCrack");
        enemy.coinPack = Pickup("CoinPack", "Untagged", Make.Prefab("CoinPack").AddComponent<CoinPickUp>());
        enemy.coinPack.GetComponent<CoinPickUp>().playerCoinsGiven = 50;
        enemy.coinPack.GetComponent<CoinPickUp>().effect = collectEffect;
        enemy.canvas = Make.Child(go, "Canvas");
        enemy.enemyHPBar = Make.Child(enemy.canvas, "HPBar").AddComponent<Slider>();
        enemy.expText = Make.Child(enemy.canvas, "Exp").AddComponent<Text>();
        // The exp text starts hidden.
        enemy.expText.gameObject.SetActive(false);
        enemy.enemyAnimator = go.AddComponent<Animator>();
        // The attack box spans x -1.95 to -0.45 (offset -1.2, width 1.5) and is 2 units tall.
        Attack(go, Make.Child(go, "BigZombieAttackTrigger"), enemy.enemyAnimator, "BigZombieAttackTrigger", "Attack", 1, new Vector2(-1.2f, 0), new Vector2(1.5f, 2));
        return go;
    }

    /// <summary>
    /// Takes a component already added to a prefab and sets up its object: a tag, a sprite named
    /// after the pickup and a 0.5 by 0.5 trigger box. It returns the object, so callers fetch the
    /// component again to set its fields.
    /// </summary>
    static GameObject Pickup(string name, string tag, Component pickup)
    {
        GameObject go = pickup.gameObject;
        go.tag = tag;
        go.AddComponent<SpriteRenderer>().sprite = Make.Sprite(name);
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        return go;
    }

    static void Barrier(Vector3 position)
    {
        // The name includes x, so two barriers at the same x would share a path.
        GameObject go = Make.Obj("Barriers/Barrier" + position.x, "Barrier", position);
        // No sprite is set on the renderer here; the three state sprites go to Barrier instead.
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        go.GetComponent<BoxCollider2D>().size = new Vector2(1, 2);
        Barrier barrier = go.AddComponent<Barrier>();
        barrier.maxHP = 100;
        barrier.repairRate = 1;
        barrier.hpBar = Make.Add<Slider>(Engine.Path(go) + "/HPBar");
        barrier.repairedBarrierImage = Make.Sprite("BarrierRepaired");
        barrier.damagedBarrierImage = Make.Sprite("BarrierDamaged");
        barrier.destroyedBarrierImage = Make.Sprite("BarrierDestroyed");
        barrier.animator = go.AddComponent<Animator>();
    }

    static void Environment()
    {
        EnvManager env = Make.Add<EnvManager>("Environment");
        // One sprite set per worldData entry; index 0 takes Sky1, Background1 and Road1.
        env.worldSprites = new EnvManager.WorldSprites[Configurations.Instance.worldData.Length];
        for (int i = 0; i < env.worldSprites.Length; i++)
        {
            env.worldSprites[i] = new EnvManager.WorldSprites { sky = Make.Sprite("Sky" + (i + 1)), bg = Make.Sprite("Background" + (i + 1)), road = Make.Sprite("Road" + (i + 1)) };
        }
        env.skyRend = Make.Add<SpriteRenderer>("Environment/Sky");
        env.bgRend = Make.Add<SpriteRenderer>("Environment/Background");
        env.roadRend = Make.Add<SpriteRenderer>("Environment/Road");
        // Six decorations placed in x 8 to 75 and y -18 to -12, at least 3 units apart.
        env.decorationItemsNumber = 6;
        env.minXPos = 8;
        env.maxXPos = 75;
        env.minYPos = -18;
        env.maxYPos = -12;
        env.minDistanceBetweenObjects = 3;
        // The cylinder is boxed without drops and then given the PickUPSpawner that serves as the
        // drop table copied into the next three boxes.
        PickUPSpawner drops = Box("Cylinder").GetComponent<BoxDestroy>().pickUPSpawner.AddComponent<PickUPSpawner>();
        drops.coin = coin;
        drops.bullet = Pickup("AmmoPickup", "Untagged", Make.Prefab("AmmoPickup").AddComponent<BulletPickUp>());
        drops.health = Pickup("HealthPickup", "Untagged", Make.Prefab("HealthPickup").AddComponent<HealthPickUp>());
        drops.bonusGun = Pickup("GunPickup", "Untagged", Make.Prefab("GunPickup").AddComponent<PickUpGun>());
        // Box's return value was not kept, so the cylinder prefab is reached through the spawner
        // child's parent.
        env.cylinderPrefab = drops.transform.parent.gameObject;
        env.plasticTrashCanPrefab = Box("PlasticTrashCan", drops);
        env.letterBoxPrefab = Box("LetterBox", drops);
        env.televisionPrefab = Box("Television", drops);
        // No drop table: the slot machine's spawner child itself becomes a blue ticket pickup
        // tagged BlueToken, with its coin value left at the default.
        env.slotMachinePrefab = Box("SlotMachine");
        GameObject ticket = env.slotMachinePrefab.GetComponent<BoxDestroy>().pickUPSpawner;
        Pickup("BlueTicket", "BlueToken", ticket.AddComponent<CoinPickUp>()).GetComponent<CoinPickUp>().effect = collectEffect;
        // TNT is not built by Box: it has 50 hp, its own renderer and HP bar, and a collider added
        // last that is not a trigger.
        env.tntBoxPrefab = Make.Prefab("TNT");
        env.tntBoxPrefab.AddComponent<SortingGroup>();
        TNT tnt = env.tntBoxPrefab.AddComponent<TNT>();
        tnt.hp = 50;
        tnt.image = env.tntBoxPrefab.AddComponent<SpriteRenderer>();
        tnt.image.sprite = Make.Sprite("TNT");
        tnt.animator = env.tntBoxPrefab.AddComponent<Animator>();
        tnt.hpBar = Make.Child(env.tntBoxPrefab, "HPBar").AddComponent<Slider>();
        tnt.blastEffectPrefab = Make.Prefab("BlastEffect");
        env.tntBoxPrefab.AddComponent<BoxCollider2D>();
    }

    /// <summary>
    /// Shared box setup: 40 hp, an HP bar and an inactive PickUpSpawner child. With drops, that
    /// child gets its own PickUPSpawner holding the same four prefabs; without drops it gets none.
    /// </summary>
    static GameObject Box(string name, PickUPSpawner drops = null)
    {
        GameObject go = Make.Prefab(name);
        go.AddComponent<SortingGroup>();
        go.AddComponent<SpriteRenderer>().sprite = Make.Sprite(name);
        go.AddComponent<Animator>();
        go.AddComponent<BoxCollider2D>();
        BoxDestroy box = go.AddComponent<BoxDestroy>();
        box.boxHP = 40;
        box.boxSlider = Make.Child(go, "HPBar").AddComponent<Slider>();
        box.pickUPSpawner = Make.Child(go, "PickUpSpawner");
        box.pickUPSpawner.SetActive(false);
        if (drops != null)
        {
            PickUPSpawner spawner = box.pickUPSpawner.AddComponent<PickUPSpawner>();
            spawner.coin = drops.coin;
            spawner.bullet = drops.bullet;
            spawner.health = drops.health;
            spawner.bonusGun = drops.bonusGun;
        }
        return go;
    }
}
