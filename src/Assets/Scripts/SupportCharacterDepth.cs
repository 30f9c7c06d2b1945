/*
 * Keeps this character's sorting order one above the player's when it stands lower on screen, and
 * one below when it stands higher, so the lower figure draws in front.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class SupportCharacterDepth : MonoBehaviour
{
    public GameObject player;
    public SortingGroup supportCharacterSortingGroup;
    public Transform playerTransform;
    public SortingGroup playerSortingGroup;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerTransform = player.transform;
        playerSortingGroup = player.GetComponent<SortingGroup>();
    }
    private void Update()
    {
        // When both y values are equal, the previous order stays in place.
        if (transform.position.y < playerTransform.position.y) 
        {
            supportCharacterSortingGroup.sortingOrder = playerSortingGroup.sortingOrder + 1;
        }
        else if (transform.position.y > playerTransform.position.y)
        {
            supportCharacterSortingGroup.sortingOrder = playerSortingGroup.sortingOrder - 1;
        }
    }
}
