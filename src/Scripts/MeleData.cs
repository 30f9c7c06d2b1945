/*
 * A serializable melee weapon entry; its damage is a float, unlike the int damage in GunData.
 */
using UnityEngine;

[System.Serializable]
public class MeleData
{
    public string name;
    public Sprite meleImage;
    public float damage;
}
