/*
 * Holds a worldData reference and text fields for stars and cash amounts.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldLockedInfoPanelUI : MonoBehaviour
{
    public worldData worldData;
    public Text starsAmountText;
    public Text cashAmountText;
}
