/*
 * Drains the cooldownEffect image's fill from full to empty over the booster's cooldown time, then
 * hides the image and starts the count again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoolDown : MonoBehaviour
{
    public HealthBooster booster;

    public float coolDownTime;
    public float coolTime;

    public Image cooldownEffect;

    void Start()
    {
        coolDownTime = booster.coolDownTime;
        coolTime = coolDownTime;
    }

    void Update()
    {
        CoolDownTimer();
    }

    void CoolDownTimer()
    {
        coolTime -= Time.deltaTime;

        // The fill is the fraction of time left: a 10 s cooldown with 6 s left gives 0.6.
        cooldownEffect.fillAmount = coolTime / coolDownTime * 1;

        if (coolTime <= 0)
        {
            cooldownEffect.gameObject.SetActive(false);
            coolTime = booster.coolDownTime;
        }
    }
}
