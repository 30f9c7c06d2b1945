/*
 * Plays a screen flash, spawns a short-lived effect and removes itself. Start must find the object
 * tagged "Blindflash" before Flash is called, because Flash uses the animator found there.
 */
using UnityEngine;

public class Flashbomb : MonoBehaviour
{
    public GameObject blindflash;
    public Animator blindflashAnimator;

    public GameObject flashbombEffectPrefab;
    public Transform flashbombEffectPosition;

    void Start()
    {
        blindflash = GameObject.FindGameObjectWithTag("Blindflash").gameObject;
        blindflashAnimator = blindflash.GetComponent<Animator>();
    }

    public void Flash()
    {
        blindflashAnimator.SetTrigger("Flash");
        // The effect is destroyed after 2.3 s and this bomb after 2.5 s, so the bomb outlasts its
        // effect by 0.2 s.
        Destroy(Instantiate(flashbombEffectPrefab, flashbombEffectPosition.position, Quaternion.identity), 2.3f);
        Destroy(gameObject, 2.5f);
    }
}
