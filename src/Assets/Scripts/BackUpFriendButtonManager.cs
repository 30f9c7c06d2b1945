/*
 * Holds a public array of Friend references and has no methods.
 */
using UnityEngine;

public class BackUpFriendButtonManager : MonoBehaviour
{
    public Friend[] friends;
}
