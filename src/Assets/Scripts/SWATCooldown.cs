/*
 * Runs the cooldown after a SWAT booster is used. While it updates, it fires a rocket from a
 * random launch point every 0.6 seconds and drains a radial fill image. When the timer runs out it
 * hides the fill image, rearms the timer from the booster and hides the holder once no boosters
 * remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class SWATCooldown : MonoBehaviour
{
    public SWATBooster booster;
    public float cooldownTime;
    public float cooltime;
    public GameObject holder;
    public Image cooldownEffect;

    public Transform[] launchPoints;
    public GameObject rocketPrefab;
    private float fireRate = 0.6f;
    public float rocketLaunchTime;


    void Start()
    {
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
        // rocketLaunchTime starts at zero, so the first Update fires a rocket at once.
        if(Time.time > rocketLaunchTime)
        {
            LaunchRocket();
        }

        cooltime -= Time.deltaTime;
        cooldownEffect.fillAmount = cooltime / cooldownTime * 1;

        if (cooltime <= 0)
        {
            cooldownEffect.gameObject.SetActive(false);
            cooltime = booster.cooldownTime;

            if(booster.boosterAmount <= 0)
            {
                holder.SetActive(false);
            }
        }
    }

    void LaunchRocket()
    {
        rocketLaunchTime = Time.time + fireRate;

        GameObject rocket = Instantiate(rocketPrefab, launchPoints[Random.Range(0, launchPoints.Length)].position, Quaternion.Euler(0, 0, -30));
    }
}
