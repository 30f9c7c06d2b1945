/*
 * Builds the main menu scene in code, starting with the manager objects and then a canvas whose
 * MenuUI receives the top bar, screens and panels. The shop, lucky slots, weapon card, old booster
 * panels and home screen follow. Every object is addressed by slash path through Make, which
 * reuses existing objects, so later builders attach to objects Menu already created as screens or
 * panels, such as Canvas/Shop/Guns. Menu must run before Slots, which reads the top bar and its
 * Animator from the returned MenuUI. Several loops take their counts from Configurations.Instance
 * data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using BelteLio.Ads;
using UnityEngine;
using UnityEngine.UI;
using Make = Build;

public static class MainMenuScene
{
    /// <summary>
    /// Each entry is "name:length". Managers splits it into a sound name and a clip of that length,
    /// e.g. "Chopper:3" gives a looping clip of length 3.
    /// </summary>
    static readonly string[] Sounds = ("AK47:0.3 Chainsaw:1 Chopper:3 Click:0.2 Collect:0.5 Dual:0.3 Flamethrower:1 Flashbomb:1.5 "
        + "Galil:0.3 Glock18:0.3 Heal:1 Laser:0.5 LaserDeath:1 Lose:3 M3:0.6 M41A:0.3 Magnet:1 MeleeAttack:0.4 MeleeAttack2:0.4 "
        + "Minigun:0.2 ObstacleDestroy:1 OutAmmo:0.3 PlayerDeath:2 PlayerHurt:0.5 Reload:1 SMG:0.2 SlotLose:1.5 SlotWin:2 "
        + "SlotsStop:0.5 Sniper:0.8 Speedboots:1 WeaponSwitch:0.4 Win:3 ZombieAttack:0.8 ZombieAttack2:0.8 ZombieAttack3:0.8 "
        + "ZombieAttack4:0.8 ZombieBreathe1:2.5 ZombieBreathe2:2.5 ZombieBreathe3:2.5 ZombieDeath:1.5 ZombieRise:2").Split(' ');
    /// <summary>
    /// Each name becomes Canvas/&lt;name&gt;, and only Home starts active. Array order is the index
    /// Show prints beside active screens.
    /// </summary>
    static readonly string[] ScreenNames = { "Home", "Worlds", "Shop", "Records", "LuckySlots", "Levels", "Pay", "DailyReward",
        "WorldLocked", "NotEnoughForBooster", "NotEnoughMoney", "NoBooster" };
    /// <summary>
    /// All panels start inactive. Names with a slash are nested, so "Shop/Guns" is
    /// Canvas/Shop/Guns, the same object Guns later fills.
    /// </summary>
    static readonly string[] PanelNames = { "Settings", "Quit", "Store", "WeaponCard", "OldBoosters", "OldBoosterList", "Shop/Guns",
        "Shop/BoosterList", "Shop/Upgrade", "LuckySlots/Win", "LuckySlots/NoWin" };
    /// <summary>
    /// Index 0 is the empty star and 1 the full one. This single array is shared by every component
    /// that is given star sprites.
    /// </summary>
    static readonly Sprite[] StarSprites = { Make.Sprite("StarEmpty"), Make.Sprite("StarFull") };

    /// <summary>
    /// Make aliases the Build class because, inside this class, the name Build means this method.
    /// </summary>
    public static void Build()
    {
        Managers();
        MenuUI menu = Menu();
        Shop(menu);
        Slots(menu);
        WeaponCard();
        OldBoosters();
        Home();
    }

    static void Managers()
    {
        // MenuManager and AudioManager carry tags matching their names, and the MenuManager object
        // hosts both LevelManager and PlayerData.
        GameObject manager = new GameObject("MenuManager") { tag = "MenuManager" };
        manager.AddComponent<LevelManager>();
        manager.AddComponent<PlayerData>();
        new GameObject("AdsManager").AddComponent<AdsManager>();
        GameObject audio = new GameObject("AudioManager") { tag = "AudioManager" };
        // Only the Chopper entry loops. The length is parsed with invariant culture, so "0.3"
        // reads the same in any locale.
        audio.AddComponent<AudioManager>().sounds = Array.ConvertAll(Sounds, s => new Sound
        {
            name = s.Split(':')[0],
            clip = Make.Clip(s.Split(':')[0], float.Parse(s.Split(':')[1], CultureInfo.InvariantCulture)),
            loop = s.StartsWith("Chopper")
        });
    }

    static MenuUI Menu()
    {
        // Canvas serves as both the MenuUI host and the root of every menu path.
        MenuUI menu = Make.Add<MenuUI>("Canvas");
        menu.TopBar = Make.Obj("Canvas/TopBar");
        // Slots later reads this Animator through menu.TopBar.
        Make.Add<Animator>("Canvas/TopBar");
        Make.Image("Canvas/TopBar/CoinsIcon", "Coins");
        menu.playerCoinText = Make.Text("Canvas/TopBar/Coins");
        Make.Image("Canvas/TopBar/CashIcon", "Cash");
        menu.playerCashText = Make.Text("Canvas/TopBar/Cash");
        menu.starsCollectedText = Make.Text("Canvas/TopBar/Stars");
        menu.playerLevel = Make.Text("Canvas/TopBar/Level");
        menu.playerExp = Make.Text("Canvas/TopBar/Exp");
        menu.playerExpBar = Make.Add<Slider>("Canvas/TopBar/ExpBar");
        menu.freeSpinsGameObject = Make.Obj("Canvas/TopBar/FreeSpins");
        menu.freeSpins = Make.Text("Canvas/TopBar/FreeSpins/Amount");
        menu.screens = Array.ConvertAll(ScreenNames, n => Make.Obj("Canvas/" + n, n == "Home"));
        menu.panels = Array.ConvertAll(PanelNames, n => Make.Obj("Canvas/" + n, false));
        // Store was created inactive among the panels, so the scroll rect starts hidden with it.
        menu.iapScrollRect = Make.Add<ScrollRect>("Canvas/Store/Scroll");
        menu.loadingScreenPanel = Make.Obj("Canvas/Loading", false);
        Make.Text("Canvas/Loading/Text", "Loading...");
        RecordsUI records = Make.Add<RecordsUI>("Canvas/Records");
        records.playerLevel = Make.Text("Canvas/Records/Level");
        records.playerCoins = Make.Text("Canvas/Records/Coins");
        records.playerDeaths = Make.Text("Canvas/Records/Deaths");
        records.playerKills = Make.Text("Canvas/Records/Kills");
        records.playerMission = Make.Text("Canvas/Records/Stars");
        WorldLockedInfoPanelUI locked = Make.Add<WorldLockedInfoPanelUI>("Canvas/WorldLocked");
        // Takes the second world entry, and the star and cash texts start at fixed values.
        locked.worldData = Configurations.Instance.worldData[1];
        locked.starsAmountText = Make.Text("Canvas/WorldLocked/Stars", "21");
        locked.cashAmountText = Make.Text("Canvas/WorldLocked/Cash", "100");
        return menu;
    }

    static void Shop(MenuUI menu)
    {
        string[] tabs = { "Weapons", "Boosters", "Backup" };
        // Makes one entry per tab: the tab panel Canvas/Shop/<tab>, active only for Weapons, and
        // its Tabs/<tab>/On image.
        Make.Add<WeaponBoosterBackupButtonManager>("Canvas/Shop").panelItems = Array.ConvertAll(tabs, n => new WeaponBoosterBackupButtonManager.PanelItems
        {
            panel = Make.Obj("Canvas/Shop/" + n, n == "Weapons"),
            activeStateButton = Button("Canvas/Shop/Tabs/" + n + "/On", "TabOn")
        });
        Make.Add<Dual1>("Canvas/Shop/Weapons/Dual1").dual2 = Button("Canvas/Shop/Dual2", "Dual 96G", false);
        Make.Add<MeleWeaponManager>("Canvas/Shop/Weapons/Melee");
        // Adds one melee item per configured melee entry, each under a path named by that entry.
        foreach (MeleData mele in Configurations.Instance.meleData)
        {
            MeleeItem(mele.name);
        }
        Guns(menu);
        Boosters(menu);
        BackUpFriendButtonManager friends = Make.Add<BackUpFriendButtonManager>("Canvas/Shop/Backup");
        // The manager is passed to each friend as it is built, and the array is assigned once all
        // four exist.
        friends.friends = new[]
        {
            BackupFriend(friends, "Rock", "Rocky", 7200, 10),
            BackupFriend(friends, "T101", "T101", 10800, 15),
            BackupFriend(friends, "Ninja", "Ninja", 7200, 10),
            BackupFriend(friends, "Caveman", "Caveman", 3600, 5)
        };
    }

    /// <summary>
    /// Gun slots use 1 to 3 for both id and path, unlike booster slots, which have 0-based ids and
    /// 1-based paths.
    /// </summary>
    static void Guns(MenuUI menu)
    {
        TestWeaponManager slots = Make.Add<TestWeaponManager>("Canvas/Shop/Weapons");
        for (int id = 1; id <= 3; id++)
        {
            GunSlot(id);
        }
        // Canvas/Shop/Guns is also in menu.panels, so this is the same inactive object.
        slots.weaponSelectScreen = Make.Obj("Canvas/Shop/Guns", false);
        GunDataManager guns = Make.Add<GunDataManager>("Canvas/Shop/Guns");
        guns.menuUi = menu;
        // Builds Gun1 to Gun19 under the select screen.
        for (int n = 1; n <= 19; n++)
        {
            Gun(n);
        }
        // p ends with a slash, so child names are appended directly, e.g.
        // Canvas/Shop/Upgrade/Name.
        string p = "Canvas/Shop/Upgrade/";
        guns.upgradePanel = Make.Obj("Canvas/Shop/Upgrade", false);
        guns.upgradePanelGunName = Make.Text(p + "Name");
        guns.upgradePanelGunImage = Make.Image(p + "Image");
        guns.upgradePanelDamageAmount = Make.Text(p + "Damage");
        guns.upgradePanelDamageIncreaseAmount = Make.Text(p + "DamageIncrease");
        guns.upgradePanelClipAmount = Make.Text(p + "Clip");
        guns.upgradePanelClipIncreaseAmount = Make.Text(p + "ClipIncrease");
        guns.upgradePanelCostAmount = Make.Text(p + "Cost");
        guns.upgradePanelCostImage = Make.Image(p + "CostImage");
        guns.upgradePanelStars = Stars(p);
        guns.starsSP = StarSprites;
        guns.upgradeButton = Button(p + "UpgradeButton", "UpgradeButton");
    }

    static void Boosters(MenuUI menu)
    {
        TestBoosterManager slots = Make.Add<TestBoosterManager>("Canvas/Shop/Boosters");
        // Ids run 0 to 2, and BoosterSlot maps each one to path Slot1 to Slot3.
        for (int id = 0; id < 3; id++)
        {
            BoosterSlot(id);
        }
        slots.boosterSelectScreen = Make.Obj("Canvas/Shop/BoosterList", false);
        Make.Add<BoosterDataManager>("Canvas/Shop/BoosterList").menuUi = menu;
        // Builds Booster1 to Booster10 under the booster list.
        for (int n = 1; n <= 10; n++)
        {
            BoosterShopItem(n);
        }
    }

    /// <summary>
    /// path must end with a slash: "Canvas/Shop/Upgrade/" yields Canvas/Shop/Upgrade/Star1 to
    /// Star3, each starting empty.
    /// </summary>
    static Image[] Stars(string path)
    {
        return new[] { Make.Image(path + "Star1", "StarEmpty"), Make.Image(path + "Star2", "StarEmpty"), Make.Image(path + "Star3", "StarEmpty") };
    }

    /// <summary>
    /// Only an Image with the given sprite is added. The active state is set first, and adding the
    /// Image does not change it.
    /// </summary>
    static GameObject Button(string path, string sprite, bool active = true)
    {
        Make.Obj(path, active);
        return Make.Image(path, sprite).gameObject;
    }

    static void GunSlot(int id)
    {
        string p = "Canvas/Shop/Weapons/Slot" + id;
        GunSlotItem slot = Make.Add<GunSlotItem>(p);
        slot.id = id;
        // The image and the toggled slot object are the same Gun child. It is created active for
        // the image and then hidden, and the stars under it hide with it.
        slot.gunSlotImage = Make.Image(p + "/Gun");
        slot.gunSlot = Make.Obj(p + "/Gun", false);
        slot.gunSlotStars = Stars(p + "/Gun/");
        slot.spritesSP = StarSprites;
    }

    static void Gun(int n)
    {
        string p = "Canvas/Shop/Guns/Gun" + n;
        WeaponItem item = Make.Add<WeaponItem>(p);
        item.gunName = Make.Text(p + "/Name");
        item.gunImage = Make.Image(p + "/Image");
        item.damageSlider = Make.Add<Slider>(p + "/Damage");
        item.clipSlider = Make.Add<Slider>(p + "/Clip");
        item.cost = Make.Text(p + "/Cost");
        item.costImage = Make.Image(p + "/CostImage");
        item.stars = Stars(p + "/");
        item.starsSP = StarSprites;
        // The lock and unlock images start visible, while max and selected start hidden.
        item.lockImage = Button(p + "/Lock", "Lock");
        item.unlockButton = Button(p + "/Unlock", "UnlockButton");
        item.maxButton = Button(p + "/Max", "MaxButton", false);
        item.selectedImage = Button(p + "/Selected", "Selected", false);
    }

    static void MeleeItem(string name)
    {
        string p = "Canvas/Shop/Weapons/Melee/" + name;
        MeleWeaponItem item = Make.Add<MeleWeaponItem>(p);
        item.meleNameText = Make.Text(p + "/Name");
        item.meleImage = Make.Image(p + "/Image");
        item.damageAmountText = Make.Text(p + "/Damage");
        item.selectedImage = Button(p + "/Selected", "Selected", false);
    }

    static void BoosterSlot(int id)
    {
        // id 0 maps to Slot1, and the amount text sits under the hidden Booster child.
        string p = "Canvas/Shop/Boosters/Slot" + (id + 1);
        BoosterSlotItem slot = Make.Add<BoosterSlotItem>(p);
        slot.id = id;
        slot.boosterImage = Make.Image(p + "/Booster");
        slot.boosterSlot = Make.Obj(p + "/Booster", false);
        slot.amountTXT = Make.Text(p + "/Booster/Amount");
    }

    static void BoosterShopItem(int n)
    {
        string p = "Canvas/Shop/BoosterList/Booster" + n;
        BoosterItem item = Make.Add<BoosterItem>(p);
        item.boosterNameTXT = Make.Text(p + "/Name");
        item.boosterImage = Make.Image(p + "/Image");
        item.boosterDescriptionTXT = Make.Text(p + "/Description");
        item.boosterAmountTXT = Make.Text(p + "/Amount");
        item.boosterCostTXT = Make.Text(p + "/Cost");
        item.costImage = Make.Image(p + "/CostImage");
        item.buyButton = Button(p + "/Buy", "BuyButton");
        item.maxButton = Button(p + "/Max", "MaxButton", false);
        item.selectedImage = Button(p + "/Selected", "Selected", false);
    }

    /// <summary>
    /// For ("Rock", "Rocky", 7200, 10), saveLocation is "RockyCooldownTime",
    /// cooldownCheckSaveLocation is "RockSpeedup", maxCooldownTime is 7200 and speedupCost is 10.
    /// The friend and its CooldownTimeManager share the object at the friend's path.
    /// </summary>
    static Friend BackupFriend(BackUpFriendButtonManager manager, string name, string timeKey, float cooldown, int cost)
    {
        string p = "Canvas/Shop/Backup/" + name;
        Friend friend = Make.Add<Friend>(p);
        friend.friendName = name;
        friend.friendButtonManager = manager;
        friend.cooldownTimeManager = Make.Add<CooldownTimeManager>(p);
        friend.cooldownTimeManager.saveLocation = timeKey + "CooldownTime";
        friend.cooldownCheckSaveLocation = name + "Speedup";
        friend.maxCooldownTime = cooldown;
        friend.speedupCost = cost;
        Make.Image(p + "/Image", name);
        friend.selectButton = Button(p + "/Select", "SelectButton");
        friend.selectedButton = Button(p + "/Selected", "SelectedButton", false);
        // Cooldown starts hidden, and the hours, minutes and seconds texts under it hide with it.
        friend.cooldownEffectImage = Button(p + "/Cooldown", "CooldownEffect", false);
        friend.cooldownTimeDisplayTextHrs = Make.Text(p + "/Cooldown/Hours");
        friend.cooldownTimeDisplayTextMins = Make.Text(p + "/Cooldown/Minutes");
        friend.cooldownTimeDisplayTextSecs = Make.Text(p + "/Cooldown/Seconds");
        friend.speedupButton = Button(p + "/SpeedUp", "SpeedUpButton", false);
        // speedupAmountObject and speedupCostTextDisplay are the same hidden object.
        friend.speedupAmountObject = Make.Obj(p + "/SpeedUpCost", false);
        friend.speedupCostTextDisplay = Make.Text(p + "/SpeedUpCost");
        return friend;
    }

    static void Slots(MenuUI menu)
    {
        string p = "Canvas/LuckySlots/";
        LuckySlots slots = Make.Add<LuckySlots>("Canvas/LuckySlots");
        slots.reel1 = Reel(p + "Reel1");
        slots.reel2 = Reel(p + "Reel2");
        slots.reel3 = Reel(p + "Reel3");
        slots.reel1Transform = (RectTransform)slots.reel1.transform;
        slots.reel2Transform = (RectTransform)slots.reel2.transform;
        slots.reel3Transform = (RectTransform)slots.reel3.transform;
        slots.quitButton = Button(p + "Quit", "QuitButton");
        slots.prizelistButton = Button(p + "PrizeList", "PrizeListButton");
        slots.freespinGameObject = Button(p + "FreeSpin", "FreeSpinButton");
        slots.cashspinGameObject = Button(p + "CashSpin", "CashSpinButton");
        // Uses the top bar Menu built, with the Animator added there.
        slots.topbar = menu.TopBar;
        slots.cashCoinsUIAnimator = menu.TopBar.GetComponent<Animator>();
        slots.goldCoinImage = Make.Sprite("Coins");
        slots.cashImage = Make.Sprite("Cash");
        slots.freeSpinImage = Make.Sprite("FreeSpin");
        slots.winDialog = Make.Obj(p + "Win", false);
        slots.youwonText = Make.Text(p + "Win/YouWon");
        slots.amountText = Make.Text(p + "Win/Amount");
        slots.freeSpinWinText = Make.Text(p + "Win/FreeSpin", "FREE SPIN").gameObject;
        slots.imageLogo = Make.Image(p + "Win/Logo");
        slots.imageDisplay = Make.Image(p + "Win/Prize");
        slots.noWinDialog = Make.Obj(p + "NoWin", false);
        Make.Text(p + "NoWin/Text", "No win");
        int[] gold = { 100, 250, 500 };
        int[] cash = { 1, 3, 5, 10 };
        slots.goldPrizes = new List<GoldPrizeData>();
        slots.cashPrizes = new List<CashPrizeData>();
        slots.boosterPrizes = new List<BoosterPrizeData>();
        // Takes the first ten booster entries, so boosterData needs at least ten. The tag is the
        // list index, and the key is BOOSTER_AMOUNT formatted with the booster name.
        for (int i = 0; i < 10; i++)
        {
            BoosterData b = Configurations.Instance.boosterData[i];
            slots.boosterPrizes.Add(new BoosterPrizeData { tag = i, name = b.name, key = string.Format(Configurations.BOOSTER_AMOUNT, b.name), image = b.boosterImage });
        }
        for (int i = 0; i < gold.Length; i++)
        {
            // Tags run 0 to 2, and sprites are named by amount, e.g. Coins250.
            slots.goldPrizes.Add(new GoldPrizeData { tag = i, amount = gold[i], image = Make.Sprite("Coins" + gold[i]) });
        }
        for (int i = 0; i < cash.Length; i++)
        {
            // Cash prize 3 gets tag 1 and sprite Cash3.
            slots.cashPrizes.Add(new CashPrizeData { tag = i, amount = cash[i], image = Make.Sprite("Cash" + cash[i]) });
        }
    }

    /// <summary>
    /// The RectTransform is added first so the caller's cast of the reel transform succeeds. The
    /// reel Animator starts disabled.
    /// </summary>
    static Animator Reel(string path)
    {
        Make.Add<RectTransform>(path);
        Animator reel = Make.Add<Animator>(path);
        reel.enabled = false;
        return reel;
    }

    static void WeaponCard()
    {
        string p = "Canvas/WeaponCard/";
        // Sets up a fixed AK47 card: damage 30 of 60 rising by 6, clip 30 of 150 rising by 15, and
        // upgrade cost 500 rising by 250.
        Weapon card = Make.Add<Weapon>("Canvas/WeaponCard");
        card.filename = "/AK47.dat";
        card.maxDamage = 60;
        card.damage = 30;
        card.damageToIncrease = 6;
        card.maxClip = 150;
        card.clip = 30;
        card.clipToIncrease = 15;
        card.upgradeCost = 500;
        card.upgradeCostIncrease = 250;
        card.unlockCost = 100;
        card.playerLevelToUnlock = 5;
        Make.Image(p + "Image", "AK47");
        card.requiredLevelText = Make.Text(p + "RequiredLevel");
        card.damageText = Make.Text(p + "Damage");
        card.damageSlider = Make.Add<Slider>(p + "DamageBar");
        card.clipText = Make.Text(p + "Clip");
        card.clipSlider = Make.Add<Slider>(p + "ClipBar");
        card.unlockImage = Button(p + "Lock", "Lock");
        card.unlockButton = Button(p + "Unlock", "UnlockButton");
        // unlockAmount and unlockAmountText are one object, as are upgradeAmount and
        // upgradedAmountText below.
        card.unlockAmount = Make.Obj(p + "UnlockCost");
        card.unlockAmountText = Make.Text(p + "UnlockCost");
        card.upgradeButton = Button(p + "Upgrade", "UpgradeButton");
        card.upgradeAmount = Make.Obj(p + "UpgradeCost");
        card.upgradedAmountText = Make.Text(p + "UpgradeCost");
        card.maxButton = Button(p + "Max", "MaxButton", false);
        card.mainUpgradePanel = Make.Obj(p + "UpgradePanel");
        card.upgradePanelUpgradeButton = Button(p + "UpgradePanel/UpgradeButton", "UpgradeButton");
        // The "+6" and "+15" labels are literal text matching damageToIncrease and clipToIncrease
        // set above, so change them together.
        card.upgradePanelDamageIncrease = Make.Text(p + "UpgradePanel/DamageIncrease", "+6").gameObject;
        card.upgradePanelClipIncrease = Make.Text(p + "UpgradePanel/ClipIncrease", "+15").gameObject;
    }

    static void OldBoosters()
    {
        // Each of the three old slots holds one hidden button per configured booster.
        BoosterManager manager = Make.Add<BoosterManager>("Canvas/OldBoosters");
        manager.booster1 = OldSlot("Canvas/OldBoosters/Slot1/");
        manager.booster2 = OldSlot("Canvas/OldBoosters/Slot2/");
        manager.booster3 = OldSlot("Canvas/OldBoosters/Slot3/");
        Boosters list = Make.Add<Boosters>("Canvas/OldBoosterList");
        list.boosterManager = manager;
        list.booster = new List<Boosters.BoosterData>();
        // For each of the first ten boosters, builds a visible button named after it and a hidden
        // Selected mark. It also builds an Amount child carrying TextUI, its Text and
        // BoosterDeActivate, all keyed by the booster name.
        for (int i = 0; i < 10; i++)
        {
            string key = Configurations.Instance.boosterData[i].name;
            string p = "Canvas/OldBoosterList/" + key;
            list.booster.Add(new Boosters.BoosterData { tag = i, boosterType = Button(p, key) });
            Button(p + "/Selected", "Selected", false);
            TextUI amount = Make.Add<TextUI>(p + "/Amount");
            amount.key = key;
            amount.amountText = Make.Text(p + "/Amount");
            Make.Add<BoosterDeActivate>(p + "/Amount").key = key;
        }
    }

    /// <summary>
    /// path ends with a slash, so each button lands at e.g. Canvas/OldBoosters/Slot1/&lt;booster
    /// name&gt;, with the booster name as its sprite.
    /// </summary>
    static GameObject[] OldSlot(string path)
    {
        return Array.ConvertAll(Configurations.Instance.boosterData, b => Button(path + b.name, b.name, false));
    }

    static void Home()
    {
        // The booster suggestion draws from every booster image, while the weapon suggestion sets
        // only its type and images.
        Suggestion boosters = Make.Add<Suggestion>("Canvas/Home/SuggestedBoosters");
        boosters.items = Array.ConvertAll(Configurations.Instance.boosterData, b => b.boosterImage);
        boosters.image1 = Make.Image("Canvas/Home/SuggestedBoosters/Image1");
        boosters.image2 = Make.Image("Canvas/Home/SuggestedBoosters/Image2");
        Suggestion weapons = Make.Add<Suggestion>("Canvas/Home/SuggestedWeapons");
        weapons.suggestType = Suggestion.SuggestionType.Weapons;
        weapons.image1 = Make.Image("Canvas/Home/SuggestedWeapons/Image1");
        weapons.image2 = Make.Image("Canvas/Home/SuggestedWeapons/Image2");
        Make.Add<Weather>("Canvas/Home/Weather").weatherGameObject = Button("Canvas/Home/Weather/Rain", "Rain");
        // The spawner sits at scene root, outside Canvas, with x from -8 to -5 and y from -3.5 to
        // -1.5 in its min and max fields.
        HomeScreenZombieSpawner spawner = Make.Add<HomeScreenZombieSpawner>("ZombieSpawner");
        spawner.minXPos = -8;
        spawner.maxXPos = -5;
        spawner.minYPos = -3.5f;
        spawner.maxYPos = -1.5f;
        spawner.homeScreenZombiePrefab = Make.Prefab("HomeScreenZombie");
        spawner.homeScreenZombiePrefab.AddComponent<SpriteRenderer>().sprite = Make.Sprite("HomeScreenZombie");
        spawner.homeScreenZombiePrefab.AddComponent<Animator>();
        // The zombie's audioSource is the AudioSource added to the same prefab object.
        spawner.homeScreenZombiePrefab.AddComponent<HomeScreenZombie>().audioSource = spawner.homeScreenZombiePrefab.AddComponent<AudioSource>();
    }
}
