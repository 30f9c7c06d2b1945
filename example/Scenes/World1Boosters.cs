/*
 * Builds the in-level booster bar for three slots. It first makes a shared rocket prefab, plus two
 * launch points and three tagged land points under MainCamera. Each slot then gets a
 * BoosterController whose hidden holder contains one hidden button per configured booster. Six of
 * those buttons also receive a booster component, an Amount text and a hidden Cooldown image
 * carrying the matching cooldown component. All three slots share the rocket, the launch points
 * and the Player/HealthRestoreEffect object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Make = Build;

public static class World1Boosters
{
    public static void Build()
    {
        GameObject rocket = Rocket();
        Transform[] launchPoints = { Point("MainCamera/LaunchPoints/1", -12, 9), Point("MainCamera/LaunchPoints/2", -8, 9) };
        for (int i = 0; i < 3; i++)
        {
            // Land points sit at x -5, 0 and 5, all at y -1.5.
            Point("MainCamera/LandPoints/" + (i + 1), -5 + i * 5, -1.5f).gameObject.tag = "LandPoint";
        }
        for (int slot = 0; slot < 3; slot++)
        {
            Slot(slot, launchPoints, rocket);
        }
    }

    /// <summary>
    /// slot is 0-based for controller.key but maps to paths Slot1 to Slot3.
    /// </summary>
    static void Slot(int slot, Transform[] launchPoints, GameObject rocket)
    {
        string p = "Canvas/Boosters/Slot" + (slot + 1);
        BoosterController controller = Make.Add<BoosterController>(p);
        controller.key = slot;
        controller.holder = Make.Obj(p + "/Holder", false);
        controller.boosters = Array.ConvertAll(Configurations.Instance.boosterData, b => Make.Obj(p + "/Holder/" + b.name, false));
        foreach (GameObject button in controller.boosters)
        {
            // Each button gets an Image whose sprite is named after the button, which is the
            // booster name.
            Make.Image(Engine.Path(button), button.name);
        }
        GameObject holder = controller.holder;

        // The id picks the boosterData entry whose button receives the component, and the same id
        // is stored as key: id 3 puts HealthBooster on the fourth entry's button.
        HealthBooster health = Booster<HealthBooster>(p, 3);
        health.key = 3;
        health.holder = holder;
        health.boosterAmountText = Amount(health);
        health.coolDownTime = 10;
        health.coolDownEffectObject = Cooldown(health);
        // All three slots get the same Player/HealthRestoreEffect object here, hidden again on
        // each call, with one SpriteRenderer reused.
        health.healthRestoreEffect = Make.Obj("Player/HealthRestoreEffect", false);
        Make.Add<SpriteRenderer>("Player/HealthRestoreEffect").sprite = Make.Sprite("HealthRestore");
        CoolDown healthCooldown = health.coolDownEffectObject.AddComponent<CoolDown>();
        healthCooldown.booster = health;
        // GetComponent finds the Image because Cooldown added it before hiding the object.
        healthCooldown.cooldownEffect = health.coolDownEffectObject.GetComponent<Image>();

        BodyArmourBooster armour = Booster<BodyArmourBooster>(p, 2);
        armour.key = 2;
        armour.boosterAmountText = Amount(armour);
        armour.cooldownTime = 15;
        armour.cooldownEffectGameObject = Cooldown(armour);
        BodyArmourCooldown armourCooldown = armour.cooldownEffectGameObject.AddComponent<BodyArmourCooldown>();
        armourCooldown.booster = armour;
        armourCooldown.holder = holder;
        armourCooldown.cooldownEffect = armour.cooldownEffectGameObject.GetComponent<Image>();

        ExpMultipierBooster exp = Booster<ExpMultipierBooster>(p, 4);
        exp.key = 4;
        exp.gameObject.tag = "IntHatExp";
        exp.boosterAmountText = Amount(exp);
        exp.expMultiplier = 2;
        exp.cooldownTime = 30;
        exp.cooldownEffectGameObject = Cooldown(exp);
        ExpBoosterCooldown expCooldown = exp.cooldownEffectGameObject.AddComponent<ExpBoosterCooldown>();
        expCooldown.booster = exp;
        expCooldown.holder = holder;
        expCooldown.cooldownEffect = exp.cooldownEffectGameObject.GetComponent<Image>();

        SpeedbootBooster boots = Booster<SpeedbootBooster>(p, 5);
        boots.key = 5;
        boots.boosterAmountText = Amount(boots);
        boots.speed = 2;
        boots.coolDownTime = 20;
        boots.coolDownEffectObject = Cooldown(boots);
        SpeedbootCooldown bootsCooldown = boots.coolDownEffectObject.AddComponent<SpeedbootCooldown>();
        bootsCooldown.booster = boots;
        bootsCooldown.holder = holder;
        bootsCooldown.cooldownEffect = boots.coolDownEffectObject.GetComponent<Image>();

        MagnetBooster magnet = Booster<MagnetBooster>(p, 7);
        magnet.key = 7;
        magnet.boosterAmountText = Amount(magnet);
        magnet.coolDownTime = 15;
        magnet.coolDownEffectObject = Cooldown(magnet);
        MagnetCoolDown magnetCooldown = magnet.coolDownEffectObject.AddComponent<MagnetCoolDown>();
        magnetCooldown.booster = magnet;
        magnetCooldown.holder = holder;
        magnetCooldown.cooldownEffect = magnet.coolDownEffectObject.GetComponent<Image>();

        SWATBooster swat = Booster<SWATBooster>(p, 9);
        swat.key = 9;
        swat.boosterAmountText = Amount(swat);
        swat.cooldownTime = 5;
        swat.cooldownEffectGameObject = Cooldown(swat);
        SWATCooldown swatCooldown = swat.cooldownEffectGameObject.AddComponent<SWATCooldown>();
        swatCooldown.booster = swat;
        swatCooldown.holder = holder;
        swatCooldown.cooldownEffect = swat.cooldownEffectGameObject.GetComponent<Image>();
        // Only the SWAT cooldown gets the launch points and the rocket prefab.
        swatCooldown.launchPoints = launchPoints;
        swatCooldown.rocketPrefab = rocket;
    }

    /// <summary>
    /// Adds or reuses T on the button under Holder named by boosterData[id], so id must fall within
    /// the configured list.
    /// </summary>
    static T Booster<T>(string slot, int id) where T : MonoBehaviour
    {
        return Make.Add<T>(slot + "/Holder/" + Configurations.Instance.boosterData[id].name);
    }

    /// <summary>
    /// Creates the Amount text under the path Engine.Path gives for the booster's object.
    /// </summary>
    static Text Amount(Component booster)
    {
        return Make.Text(Engine.Path(booster.gameObject) + "/Amount");
    }

    /// <summary>
    /// The Image is added while the object is active, then Make.Obj hides the object and returns it
    /// for the cooldown component.
    /// </summary>
    static GameObject Cooldown(Component booster)
    {
        string path = Engine.Path(booster.gameObject) + "/Cooldown";
        Make.Image(path, "Cooldown");
        return Make.Obj(path, false);
    }

    /// <summary>
    /// Sets the local position with z fixed at 10, e.g. launch point 1 at (-12, 9, 10) relative to
    /// its parent.
    /// </summary>
    static Transform Point(string path, float x, float y)
    {
        GameObject go = Make.Obj(path);
        go.transform.localPosition = new Vector3(x, y, 10);
        return go.transform;
    }

    /// <summary>
    /// The rocket prefab carries a sprite, an AudioSource with a length-2 Rocket clip, and a Rocket
    /// component whose blast effect comes from World1Guns.Blast.
    /// </summary>
    static GameObject Rocket()
    {
        GameObject go = Make.Prefab("Rocket");
        go.AddComponent<SpriteRenderer>().sprite = Make.Sprite("Rocket");
        go.AddComponent<AudioSource>().clip = Make.Clip("Rocket", 2);
        Rocket rocket = go.AddComponent<Rocket>();
        rocket.blastEffect = World1Guns.Blast("RocketBlast", new Vector2(3, 3));
        return go;
    }
}
