/*
 * Passes text to a ShowTip method on the current Android activity, reached through UnityPlayer's
 * static currentActivity field.
 */
namespace BelteLio.Ads
{
    using UnityEngine;

    public static class BelteLioTools
    {
        public static void ShowTip(string text)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            activity.Call("ShowTip", text);
        }
    }
}
