/*
 * A manager kept across scene loads, with later copies destroying themselves in Awake.
 * NextPlayGame loads the scene named by the static worldId and levelId. For example, worldId 0 and
 * levelId 2 load worldData[0].levelData[2].sceneName, and an index out of range throws.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;

    public static int worldId;
    public static int levelId;

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void NextPlayGame()
    {
        SceneManager.LoadScene(Configurations.Instance.worldData[worldId].levelData[levelId].sceneName);
    }
}
