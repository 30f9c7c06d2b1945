/*
 * Counts the booster's coolDownTime down every frame and drains the radial fill image in step.
 * When time runs out, it clears the player's boostSpeed, hides the fill, restarts the timer, and
 * hides the holder once no boosters remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedbootCooldown : MonoBehaviour
{
    public SpeedbootBooster booster;
    public float cooldownTime;
    public float cooltime;
    public GameObject holder;
    public Image cooldownEffect;
    public PlayerController player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        cooldownTime = booster.coolDownTime;
        cooltime = cooldownTime;
    }

    // Update is called once per frame
    void Update()
    {
        CoolDownTimer();
    }

    void CoolDownTimer()
    {
        cooltime -= Time.deltaTime;
        // The fill is the remaining fraction: coolDownTime 10 with 4 seconds left gives 0.4.
        cooldownEffect.fillAmount = cooltime / cooldownTime * 1f;
        if (cooltime <= 0) 
        {
            player.boostSpeed = 0;
            cooldownEffect.gameObject.SetActive(false);
            cooltime = booster.coolDownTime;
            if (booster.boosterAmount <= 0) 
            {
                holder.SetActive(false);
            }
        }    
    }
}
