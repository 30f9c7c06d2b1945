/*
 * Keeps the stored count of one booster type, picked by key into the configured booster list, and
 * shows it on a text label every frame. SwatBooster spends one, saves the new count under the
 * booster's name and turns on the cooldown effect object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SWATBooster : MonoBehaviour
{
    public int boosterAmount;
    public Text boosterAmountText;

    public GameObject cooldownEffectGameObject;
    public float cooldownTime;

    public int key;

    // Start is called before the first frame update
    void Start()
    {
        boosterAmount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), Configurations.Instance.boosterData[key].amount);
    }

    // Update is called once per frame
    void Update()
    {
        boosterAmountText.text = boosterAmount.ToString();
    }

    public void SwatBooster()
    {
        boosterAmount--;

        PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), boosterAmount);
        cooldownEffectGameObject.SetActive(true);
    }
}
