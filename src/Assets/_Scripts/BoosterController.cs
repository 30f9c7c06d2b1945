/*
 * On Start, reads which booster is equipped in slot key and how many of it are saved. The holder
 * is hidden when the slot is empty (a negative id) or no units remain. Otherwise only the booster
 * object whose index equals the id is shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BoosterController : MonoBehaviour
{
    public GameObject[] boosters;

    public int selectBooster;

    public int key;

    public int amount;

    public GameObject holder;

    // Start is called before the first frame update

     private void Start(){
       
        selectBooster = Configurations.Instance.equipBoosters[key].boosterID;

        // The amount is looked up only for a non-negative id. A negative id would be out of range
        // in boosterData, and the next check hides the holder anyway.
        if(selectBooster >= 0){
            amount = PlayerPrefs.GetInt(string.Format("BOOSTER_{0}_AMOUNT", Configurations.Instance.boosterData[selectBooster].name), Configurations.Instance.boosterData[selectBooster].amount);
        }
        
        if (selectBooster < 0 || amount < 1){
            holder.SetActive(false);
        }
        else if(selectBooster >= 0 && amount >= 1){
            holder.SetActive(true);
            for (int i = 0; i < boosters.Length; i++)
            {
                if(i == selectBooster){
                    boosters[i].SetActive(true);
                }
                else{
                    boosters[i].SetActive(false);
                }
            }
        }
        
    }
}
