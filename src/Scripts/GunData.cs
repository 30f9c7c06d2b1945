/*
 * Serializable settings for each gun: damage and clip values with maximums and step fields, unlock
 * and upgrade prices each paid in cash or coins, an upgrade level, and whether and in which slot
 * the gun is active.
 */
using UnityEngine;

[System.Serializable]
public class GunData
{
    public string name;
    public Sprite gunImage;
    public bool sameHands;

    public int damage;
    public int maxDamage;
    public int damageToIncrease;
    public int damageIncrease;

    public int clip;
    public int maxClip;
    public int clipToIncrease;
    public int clipIncrease;

    public UnlockType unlockType;
    public int unlockCost;
    public bool isunlocked;

    public UpgradeType upgradeType;
    public int upgradCost;
    public int upgradeCostToIncrease;
    public int upgradeLevel;
    public Sprite costImage;

    public bool isActive;
    public string activeOnSlot;
}

public enum UnlockType
{
    Cash,
    Coins
}

public enum UpgradeType
{
    Cash,
    Coins
}
