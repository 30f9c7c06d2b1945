/*
 * A serializable prize entry: an int tag, a name, a key and an image.
 */
using UnityEngine;

[System.Serializable]
public class BoosterPrizeData
{
    public int tag;
    public string name;
    public string key;
    public Sprite image;
}
