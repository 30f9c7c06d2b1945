using UnityEngine;

public class BoosterDeActivate : MonoBehaviour
{
    public string key;

    // Start is called before the first frame update
    void Start()
    {
        // A missing key reads as 0, which also hides the object.
        if(PlayerPrefs.GetInt(key) <= 0)
            gameObject.SetActive(false);
    }
}
