/*
 * Shows the weather object when WeatherSettings is 0, which is also the PlayerPrefs default, hides
 * it when the setting is 1, and leaves it unchanged otherwise.
 */
using UnityEngine;

public class Weather : MonoBehaviour
{
    public GameObject weatherGameObject;
    public int weatherSettings;
    // Start is called before the first frame update
    void Start()
    {
        weatherSettings = PlayerPrefs.GetInt("WeatherSettings");
        if(weatherSettings == 0)
        {
            weatherGameObject.SetActive(true);
        }
        else if(weatherSettings == 1)
        {
            weatherGameObject.SetActive(false);
        }

    }

}
