/*
 * Counts down one magnet activation, shows the remaining time as a radial fill, and when time runs
 * out clears PlayerController.magnetBooster. It reads the duration from the linked MagnetBooster
 * and hides the booster holder once no boosters remain.
 */
using UnityEngine.UI;
using UnityEngine;

public class MagnetCoolDown : MonoBehaviour
{
    public MagnetBooster booster;

    public float coolDownTime;

    public float coolTime;

    public GameObject holder;
    public Image cooldownEffect;
    public PlayerController playerController;

    private void Start()
    {
        playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        coolDownTime = booster.coolDownTime;
        coolTime = coolDownTime;
    }

    private void Update()
    {
        CoolDownTimer();
    }

    private void CoolDownTimer()
    {
        coolTime -= Time.deltaTime;
        // The fill shows the fraction of time left. For example, with coolDownTime 5 and 2 s
        // passed, 3 / 5 gives 0.6.
        cooldownEffect.fillAmount = coolTime / coolDownTime * 1;

        // On expiry the timer is reset to the full duration, ready for the next activation.
        if(coolTime <= 0f)
        {
            playerController.magnetBooster = false;
            cooldownEffect.gameObject.SetActive(false);
            coolTime = booster.coolDownTime;
            if(booster.boosterAmount <= 0)
            {
                holder.SetActive(false);
            }
        }
    }
}
