/// <summary>
/// A serializable booster slot that defaults to ID -1 and an empty name until it is assigned.
/// </summary>
[System.Serializable]
public class equippedBoosters
{
    public int boosterID = -1;
    public string boosterName = "";
}
