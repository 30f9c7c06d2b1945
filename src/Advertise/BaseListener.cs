/*
 * Turns an ad event into one of five callbacks, chosen only by eventName; adtype and paramString
 * are ignored. ListenerProxy forwards Java events here, and onEvent is virtual, so a subclass can
 * replace the mapping.
 */
namespace BelteLio.Ads
{
    using System;

    public class BaseListener
    {
        public Action ErrorCallBack;

        public Action CloseCallBack;

        public Action FinishedCallBack;

        public Action SucessCallBack;

        public Action FailedCallBack;

        public virtual void onEvent(string adtype, string eventName, string paramString)
        {
            Action callBack = null;
            // Matching is exact and case-sensitive: "FAILED" runs ErrorCallBack, "Failed" runs
            // FailedCallBack, and "Sucess" matches only this spelling.
            switch (eventName)
            {
                case "FAILED":
                    callBack = ErrorCallBack;
                    break;
                case "CLOSE":
                    callBack = CloseCallBack;
                    break;
                case "FINISHED":
                    callBack = FinishedCallBack;
                    break;
                case "Sucess":
                    callBack = SucessCallBack;
                    break;
                case "Failed":
                    callBack = FailedCallBack;
                    break;
            }
            // An unknown event name, or a callback that was never assigned, leaves callBack null
            // and nothing runs.
            if (callBack != null)
            {
                callBack();
            }
        }
    }
}
