using UnityEngine;
using UnityEngine.UI;

public class TextUI : MonoBehaviour
{
    public Text amountText;
    public string key;
    // Start is called before the first frame update
    void Start()
    {
        // Read every frame, so values saved by other scripts show without notification. A missing
        // key shows 0.
        amountText.text = PlayerPrefs.GetInt(key).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        amountText.text = PlayerPrefs.GetInt(key).ToString();
    }
}
