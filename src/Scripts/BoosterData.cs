/*
 * A serializable booster entry: an amount with a cap, and a cost paid in cash or coins, as buyFor
 * selects.
 */
using UnityEngine;

[System.Serializable]
public class BoosterData
{
    public string name;
    public string boosterDescription;
    public Sprite boosterImage;
    public int amount;
    public int maxAmount;
    public BoosterBuyType buyFor;
    public int cost;
    public Sprite costImage;
}

public enum BoosterBuyType
{
    Cash,
    Coins
}
