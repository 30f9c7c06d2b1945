/*
 * Builds the four support characters of the World 1 scene and hands them to a new
 * SupportCharacterManager. Build first copies the player's bullet and flashbomb prefabs and a
 * blood prefab into static fields, then Friend or T101 builds each character. Both helpers call
 * Body for the shared hierarchy and then wire the character component to that hierarchy's child
 * objects by path. Point resolves each spawn point under the character's own path. Flashbomb
 * prefabs are read from the player at this moment, so they must already be set on it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Make = Build;
using Type = SupportCharacter.SupportCharacterType;

public static class World1Friends
{
    /// <summary>
    /// Shared prefabs that Friend and T101 read; Build assigns them before creating any character,
    /// so moving those assignments below the Handler calls would give the characters null prefabs.
    /// </summary>
    static GameObject bullet, blood, leftFlashbomb, rightFlashbomb;

    public static void Build()
    {
        PlayerController player = Engine.Find("Player").GetComponent<PlayerController>();
        bullet = player.bulletPrefab;
        blood = Make.Prefab("FriendBloodSplat");
        leftFlashbomb = player.leftFlashbombPrefab;
        rightFlashbomb = player.rightFlashbombPrefab;
        SupportCharacterManager manager = Make.Add<SupportCharacterManager>("SupportCharacters");
        // The list order is the order the manager receives. Ammo and fire rate per character are
        // Rock 3 and 10, Ninja 30 and 0.3, Caveman 12 and 0.5, and T101 30 and 0.5, set inside
        // T101.
        manager.supportCharacters = new List<SupportCharacterHandler>
        {
            Handler(Friend("Rock", "Rocky", Type.Rock, 3, 10)),
            Handler(T101()),
            Handler(Friend("Ninja", "Ninja", Type.Ninja, 30, 0.3f)),
            Handler(Friend("Caveman", "Caveman", Type.Caveman, 12, 0.5f))
        };
    }

    static SupportCharacterHandler Handler(Component friend)
    {
        // friend.name is the name of the character's GameObject, so the handler carries the same
        // name as the object created in Body.
        return new SupportCharacterHandler { name = friend.name, selectedCharacterObject = friend.gameObject };
    }

    static SupportCharacter Friend(string name, string characterName, Type type, float ammo, float fireRate)
    {
        // name serves both as the child name under SupportCharacters and as the sprite name in
        // Body; for Ninja the path is "SupportCharacters/Ninja" and the melee object is
        // "SupportCharacters/Ninja/Melee".
        string p = "SupportCharacters/" + name;
        GameObject go = Body(p, name);
        SupportCharacter friend = go.AddComponent<SupportCharacter>();
        friend.characterName = characterName;
        friend.supportCharacterType = type;
        friend.moveSpeed = 2;
        friend.health = 100;
        friend.walkingLimit = 1.5f;
        friend.specialConditionWalkingLimit = 5;
        friend.ammoAmount = ammo;
        friend.ammoFireRate = fireRate;
        friend.melee = Engine.Find(p + "/Melee");
        friend.gun = Engine.Find(p + "/Gun");
        friend.leftFlashbombPrefab = leftFlashbomb;
        friend.rightFlashbombPrefab = rightFlashbomb;
        friend.flashbombThrowPosition = Point(go, "ThrowPosition", -0.5f, 0.5f);
        friend.bulletPrefab = bullet;
        friend.bulletSpawn = Point(go, "BulletSpawn", -0.8f, 0.3f);
        // This finds the Animator that Body added while setting up the melee attack, so Body must
        // run before this line.
        friend.animator = go.GetComponent<Animator>();
        friend.ui = Engine.Find(p + "/Canvas");
        // Adds a Slider at the same path Body already used; the maxValue of 100 set there is what
        // health 100 fills.
        friend.hpBar = Make.Add<Slider>(p + "/Canvas/HPBar");
        friend.bloodEffectPrefab = blood;
        friend.bloodEffectSpawnPoint = Point(go, "BloodSpawn", 0, -0.5f);
        return friend;
    }

    static SupportCharacterT T101()
    {
        string p = "SupportCharacters/T101";
        GameObject go = Body(p, "T101");
        // Unlike Friend, this sets no characterName, type or flashbomb prefabs, and it adds a gun
        // effects object under the gun.
        SupportCharacterT friend = go.AddComponent<SupportCharacterT>();
        friend.moveSpeed = 2;
        friend.health = 100;
        friend.walkingLimit = 1.5f;
        friend.specialConditionWalkingLimit = 5;
        friend.ammoAmount = 30;
        friend.ammoFireRate = 0.5f;
        friend.melee = Engine.Find(p + "/Melee");
        friend.gun = Engine.Find(p + "/Gun");
        friend.gunEffects = Make.Obj(p + "/Gun/Effects", false);
        friend.bulletPrefab = bullet;
        friend.bulletSpawn = Point(go, "BulletSpawn", -0.8f, 0.3f);
        friend.animator = go.GetComponent<Animator>();
        friend.ui = Engine.Find(p + "/Canvas");
        friend.hpBar = Make.Add<Slider>(p + "/Canvas/HPBar");
        friend.bloodEffectPrefab = blood;
        friend.bloodEffectSpawnPoint = Point(go, "BloodSpawn", 0, -0.5f);
        return friend;
    }

    static GameObject Body(string p, string name)
    {
        // Every character starts at (1, -14.5, 0), so all four overlap until something moves them.
        GameObject go = Make.Obj(p, "SupportCharacter", new Vector3(1, -14.5f, 0));
        go.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        Make.Add<SpriteRenderer>(p + "/Body").sprite = Make.Sprite(name);
        // The SortingGroup is created here and handed straight to SupportCharacterDepth, which
        // sorts the whole character as one unit.
        go.AddComponent<SupportCharacterDepth>().supportCharacterSortingGroup = go.AddComponent<SortingGroup>();
        World1Scene.Attack(go, Make.Child(Make.Obj(p + "/Melee", false), "Hit"), go.AddComponent<Animator>(), "Blade", "MeleeAttack", 0.5f, new Vector2(-0.8f, 0), new Vector2(1.5f, 2));
        Make.Add<SpriteRenderer>(p + "/Gun").sprite = Make.Sprite(name + "Gun");
        Make.Obj(p + "/Gun", false);
        Make.Add<Slider>(p + "/Canvas/HPBar").maxValue = 100;
        // The character is left inactive, so none of its components update until the object is
        // activated.
        go.SetActive(false);
        return go;
    }

    static Transform Point(GameObject parent, string name, float x, float y)
    {
        // Builds the path from the parent's own path; for the Rock character and "BulletSpawn"
        // this gives the Rock path plus "/BulletSpawn", at (-0.8, 0.3).
        return World1Scene.Point(Engine.Path(parent) + "/" + name, x, y);
    }
}
