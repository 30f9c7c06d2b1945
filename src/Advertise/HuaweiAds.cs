/*
 * Supplies the pay behaviour for one Android backend: a private listener subtype receives pay
 * events from Java and routes them to C# actions. A purchase stores its success and failure
 * actions on that listener after doPay is requested. A CheckPay event turns its dash-separated
 * data into a queued AdsManager callback, so the offline-check handler runs later from
 * AdsManager.Update. The twelve PayLevel overrides only replace the amount, description and title
 * strings.
 */
using System;
using UnityEngine;
namespace BelteLio.Ads
{
    public class HuaweiAds : BaseAds
    {
        protected override BaseListener CreatePayListener()
        {
            // Because PayListener is built through this factory, returning _PayListener here is
            // what makes the casts in SetPayCallBack and SetCheckPayOffine valid.
            return new _PayListener();
        }
        protected override void SetPayCallBack(Action scucesCallBack, Action failedCallBack)
        {
            ((_PayListener)PayListener).SetCallBack(scucesCallBack, failedCallBack);
        }

        public override void SetCheckPayOffine(Action<string[]> callBack)
        {
            ((_PayListener)PayListener).SetCheckCallBack(callBack);
        }

        public override void PayLevel_1(Action scucesCallBack, Action failedCallBack)
        {
            // These titles are the same strings as the keys of AdsManager.PayID.
            // AdsManager.CheckPay uses those keys to decide what to grant, so keep the two lists
            // in step.
            Pay("10.00", "购买金币", "14000金币", scucesCallBack, failedCallBack);
        }

        public override void PayLevel_2(Action scucesCallBack, Action failedCallBack)
        {
            Pay("20.00", "购买金币", "20000金币", scucesCallBack, failedCallBack);
        }

        public override void PayLevel_3(Action scucesCallBack, Action failedCallBack)
        {
            Pay("50.00", "购买金币", "55000金币", scucesCallBack, failedCallBack);
        }

        public override void PayLevel_4(Action scucesCallBack, Action failedCallBack)
        {
            Pay("100.00", "购买金币", "120000金币", scucesCallBack, failedCallBack);
        }

        public override void PayLevel_5(Action scucesCallBack, Action failedCallBack)
        {
            Pay("200.00", "购买金币", "260000金币", scucesCallBack, failedCallBack);
        }

        public override void PayLevel_6(Action scucesCallBack, Action failedCallBack)
        {
            Pay("500.00", "购买金币", "700000金币", scucesCallBack, failedCallBack);
        }

        public override void PayLevel_7(Action scucesCallBack, Action failedCallBack)
        {
            Pay("10.00", "购买现金", "14现金", scucesCallBack, failedCallBack);
        }

        public override void PayLevel_8(Action scucesCallBack, Action failedCallBack)
        {
            Pay("20.00", "购买现金", "20现金", scucesCallBack, failedCallBack);
        }

        public override void PayLevel_9(Action scucesCallBack, Action failedCallBack)
        {
            Pay("50.00", "购买现金", "55现金", scucesCallBack, failedCallBack);
        }

        public override void PayLevel_10(Action scucesCallBack, Action failedCallBack)
        {
            Pay("100.00", "购买现金", "120现金", scucesCallBack, failedCallBack);
        }

        public override void PayLevel_11(Action scucesCallBack, Action failedCallBack)
        {
            Pay("200.00", "购买现金", "260现金", scucesCallBack, failedCallBack);
        }

        public override void PayLevel_12(Action scucesCallBack, Action failedCallBack)
        {
            Pay("500.00", "购买现金", "700现金", scucesCallBack, failedCallBack);
        }

        public override void ExitGame()
        {
            base.ExitGame();
        }

        public override void GetOrderDetail()
        {
            // AdsManager.Start calls this after SetCheckPayOffine, so the check callback is
            // already stored when CheckPay events follow.
            activy.Call("GetOrderDetail");
        }

        private class _PayListener : BaseListener
        {
            /// <summary>
            /// Only the latest pair from SetCallBack is held, and neither is cleared after an event
            /// fires.
            /// </summary>
            Action scucesCallBack;
            Action failedCallBack;

            Action<string[]> checkCallBack;

            public void SetCheckCallBack(Action<string[]> checkCallBack)
            {
                this.checkCallBack = checkCallBack;
            }
            public void SetCallBack(Action scucesCallBack, Action failedCallBack)
            {
                this.scucesCallBack = scucesCallBack;
                this.failedCallBack = failedCallBack;
            }

            public override void onEvent(string adtype, string eventName, string paramString)
            {

                // The adtype argument is unused, and an event whose callback is null is ignored.
                if (eventName == "Sucess" && scucesCallBack != null)
                {
                    scucesCallBack();
                }
                else if (eventName == "Failed" && failedCallBack != null)
                {
                    failedCallBack();
                }
                else if (eventName == "CheckPay")
                {
                    // Example: a paramString of "a-b-c" yields three fields; AdsManager.CheckPay
                    // reads the third one.
                    string[] data = paramString.Split('-');
                    // Registering a closure and queueing its id defers the work to
                    // AdsManager.Update. checkCallBack is read when the closure runs, not when the
                    // event arrives.
                    int id = AdsManager.Instance.CreateCallBackID(()=>{
                        if(checkCallBack!=null){
                            checkCallBack(data);
                        }
                    });
                    AdsManager.Instance.commonds.Enqueue(id);
                }
            }
        }
    }
}
