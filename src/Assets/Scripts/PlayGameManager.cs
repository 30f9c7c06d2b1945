/*
 * Empty MonoBehaviour; attaching it adds no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayGameManager : MonoBehaviour
{

}
