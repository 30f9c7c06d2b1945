/*
 * Holds a booster slot's UI references and id, and on click passes itself to
 * TestBoosterManager.Instance.SelectBooserSlot.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterSlotItem : MonoBehaviour
{
    public GameObject boosterSlot;
    public Image boosterImage;
    public Text amountTXT;
    public int id;

    public void BoosterSlotOnClick()
    {
        TestBoosterManager.Instance.SelectBooserSlot(this);
    }

}
