/*
 * Moves an alien along its local down direction at moveSpeed while its Enemy timer is
 * non-negative, and passes the timer to the Animator's "Time" float.
 */
using UnityEngine;

public class MoveAlien : MonoBehaviour
{
    public float moveSpeed;
    public float time;

    public Animator animator;

    void Start()
    {
        time = GetComponent<Enemy>().timer;
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        time = GetComponent<Enemy>().timer;
        animator.SetFloat("Time", time);

        if (time >= 0f)
        {
            transform.Translate(Vector3.up * -moveSpeed * Time.deltaTime);
        }

        // The component disables itself, so Update stops running. It does not restart even if the
        // timer later becomes non-negative.
        if(time < 0f)
        {
            GetComponent<MoveAlien>().enabled = false;
        }
    }
}
