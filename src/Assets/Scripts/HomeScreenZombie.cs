/*
 * A decorative zombie that plays a rise sound and, after 2.8 seconds, a breathing sound every 5
 * seconds. It walks right once timerToSpawn runs out and destroys itself when timerToDestroy runs
 * out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeScreenZombie : MonoBehaviour
{
    public AudioSource audioSource;

    public float timerToSpawn = 3.2f;
    public float timerToDestroy = 60f;
    // Start is called before the first frame update
    void Start()
    {
        PlaySound("ZombieRise");
        StartCoroutine(StartZombieBreathing());
    }

    void InvokeBreathing()
    {
        PlaySound("ZombieBreathe2");
    }

    IEnumerator StartZombieBreathing()
    {
        yield return new WaitForSeconds(2.8f);
        InvokeRepeating("InvokeBreathing", 0, 5f);
    }
    // Update is called once per frame
    void Update()
    {
        // Both timers count down to zero or just below and then stop, which keeps the walking and
        // destroy checks true from then on.
        if (timerToSpawn > 0)
        {
            timerToSpawn -= Time.deltaTime;
        }
        if(timerToDestroy > 0)
        {
            timerToDestroy -= Time.deltaTime;
        }
        if (timerToSpawn <= 0)
        {
            transform.Translate(Vector3.right * 1f * Time.deltaTime);
        }
        if(timerToDestroy <= 0)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Looks up the clip by name in AudioManager's sound list and plays it on this zombie's own
    /// source at a fixed low volume.
    /// </summary>
    void PlaySound(string name)
    {
        Sound s = System.Array.Find(AudioManager._instance.sounds, sound => sound.name == name);
        
        audioSource.clip = s.clip;
        audioSource.volume = 0.05f;
        audioSource.Play();
    }
}
