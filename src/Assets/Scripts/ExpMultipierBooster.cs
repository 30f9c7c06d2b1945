/*
 * Keeps a saved count of one booster type, and spending one raises exp to expMultiplier and shows
 * the cooldown object. ExpBoosterCooldown later sets exp back to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpMultipierBooster : MonoBehaviour
{
    public int boosterAmount;

    public Text boosterAmountText;

    public int expMultiplier;

    /// <summary>
    /// 1 while no boost is active; ExpMultiplier sets it to expMultiplier.
    /// </summary>
    public int exp;

    public GameObject cooldownEffectGameObject;

    public float cooldownTime;

    /// <summary>
    /// Index into Configurations.Instance.boosterData; that entry's name builds the PlayerPrefs key
    /// and its amount is the default.
    /// </summary>
    public int key;

    void Start()
    {
        exp = 1;

        // The saved count is read under "BOOSTER_<name>_AMOUNT". Until something is saved there,
        // the configured amount is used.
        boosterAmount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), Configurations.Instance.boosterData[key].amount);
    }

    void Update()
    {
        boosterAmountText.text = boosterAmount.ToString();
    }

    public void ExpMultiplier()
    {
        // The new count is saved at once, so it carries over when the scene reloads.
        boosterAmount -= 1;

        PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), boosterAmount);

        exp = expMultiplier;

        cooldownEffectGameObject.SetActive(true);
    }
}
