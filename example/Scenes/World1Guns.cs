/*
 * Fills in the player's weapon setup for World 1: shell visuals, spawn points, the chainsaw
 * hitbox, fire rates, and the prefabs for grenades, flashbombs and fired ammo. Build reads the
 * PlayerController once and assigns everything onto it. Blast, Grenade, Flashbomb and Ammo each
 * create a prefab, and the explosive ones keep a reference to a blast or effect prefab to spawn.
 * Left and right variants share one blast or effect object and differ only in the sign of their
 * offset. World1Friends copies the flashbomb prefabs from the player, so it receives them only if
 * this Build has run first.
 */
using UnityEngine;
using Make = Build;

public static class World1Guns
{
    public static void Build()
    {
        PlayerController player = Engine.Find("Player").GetComponent<PlayerController>();
        // The shell prefabs already exist on the player; Shell only adds a sprite and an animation
        // controller to each.
        Shell(player.bulletShellPrefab, "BulletShell");
        Shell(player.bulletShellLeftPrefab, "BulletShellLeft");
        player.minigunBulletSpawn = World1Scene.Point("Player/MinigunSpawn", 1.2f, 0.1f);
        player.lasergunBulletSpawn = World1Scene.Point("Player/LaserSpawn", 1, 0.3f);
        player.dualGun1 = World1Scene.Point("Player/DualSpawn1", 0.8f, 0.4f);
        player.dualGun2 = World1Scene.Point("Player/DualSpawn2", 0.7f, 0.1f);
        player.grenadeThrownPosition = World1Scene.Point("Player/GrenadeThrow", 0.5f, 0.8f);
        player.bazookaSpawnPoint = World1Scene.Point("Player/BazookaSpawn", 1.2f, 0.5f);
        player.lasergunBullet = World1Scene.Projectile("LaserBullet", "Laser", new Vector2(0.6f, 0.2f));
        // The saw's trigger sits 1 unit forward and covers 1.2 by 0.8. It starts disabled, so it
        // overlaps nothing until the player enables chainsawCollider.
        GameObject saw = Make.Obj("Player/Gun/Chainsaw/Saw");
        saw.tag = "Chainsaw";
        BoxCollider2D sawCollider = saw.AddComponent<BoxCollider2D>();
        sawCollider.isTrigger = true;
        sawCollider.offset = new Vector2(1, 0);
        sawCollider.size = new Vector2(1.2f, 0.8f);
        sawCollider.enabled = false;
        player.chainsawCollider = sawCollider;
        player.littleFriendFireRate = 1;
        player.m16FireRate = 0.15f;
        player.m41aFireRate = 0.1f;
        // One 4 by 3 blast prefab is shared by both grenade directions.
        GameObject blast = Blast("Blast", new Vector2(4, 3));
        // The distance sign chooses the side: 2 places the blast position at (2, -0.8) for a right
        // throw, and -2 places it at (-2, -0.8) for a left throw.
        player.rightGrenadePrefab = Grenade("RightGrenade", blast, 2);
        player.leftGrenadePrefab = Grenade("LeftGrenade", blast, -2);
        GameObject flashEffect = Make.Prefab("FlashbombEffect");
        flashEffect.AddComponent<SpriteRenderer>().sprite = Make.Sprite("FlashbombEffect");
        player.rightFlashbombPrefab = Flashbomb("RightFlashbomb", flashEffect, 2);
        player.leftFlashbombPrefab = Flashbomb("LeftFlashbomb", flashEffect, -2);
        Make.Obj("Canvas/Blindflash", "Blindflash", Vector3.zero).AddComponent<Animator>();
        // Bazooka rounds use a 3 by 3 blast; little-friend rounds get their own 2 by 2 blast.
        GameObject bazookaBlast = Blast("BazookaBlast", new Vector2(3, 3));
        player.bazookaPrefabRight = Ammo("BazookaAmmoRight", bazookaBlast);
        player.bazookaPrefabLeft = Ammo("BazookaAmmoLeft", bazookaBlast);
        player.littlefriendAmmoPrefab = Ammo("LittleFriendAmmo", Blast("LittleFriendBlast", new Vector2(2, 2)));
        // This replaces the "Untagged" tag that Ammo gave through Projectile, so only
        // little-friend rounds carry this tag.
        player.littlefriendAmmoPrefab.tag = "LittleFriendAmmo";
    }

    static void Shell(GameObject shell, string sprite)
    {
        shell.AddComponent<SpriteRenderer>().sprite = Make.Sprite(sprite);
        // The same Animator is both added to the shell and handed to the controller, so the
        // controller drives that shell's own animation.
        shell.AddComponent<BulletShellAnimController>().bulletShellAnim = shell.AddComponent<Animator>();
    }

    public static GameObject Blast(string name, Vector2 size)
    {
        GameObject go = Make.Prefab(name);
        // Every blast prefab carries the "Blast" tag, and its collider is a trigger, so it reports
        // overlaps without pushing bodies.
        go.tag = "Blast";
        go.AddComponent<SpriteRenderer>().sprite = Make.Sprite(name);
        BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
        collider.isTrigger = true;
        collider.size = size;
        return go;
    }

    static GameObject Grenade(string name, GameObject blast, float distance)
    {
        GameObject go = Make.Prefab(name);
        go.AddComponent<SpriteRenderer>().sprite = Make.Sprite("Grenade");
        go.AddComponent<Animator>();
        Grenade grenade = go.AddComponent<Grenade>();
        grenade.blastEffect = blast;
        grenade.blastPosition = Make.Child(go, "BlastPosition").transform;
        // The blast position is a child, so the offset is local: the blast appears relative to
        // wherever the grenade lands.
        grenade.blastPosition.localPosition = new Vector3(distance, -0.8f, 0);
        return go;
    }

    static GameObject Flashbomb(string name, GameObject effect, float distance)
    {
        GameObject go = Make.Prefab(name);
        go.AddComponent<SpriteRenderer>().sprite = Make.Sprite("Flashbomb");
        go.AddComponent<Animator>();
        Flashbomb flashbomb = go.AddComponent<Flashbomb>();
        flashbomb.flashbombEffectPrefab = effect;
        flashbomb.flashbombEffectPosition = Make.Child(go, "EffectPosition").transform;
        // Works like the grenade offset: with distance -2 the flash effect appears at (-2, -0.8)
        // from the bomb.
        flashbomb.flashbombEffectPosition.localPosition = new Vector3(distance, -0.8f, 0);
        return go;
    }

    static GameObject Ammo(string name, GameObject blast)
    {
        GameObject go = World1Scene.Projectile(name, "Untagged", new Vector2(0.6f, 0.3f));
        BazookaAmmo ammo = go.AddComponent<BazookaAmmo>();
        ammo.blastPrefab = blast;
        // Every round built here uses a 2 countdown for its blast, whether it is a bazooka round
        // or a little-friend round.
        ammo.countdownTimeForBlast = 2;
        return go;
    }
}
