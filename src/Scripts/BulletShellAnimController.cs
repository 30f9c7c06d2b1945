/*
 * Picks one of two shell-ejection animations at random when the shell is created.
 */
using UnityEngine;

public class BulletShellAnimController : MonoBehaviour
{
    public Animator bulletShellAnim;

    private int randomNumber;

    private void Awake()
    {
        // The integer Random.Range excludes its maximum, so this yields 0 or 1 with about equal
        // chance.
        randomNumber = Random.Range(0, 2);

        if (randomNumber == 0)
        {
            bulletShellAnim.SetTrigger("BulletAnimRight1");
        }
        else if (randomNumber == 1)
        {
            bulletShellAnim.SetTrigger("BulletAnimRight2");
        }


    }
}
