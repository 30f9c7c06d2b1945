/*
 * A component whose only state is a public health value.
 */
using UnityEngine;

public class IronSuit : MonoBehaviour
{
    public float health;
}
