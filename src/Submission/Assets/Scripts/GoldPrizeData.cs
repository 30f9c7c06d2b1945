/*
 * A serializable gold prize: an int tag, an amount and an image.
 */
using UnityEngine;

[System.Serializable]
public class GoldPrizeData
{
    public int tag;
    public int amount;
    public Sprite image;
}
