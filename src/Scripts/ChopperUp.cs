/*
 * Flies a chopper upward and stops the Chopper sound once it is above y 1. Above y 11 it freezes
 * the whole game with timeScale 0 and disables itself.
 */
using UnityEngine;

public class ChopperUp : MonoBehaviour
{

    public int chopperSpeed = 5;

    public Animator chopperAnim;

    void Update()
    {
        chopperAnim.SetTrigger("SparksOn");
        transform.Translate(Vector3.up * chopperSpeed * Time.deltaTime);
        if (transform.position.y > 11)
        {
            chopperSpeed = 0;
            Time.timeScale = 0;
            this.GetComponent<ChopperUp>().enabled = false;
        }

        if (transform.position.y > 1)
        {
            AudioManager._instance.StopSound("Chopper");
        }
    }
}
