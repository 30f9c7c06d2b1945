/*
 * Turns an animator trigger into a timed hit: once the parameter reads true it is reset and the
 * collider is enabled until length passes. Disabling the component disables the collider.
 */
using UnityEngine;

public class Clip : MonoBehaviour
{
    public Animator animator;
    public string parameter;
    public Collider2D hit;
    public float length;
    float end;

    void Update()
    {
        if (hit.enabled)
        {
            hit.enabled = Time.time < end;
        }
        else if (animator.GetBool(parameter))
        {
            animator.ResetTrigger(parameter);
            hit.enabled = true;
            end = Time.time + length;
        }
    }

    void OnDisable()
    {
        hit.enabled = false;
    }
}
