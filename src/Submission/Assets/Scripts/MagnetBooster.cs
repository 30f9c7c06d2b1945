/*
 * Runs the UI button for a magnet booster. Start loads the owned count from PlayerPrefs, falling
 * back to the configured amount for boosterData[key]. Update mirrors the count into the text.
 * ActivateMagnet spends one, saves it, turns on the player's magnet flag and shows the cooldown
 * effect, which MagnetCoolDown later ends.
 */
using UnityEngine.UI;
using UnityEngine;

public class MagnetBooster : MonoBehaviour
{
    public int boosterAmount;

    public Text boosterAmountText;

    public GameObject coolDownEffectObject;

    public float coolDownTime;

    public PlayerController playerController;

    public int key;

    private void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        boosterAmount = PlayerPrefs.GetInt("BOOSTER_" + Configurations.Instance.boosterData[key].name + "_AMOUNT", Configurations.Instance.boosterData[key].amount);
    }

    private void Update()
    {
        boosterAmountText.text = boosterAmount.ToString();
    }

    public void ActivateMagnet()
    {
        // The new count is saved right away under the same name-based key that Start reads.
        boosterAmount--;
        AudioManager._instance.PlaySound("Magnet");
        PlayerPrefs.SetInt("BOOSTER_" + Configurations.Instance.boosterData[key].name + "_AMOUNT", boosterAmount);
        playerController.magnetBooster = true;
        coolDownEffectObject.SetActive(true);
    }
}
