/*
 * At start, activates the support character whose handler name matches the FriendSlot value in
 * PlayerPrefs and deactivates every other entry.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class SupportCharacterHandler
{
    public string name;
    public GameObject selectedCharacterObject;
}
public class SupportCharacterManager : MonoBehaviour
{
    public List<SupportCharacterHandler> supportCharacters;
    public string selectedCharacter;

    private void Start()
    {
        selectedCharacter = PlayerPrefs.GetString("FriendSlot");
        foreach (var item in supportCharacters)
        {
            // A name that matches no entry leaves every character inactive, and duplicate names
            // would all be activated.
            if (item.name == this.selectedCharacter)
            {
                item.selectedCharacterObject.SetActive(true);
            }
            else 
            {
                item.selectedCharacterObject.SetActive(false);
            }
        }
    }
}
