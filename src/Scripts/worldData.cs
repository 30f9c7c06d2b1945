/// <summary>
/// A serializable level table: each world holds levels, and each level names its scene and one main
/// mission plus two sub-missions, each with a float and a title. LevelManager picks the scene by
/// world and level index.
/// </summary>
[System.Serializable]
public class worldData
{
    public levelData[] levelData;
}

[System.Serializable]
public class levelData
{
    public string sceneName;
    public levelMissions levelMissions;
}

[System.Serializable]
public class levelMissions
{
    public MissionType mainMission;
    public float missionFloat;
    public string missionTitle;

    public SubMissionType mission2;
    public float missionFloat2;
    public string missionTitle2;

    public SubMissionType mission3;
    public float missionFloat3;
    public string missionTitle3;
}
