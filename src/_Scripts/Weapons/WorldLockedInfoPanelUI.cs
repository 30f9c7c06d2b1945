using UnityEngine;
using UnityEngine.UI;

public class WorldLockedInfoPanelUI : MonoBehaviour
{
    public WorldsData worldData;
    public Text starsAmountText;
    public Text cashAmountText;
}
