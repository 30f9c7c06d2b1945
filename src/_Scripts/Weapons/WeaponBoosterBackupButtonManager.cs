/*
 * Shows one panel and its active-state button at a time: the pair at the index equal to id is
 * shown and every other pair is hidden. Start shows the first pair.
 */
using UnityEngine;

public class WeaponBoosterBackupButtonManager : MonoBehaviour
{
    [System.Serializable]
    public struct PanelItems
    {
        public GameObject panel;
        public GameObject activeStateButton;
    }
    public PanelItems[] panelItems;

    // Start is called before the first frame update
    void Start()
    {
        SelectPanel(0);
    }
    public void SelectPanel(int id)
    {
        // An id outside the array hides all panels.
        for(int i = 0; i < panelItems.Length; i++)
        {
            if(i == id)
            {
                panelItems[i].panel.SetActive(true);
                panelItems[i].activeStateButton.SetActive(true);
            }
            else
            {
                panelItems[i].panel.SetActive(false);
                panelItems[i].activeStateButton.SetActive(false);
            }
        }
    }
}
