/*
 * When the object starts, shows two randomly picked sprites in image1 and image2. Depending on
 * suggestType, they are drawn either from the inspector's items array or from the gun images in
 * Configurations.Instance.gunData.
 */
using UnityEngine;
using UnityEngine.UI;

public class Suggestion : MonoBehaviour
{
    public enum SuggestionType
    {
        Boosters,
        Weapons,
    }
    public SuggestionType suggestType;
    public Image image1;
    public Image image2;

    public Sprite[] items;
    // Start is called before the first frame update
    void Start()
    {
        switch (suggestType)
        {
            case SuggestionType.Boosters:
                {
                    // The integer Random.Range excludes its max, so the index can land on any
                    // element of items.
                    var firstIndex = Random.Range(0, items.Length);
                    this.image1.sprite = this.items[firstIndex];

                    var secondIndex = Random.Range(0, this.items.Length);
                    // When both draws land on the same index, the second is set to index 5 rather
                    // than drawn again.
                    if (secondIndex == firstIndex)
                        secondIndex = 5;

                    this.image2.sprite = this.items[secondIndex];
                }
                break;
            case SuggestionType.Weapons:
                {
                    var firstIndex = Random.Range(0, Configurations.Instance.gunData.Length);
                    this.image1.sprite = Configurations.Instance.gunData[firstIndex].gunImage;

                    var secondIndex = Random.Range(0, Configurations.Instance.gunData.Length);
                    // The same fallback applies to gun images: a repeated index is replaced by
                    // index 5.
                    if (secondIndex == firstIndex)
                        secondIndex = 5;

                    this.image2.sprite = Configurations.Instance.gunData[secondIndex].gunImage;
                }
                break;
        }
    }
}
