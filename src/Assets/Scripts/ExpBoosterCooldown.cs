/*
 * Counts down each frame and shows the time left as the fill of an image. When time runs out it
 * sets the booster's exp back to 1, hides the image and resets the timer, and it hides the holder
 * once the booster has none left.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpBoosterCooldown : MonoBehaviour
{
    public ExpMultipierBooster booster;

    public float cooldownTime;
    public float cooltime;

    public GameObject holder;

    public Image cooldownEffect;

    void Start()
    {
        // Copied once in Start, so changes to booster.cooldownTime take effect only on the reset
        // below.
        cooldownTime = booster.cooldownTime;

        cooltime = cooldownTime;
    }
    
    void Update()
    {
        CooldownTimer();
    }

    void CooldownTimer()
    {
        cooltime -= Time.deltaTime;

        // Fill goes from 1 down to 0; for example, with cooldownTime 10, after 2.5 s cooltime is
        // 7.5 and the fill is 0.75. The multiply by 1 has no effect.
        cooldownEffect.fillAmount = cooltime / cooldownTime * 1;

        if (cooltime <= 0)
        {
            booster.exp = 1;
            cooldownEffect.gameObject.SetActive(false);
            // Resets to a full cooldown so the next use starts counting from the top again.
            cooltime = booster.cooldownTime;

            // The holder stays visible while any boosters remain.
            if (booster.boosterAmount <= 0)
            {
                holder.SetActive(false);
            }
        }
    }
}
