/*
 * A ScriptableObject that holds world and level data, gun, booster and melee tables, and equipped
 * boosters, reached through the lazily loaded Instance property. It also defines the PlayerPrefs
 * key names the game uses. Keys with {0}-style placeholders follow .NET composite format. For
 * example, formatting WORLD_LEVEL_UNLOCKED with 1 and 3 gives WORLD_1LEVEL_3UNLOCKED.
 * WORLD_UNLOCKED has no placeholder.
 */
using UnityEngine;

public class Configurations : ScriptableObject {

    public worldData[] worldData;

    public int totalStarsToBeCollected;

    public GunData[] gunData;
    public BoosterData[] boosterData;
    public MeleData[] meleData;

    public equippedBoosters[] equipBoosters;

    public const string PLAYER_CASH = "PlayerCash";

    public const string FIRE_2 = "Fire2";
    public const string FIRE_1 = "Fire1";
    public const string Player_Coins = "PlayerCoins";

    public const string WORLD_LEVEL_UNLOCKED = "WORLD_{0}LEVEL_{1}UNLOCKED";
    public const string WORLD_LEVEL_MISSION = "WORLD_{0}LEVEL_{1}MISSION_{2}";
    public const string TOTAL_STARS = "TotalStars";

    public const string WORLD_UNLOCKED = "WORLDUNLOCKED_";

    public const string GUN_UNLOCKED = "GUN_{0}_UNLOCKED";
    public const string GUN_MAXED = "GUN_{0}_MAXED";
    public const string GUN_DAMAGE = "GUN_{0}_DAMAGE";
    public const string GUN_DAMAGE_INCREASE = "GUN_{0}_DAMAGE_INCREASE";
    public const string GUN_UPGRADE_LEVEL = "GUN_{0}_UPGRADE_LEVEL";
    public const string GUN_CLIP = "GUN_{0}_CLIP";
    public const string GUN_CLIP_INCREASE = "GUN_{0}_CLIP_INCREASE";
    public const string GUN_UPGRADE_COST = "GUN_{0}_UPGRADE_COST";
    public const string IS_ACTIVE = "GUN_{0}_IS_ACTIVE";
    public const string ACTIVE_ON_SLOT = "WEAPON_SLOT_{0}";
    public const string GUN_ACTIVE_ON_SLOT = "GUN_{0}_ACTIVE_ON_SLOT";
    public const string GUN_SLOT_FIRST_ACTIVE = "GUN_SLOT{0}_FIRST_ACTIVE";
    public const string FIRST_GUN_CHANGED = "FIRST_GUN_CHANGED";
    public const string GUN_SLOT_ACTIVE_GUN_NAME = "GUN_SLOT{0}_ACTIVE_GUN_NAME";
    public const string BOOSTER_AMOUNT = "BOOSTER_{0}_AMOUNT";
    public const string ACTIVE_BOOSTER_SLOT = "BOOSTER_SLOT_{0}";

    public const string SELECTED_MELEWEAPON = "SELECTED_MELE_WEAPON";

    //editor
    private const string assetDataPath = "Assets/BabloosVsZombies/Prefabs/Resources/";
    /// <summary>
    /// Resources.Load takes the asset name without its extension, relative to a Resources folder.
    /// </summary>
    private const string assetName = "GameConfigs";
    private const string assetExt = ".asset";

    private static Configurations instance;

    /// <summary>
    /// The first access loads the GameConfigs asset and caches it. If no such asset exists, it
    /// creates a new default instance in memory instead, so later calls return that same object
    /// rather than a saved asset.
    /// </summary>
    public static Configurations Instance 
    {
        get 
        {
            if (instance == null)
            {
                instance = Resources.Load(assetName) as Configurations;
                if (instance == null)
                {
                   instance = ScriptableObject.CreateInstance<Configurations>();
                }
            }

            return instance;
        }
    }

    public static void DirtyEditor()
    {

    }
}
