/*
 * Offers a counted stock of health boosters whose amount is saved in PlayerPrefs under the
 * booster's configured name. Each use sets the player to full health, shows a short effect and
 * turns on a cooldown object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HealthBooster : MonoBehaviour
{
    public int boosterAmount;
    public GameObject holder;
    public Text boosterAmountText;
    public GameObject coolDownEffectObject;
    public GameObject healthRestoreEffect;
    public float coolDownTime;
    public PlayerController playerController;
    public int key;


    // Start is called before the first frame update
    void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        // key indexes Configurations.Instance.boosterData; with no saved count, the configured
        // amount is used.
        boosterAmount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), Configurations.Instance.boosterData[key].amount);
    }

    // Update is called once per frame
    void Update()
    {
        boosterAmountText.text = boosterAmount.ToString();
        // Once the count reaches zero, the booster's holder is hidden, which removes it from use.
        if (boosterAmount <= 0)
        {
            holder.SetActive(false);
        }
    }

    public void RestoreHealth()
    {
        // Each use costs one booster, and the new count is saved at once.
        boosterAmount -= 1;
        PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), boosterAmount);
        AudioManager._instance.PlaySound("Heal");
        // This sets health to the full GameManager playerHP rather than adding to it.
        this.playerController.playerHealth = GameManager._instance.playerHP;
        StartCoroutine(HealthRestoreEffect());
        coolDownEffectObject.SetActive(true);
    }

    IEnumerator HealthRestoreEffect()
    {
        healthRestoreEffect.SetActive(true);
        yield return new WaitForSeconds(1f);
        healthRestoreEffect.SetActive(false);
    }
}
