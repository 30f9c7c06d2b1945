/// <summary>
/// The main mission kinds of a level, and the sub-mission kinds that levelMissions uses for a
/// level's second and third goals.
/// </summary>
public enum MissionType
{
    Survive,
    KillZombies,
    TravelDistance,
    Protect,
    CollectBlueTicket,
    ProtectChopper,
    BlowUpTNT,
    KillBigZombie
}

public enum SubMissionType
{
    Health,
    TimeSpend,
    TravelDistance,
    KillZombies,
    HealthOfDependent,
    DestroyObstacles,
    KillByMeleWeapon,
    UseM3,
    UseAWP,
    CollectCoins
}
