/*
 * Runs one friend's cooldown and the buttons that go with it. Start rebuilds the time left from a
 * saved flag and the amount returned by cooldownTimeManager.CheckDate. Update then counts it down
 * each frame and shows it as hours, minutes and seconds. While the cooldown runs, the speed-up
 * controls are shown; once it ends, the select button is shown. The selected friend is stored
 * under the "FriendSlot" key, and SelectFriend updates every Friend in
 * friendButtonManager.friends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Friend : MonoBehaviour
{
    public CooldownTimeManager cooldownTimeManager;
    public BackUpFriendButtonManager friendButtonManager;

    public float maxCooldownTime;
    public float remainingCooldownTime;
    public bool timerRun;

    public int speedupCost;
    public Text speedupCostTextDisplay;

    public bool resetCooldownTimer;

    public GameObject cooldownEffectImage;

    public GameObject selectedButton;
    public GameObject selectButton;
    public GameObject speedupButton;
    public GameObject speedupAmountObject;

    public Text cooldownTimeDisplayTextHrs;
    public Text cooldownTimeDisplayTextMins;
    public Text cooldownTimeDisplayTextSecs;

    public float cooldownTimeHrs;
    public float cooldownTimeMins;
    public float cooldownTimeSecs;


    public string friendName;

    /// <summary>
    /// PlayerPrefs key for this friend's flag: 0 means the cooldown was reset, 1 means it was ended
    /// with SpeedUP.
    /// </summary>
    public string cooldownCheckSaveLocation;

    void Start()
    {
        speedupCostTextDisplay.text = speedupCost.ToString();

        // Saves the current date and clears the flag, so the full cooldown starts again from now.
        if (resetCooldownTimer)
        {
            cooldownTimeManager.SaveDate();
            PlayerPrefs.SetInt(cooldownCheckSaveLocation, 0);
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so a friend with no saved flag starts
        // from maxCooldownTime. Any other value keeps the serialized remainingCooldownTime.
        if (PlayerPrefs.GetInt(cooldownCheckSaveLocation) == 0)
        {
            remainingCooldownTime = maxCooldownTime;
        }
        
        else if (PlayerPrefs.GetInt(cooldownCheckSaveLocation) == 1)
        {
            remainingCooldownTime = 0;
        }

        // For example, with maxCooldownTime 3600 and CheckDate returning 1000, 2600 remains. The
        // result can go below zero, and the rest of the code treats that the same as zero.
        remainingCooldownTime -= cooldownTimeManager.CheckDate();

        if (remainingCooldownTime > 0)
        {
            timerRun = true;
        }

        if (remainingCooldownTime <= 0)
        {
            cooldownEffectImage.SetActive(false);
            speedupAmountObject.SetActive(false);
            speedupButton.SetActive(false);
            selectButton.SetActive(true);
        }

        else if (remainingCooldownTime > 0)
        {
            cooldownEffectImage.SetActive(true);
            speedupAmountObject.SetActive(true);
            speedupButton.SetActive(true);
            selectButton.SetActive(false);
        }

        // Checked after the cooldown branch so the selected friend always shows "selected" rather
        // than the select button.
        if (PlayerPrefs.GetString("FriendSlot") == friendName)
        {
            selectedButton.SetActive(true);
            selectButton.SetActive(false);
        }

        else
        {
            selectedButton.SetActive(false);
            selectButton.SetActive(remainingCooldownTime <= 0);
        }
    }


    /// <summary>
    /// On the first enable Unity calls this before Start, so it works with the serialized
    /// remainingCooldownTime until Start has loaded the saved state. Later enables reuse the value
    /// in memory without reading PlayerPrefs again.
    /// </summary>
    void OnEnable()
    {
        if (remainingCooldownTime > 0)
        {
            timerRun = true;
        }

        if (remainingCooldownTime <= 0)
        {
            cooldownEffectImage.SetActive(false);
            speedupAmountObject.SetActive(false);
            speedupButton.SetActive(false);
            selectButton.SetActive(true);
        }

        else if (remainingCooldownTime > 0)
        {
            cooldownEffectImage.SetActive(true);
            speedupAmountObject.SetActive(true);
            speedupButton.SetActive(true);
            selectButton.SetActive(false);
        }

        if (PlayerPrefs.GetString("FriendSlot") == friendName)
        {
            selectedButton.SetActive(true);
            selectButton.SetActive(false);
        }

        else
        {
            selectedButton.SetActive(false);
            selectButton.SetActive(remainingCooldownTime <= 0);
        }
    }

    void Update()
    {
        if (timerRun)
        {
            remainingCooldownTime -= Time.deltaTime;
        }


        // This runs every frame once the cooldown is over. The select button is shown only when
        // this friend is not the selected one.
        if (remainingCooldownTime <= 0)
        {
            timerRun = false;
            speedupAmountObject.SetActive(false);
            speedupButton.SetActive(false);
            cooldownEffectImage.SetActive(false);
            selectButton.SetActive(!selectedButton.activeSelf);
        }

        DisplayCooldownTime();
    }

    public void SpeedUP()
    {
        // A friend with speedupCost 50 and 40 cash gets only the log message; the cost can be paid
        // when cash is exactly equal to it.
        if (speedupCost <= PlayerData.Instance.playerCash)
        {
            remainingCooldownTime = 0;
            // Saving flag 1 makes the next Start begin from zero instead of maxCooldownTime.
            PlayerPrefs.SetInt(cooldownCheckSaveLocation, 1);

            cooldownEffectImage.SetActive(false);
            speedupButton.SetActive(false);
            // This shows the select button even for the selected friend, and Update hides it again
            // on the next frame. Update also hides speedupAmountObject, which is not hidden here.
            selectButton.SetActive(true);

            PlayerData.Instance.playerCash -= speedupCost;
            PlayerPrefs.SetInt("PlayerCash", PlayerData.Instance.playerCash);
        }

        else
        {
            Debug.Log("You do not have enough cash");
        }
    }

    public void SelectFriend()
    {
        // Only one name is stored, so choosing a friend replaces the previous choice.
        PlayerPrefs.SetString("FriendSlot", friendName);

        // Friends are matched by name, so two friends with the same name would both show as
        // selected.
        foreach (Friend friend in friendButtonManager.friends)
        {
            if (friend.friendName == friendName)
            {
                friend.selectedButton.SetActive(true);
                friend.selectButton.SetActive(false);
            }
            else if (friend.friendName != friendName)
            {
                friend.selectedButton.SetActive(false);
                // A friend that is not selected gets its select button only if its cooldown is
                // over.
                friend.selectButton.SetActive(friend.remainingCooldownTime <= 0);
            }
        }
    }

    void DisplayCooldownTime()
    {
        // Only the Hours, Minutes and Seconds parts are used, so days are dropped and the seconds
        // are whole. For example, 3725.4 s shows "1h", "2m" and "5s".
        TimeSpan displayTime = TimeSpan.FromSeconds(remainingCooldownTime);

        cooldownTimeHrs = displayTime.Hours;
        cooldownTimeMins = displayTime.Minutes;
        cooldownTimeSecs = displayTime.Seconds;

        // Each part is hidden when it is zero, so 3605 s shows "1h" and "5s" with no minutes. A
        // negative value gives negative parts, so all three are hidden.
        if (cooldownTimeHrs > 0)
        {
            cooldownTimeDisplayTextHrs.text = cooldownTimeHrs.ToString() + "h";
            cooldownTimeDisplayTextHrs.gameObject.SetActive(true);
        }

        else
        {
            cooldownTimeDisplayTextHrs.gameObject.SetActive(false);
        }


        if (cooldownTimeMins > 0)
        {
            cooldownTimeDisplayTextMins.text = cooldownTimeMins.ToString() + "m";
            cooldownTimeDisplayTextMins.gameObject.SetActive(true);
        }

        else
        {
            cooldownTimeDisplayTextMins.gameObject.SetActive(false);
        }


        if (cooldownTimeSecs > 0)
        {
            cooldownTimeDisplayTextSecs.text = cooldownTimeSecs.ToString() + "s";
            cooldownTimeDisplayTextSecs.gameObject.SetActive(true);
        }
        
        else
        {
            cooldownTimeDisplayTextSecs.gameObject.SetActive(false);
        }
    }
}
