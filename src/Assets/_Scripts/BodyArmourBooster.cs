/*
 * Holds the stored count of one booster, chosen by key into Configurations' booster data. Each
 * BodyArmour call spends one, saves the new count to PlayerPrefs, sets the player's
 * playerDamageTake to 0 and shows the cooldown object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyArmourBooster : MonoBehaviour
{
    public int boosterAmount;
    public Text boosterAmountText;
    public GameObject cooldownEffectGameObject;
    public float cooldownTime;
    public PlayerController player;
    public int key;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        // When no count is saved yet, the configured default amount is used.
        boosterAmount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), Configurations.Instance.boosterData[key].amount);
    }

    // Update is called once per frame
    void Update()
    {
        boosterAmountText.text = boosterAmount.ToString();
    }

    public void BodyArmour()
    {
        boosterAmount--;
        
        PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), boosterAmount);

        player.playerDamageTake = 0;
        cooldownEffectGameObject.SetActive(true);
    }
}
