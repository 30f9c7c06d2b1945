/*
 * A serializable cash prize: an int tag, an amount and an image.
 */
using UnityEngine;

[System.Serializable]
public class CashPrizeData
{
    public int tag;
    public int amount;
    public Sprite image;
}
