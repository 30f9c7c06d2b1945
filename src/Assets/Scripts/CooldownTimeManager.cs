/*
 * Saves the current local time to PlayerPrefs under saveLocation and reports the seconds elapsed
 * since that save. With nothing saved, the default "1" parses to a date near year one, so the
 * elapsed time is huge.
 */
using UnityEngine;

public class CooldownTimeManager : MonoBehaviour
{
    private System.DateTime currentDate;

    public string saveLocation;

    public float CheckDate()
    {
        currentDate = System.DateTime.Now;

        var oldDate = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString(saveLocation, "1")));

        return (float)currentDate.Subtract(oldDate).TotalSeconds;
    }

    public void SaveDate()
    {
        var today = System.DateTime.Now;

        PlayerPrefs.SetString(saveLocation, today.ToBinary().ToString());
    }
}
