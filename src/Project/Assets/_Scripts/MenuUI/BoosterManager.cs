/*
 * Tracks which of three booster slots is being edited through key, which the three select methods
 * set. Back reads all three saved slot values from PlayerPrefs and shows only the object in the
 * chosen slot's array whose index equals that slot's value. Start resets all three saved values to
 * -1.
 */
using UnityEngine;

public class BoosterManager : MonoBehaviour
{
    public int boosterSlot1;
    public int boosterSlot2;
    public int boosterSlot3;
    public GameObject[] booster1, booster2, booster3;
    public string key;

    // Start is called before the first frame update
    void Start()
    {
        // -1 matches no index, so a Back call after Start hides every object in the chosen array
        // until a non-negative value is stored under that key.
        PlayerPrefs.SetInt("BoosterSlot1", -1);
        PlayerPrefs.SetInt("BoosterSlot2", -1);
        PlayerPrefs.SetInt("BoosterSlot3", -1);
    }

    public void Back()
    {
        boosterSlot1 = PlayerPrefs.GetInt("BoosterSlot1");
        boosterSlot2 = PlayerPrefs.GetInt("BoosterSlot2");
        boosterSlot3 = PlayerPrefs.GetInt("BoosterSlot3");

        // If key was never set by a select method, the default case runs and nothing changes.
        switch (key)
        {
            case "BoosterSlot1":
                for (int i = 0; i < booster1.Length; i++)
                {
                    if (boosterSlot1 == i)
                        booster1[i].SetActive(true);
                    else
                        booster1[i].SetActive(false);

                }
                break;
            case "BoosterSlot2":
                for (int i = 0; i < booster2.Length; i++)
                {
                    if (boosterSlot2 == i)
                        booster2[i].SetActive(true);
                    else
                        booster2[i].SetActive(false);
                }
                break;
            case "BoosterSlot3":
                for (int i = 0; i < booster3.Length; i++)
                {
                    if (boosterSlot3 == i)
                        booster3[i].SetActive(true);
                    else
                        booster3[i].SetActive(false);
                }
                break;

            default:
                break;
        }
    }
    /// <summary>
    /// One of the three select methods must run before Back, because key decides which array Back
    /// updates.
    /// </summary>
    public void BoosterSelectSlotFirst()
    {
        key = "BoosterSlot1";
    }
    public void BoosterSelectSlotSecond()
    {
        key = "BoosterSlot2";
    }
    public void BoosterSelectSlotThird()
    {
        key = "BoosterSlot3";
    }
}
