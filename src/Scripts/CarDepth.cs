using UnityEngine;

public class CarDepth : MonoBehaviour
{

    public GameObject player;

    public UnityEngine.Rendering.SortingGroup sortingGroup;

    /// <summary>
    /// Keeps the car's sorting order one step from the player's, based on which is higher. Equal y
    /// leaves it unchanged.
    /// </summary>
    void Update()
    {
        if (transform.position.y > player.transform.position.y)
        {
            //make car render in FRONT of player
            sortingGroup.sortingOrder = player.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder - 1;
        }
        else if (transform.position.y < player.transform.position.y)
        {
            //make car render BEHIND the player
            sortingGroup.sortingOrder = player.GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder + 1;
        }
    }
}
