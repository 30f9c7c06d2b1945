/*
 * Stands in for the Java interface com.beltelio.ads.AdsListener and passes every onEvent call
 * unchanged to the wrapped BaseListener. A null listener makes each onEvent throw.
 */
namespace BelteLio.Ads
{
    using UnityEngine;

    public class ListenerProxy : AndroidJavaProxy
    {
        BaseListener listener;

        public ListenerProxy(BaseListener listener) : base("com.beltelio.ads.AdsListener")
        {
            this.listener = listener;
        }

        public void onEvent(string adtype, string eventName, string paramString)
        {
            listener.onEvent(adtype, eventName, paramString);
        }
    }
}
