/*
 * Holds a saved count of one speed booster and applies it to the player. Start loads the count
 * from PlayerPrefs, using a key built from the booster's configured name and the configured amount
 * as the default. Speedboots spends one, saves the new count under the same key, sets the player's
 * boostSpeed and shows the cooldown effect object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SpeedbootBooster : MonoBehaviour
{
    public int boosterAmount;
    public float speed;
    public GameObject coolDownEffectObject;
    public Text boosterAmountText;
    public float coolDownTime;
    public PlayerController player;

    /// <summary>
    /// Index into Configurations.Instance.boosterData that selects this booster's name and default
    /// amount.
    /// </summary>
    public int key;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();

        this.boosterAmount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), Configurations.Instance.boosterData[key].amount);

    }

    // Update is called once per frame
    void Update()
    {
        this.boosterAmountText.text = this.boosterAmount.ToString();
    }

    public void Speedboots()
    {
        boosterAmount -= 1;
        AudioManager._instance.PlaySound("Speedboots");
        PlayerPrefs.SetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[key].name), this.boosterAmount);
        player.boostSpeed = speed;
        coolDownEffectObject.SetActive(true);
    }

    IEnumerator ResetMoveSpeed()
    {
        yield return new WaitForSeconds(20f);
        player.moveSpeed = 2f;
    }
}
