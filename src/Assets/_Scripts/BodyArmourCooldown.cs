/*
 * Counts down a copy of the booster's cooldownTime each frame and shows the remaining fraction as
 * an image fill. At zero it sets playerDamageTake back to 1, hides the effect, reloads the timer,
 * and hides the holder once no boosters remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyArmourCooldown : MonoBehaviour
{
    public BodyArmourBooster booster;
    public float cooldownTime, cooltime;
    public Image cooldownEffect;
    public GameObject holder;
    public PlayerController player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        cooldownTime = booster.cooldownTime;
        cooltime = cooldownTime;
    }

    // Update is called once per frame
    void Update()
    {
        CooldownTimer();
    }

    void CooldownTimer()
    {
        cooltime -= Time.deltaTime;
        // With a cooldownTime of 10 and 4 seconds elapsed, cooltime is 6 and the fill is 0.6.
        cooldownEffect.fillAmount = cooltime / cooldownTime * 1;

        if(cooltime <= 0)
        {
            player.playerDamageTake = 1;
            cooldownEffect.gameObject.SetActive(false);
            cooltime = booster.cooldownTime;

            if (booster.boosterAmount <= 0)
                holder.gameObject.SetActive(false);
  
        }
    }
}
