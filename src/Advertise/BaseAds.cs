/*
 * Wraps the current Android activity of the Unity player so that C# code can drive payment,
 * banner, interstitial, rewarded-video and full-screen video features by name through
 * AndroidJavaObject.Call. Each feature follows the same pattern. Create hands the Java side a
 * ListenerProxy around a lazily built BaseListener. Load and Show put C# actions on that listener
 * around their Java calls. The Is*Loaded properties ask Java directly. Subclasses choose the
 * listener types through the virtual factory methods, and decide where pay results go by
 * implementing SetPayCallBack.
 */
namespace BelteLio.Ads
{
    using UnityEngine;
    using System;

    /// <summary>
    /// SetPayCallBack is the only abstract member; every other member has a usable default that
    /// subclasses may override.
    /// </summary>
    public abstract class BaseAds
    {
        /// <summary>
        /// Used only in the constructor, to read the static currentActivity field of the
        /// UnityPlayer class.
        /// </summary>
        AndroidJavaClass jc;

        /// <summary>
        /// Every Java call in this class, and in HuaweiAds, goes through this object.
        /// </summary>
        public AndroidJavaObject activy;

        public BaseAds()
        {
            // The activity is read once here and reused for the object's whole life, so an
            // instance can only be built where the Unity Android player class exists.
            jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activy = jc.GetStatic<AndroidJavaObject>("currentActivity");
        }

        #region 支付
        /// <summary>
        /// Built on first access to PayListener, then shared by CreatePay and every pay request.
        /// </summary>
        BaseListener _payListener;
        public BaseListener PayListener
        {
            get
            {
                // Creating lazily keeps the virtual CreatePayListener call out of the constructor,
                // so a subclass override runs on a fully constructed subclass.
                if (_payListener == null)
                {
                    _payListener = CreatePayListener();
                }
                return _payListener;
            }
        }
        /// <summary>
        /// HuaweiAds overrides this to return its own listener type and later casts PayListener
        /// back to that type, so the two must stay matched.
        /// </summary>
        protected virtual BaseListener CreatePayListener()
        {
            return new BaseListener();
        }

        public void CreatePay()
        {
            // The proxy is built around the same PayListener instance that SetPayCallBack later
            // fills, because PayListener is only created once.
            activy.Call("CreatePay", new ListenerProxy(PayListener));
        }

        /// <summary>
        /// Called by Pay right after the Java doPay call; implementations decide where the success
        /// and failure actions are kept.
        /// </summary>
        protected abstract void SetPayCallBack(Action scucesCallBack, Action failedCallBack);

        /// <summary>
        /// Does nothing by default; an override keeps the callback, which receives an array of
        /// strings from offline pay checks.
        /// </summary>
        public virtual void SetCheckPayOffine(Action<string[]> callBack)
        {
        }

        /// <summary>
        /// Shared by every PayLevel method: amount, desc and title go to Java as strings in that
        /// order, then the callbacks are handed to SetPayCallBack.
        /// </summary>
        protected void Pay(string amount, string desc, string title, Action scucesCallBack, Action failedCallBack)
        {
            activy.Call("doPay", amount, desc, title);
            // Runs after doPay returns, so with HuaweiAds each purchase replaces the previous
            // purchase's pair of actions.
            SetPayCallBack(scucesCallBack, failedCallBack);
        }

        /// <summary>
        /// 购买金币包
        /// </summary>
        public virtual void PayLevel_1(Action scucesCallBack, Action failedCallBack)
        {
            // The PayLevel methods differ only in their three strings; HuaweiAds overrides all
            // twelve to change them.
            Pay("200", "金币获取", "1600金币", scucesCallBack, failedCallBack);
        }

        /// <summary>
        /// 购买金币包
        /// </summary>
        public virtual void PayLevel_2(Action scucesCallBack, Action failedCallBack)
        {
            Pay("600", "金币获取", "5200金币", scucesCallBack, failedCallBack);
        }

        /// <summary>
        /// 购买金币包
        /// </summary>
        public virtual void PayLevel_3(Action scucesCallBack, Action failedCallBack)
        {
            Pay("1000", "金币获取", "9200金币", scucesCallBack, failedCallBack);
        }

        /// <summary>
        /// 购买金币包
        /// </summary>
        public virtual void PayLevel_4(Action scucesCallBack, Action failedCallBack)
        {
            Pay("1800", "金币获取", "17000金币", scucesCallBack, failedCallBack);
        }

        /// <summary>
        /// 购买金币包
        /// </summary>
        public virtual void PayLevel_5(Action scucesCallBack, Action failedCallBack)
        {
            Pay("3000", "金币获取", "30000金币", scucesCallBack, failedCallBack);
        }

        /// <summary>
        /// 购买金币包
        /// </summary>
        public virtual void PayLevel_6(Action scucesCallBack, Action failedCallBack)
        {
            Pay("5000", "金币获取", "53000金币", scucesCallBack, failedCallBack);
        }
        /// <summary>
        /// 购买皮肤1
        /// </summary>
        public virtual void PayLevel_7(Action scucesCallBack, Action failedCallBack)
        {
            Pay("100", "皮肤获取", "小刀皮肤1", scucesCallBack, failedCallBack);
        }

        /// <summary>
        /// 购买皮肤2
        /// </summary>
        public virtual void PayLevel_8(Action scucesCallBack, Action failedCallBack)
        {
            Pay("100", "皮肤获取", "小刀皮肤2", scucesCallBack, failedCallBack);
        }

        /// <summary>
        /// 购买皮肤3
        /// </summary>
        public virtual void PayLevel_9(Action scucesCallBack, Action failedCallBack)
        {
            Pay("100", "皮肤获取", "小刀皮肤3", scucesCallBack, failedCallBack);
        }

        /// <summary>
        /// 购买商品10
        /// </summary>
        public virtual void PayLevel_10(Action scucesCallBack, Action failedCallBack)
        {
            Pay("1", "商品描述10", "商品名称10", scucesCallBack, failedCallBack);
        }

        /// <summary>
        /// 购买商品11
        /// </summary>
        public virtual void PayLevel_11(Action scucesCallBack, Action failedCallBack)
        {
            Pay("1", "商品描述11", "商品名称11", scucesCallBack, failedCallBack);
        }

        /// <summary>
        /// 购买商商品12
        /// </summary>
        public virtual void PayLevel_12(Action scucesCallBack, Action failedCallBack)
        {
            // Nothing here records what was bought; granting the item is left to the caller's
            // success action.
            Pay("600", "去广告", "去广告", scucesCallBack, failedCallBack);
        }

        #endregion

        #region 横幅

        /// <summary>
        /// Same lazy pattern as the pay listener, with one listener per ad kind so their callbacks
        /// stay separate.
        /// </summary>
        BaseListener _bannerListener;

        public BaseListener BannerListener
        {
            get
            {
                if (_bannerListener == null)
                {
                    _bannerListener = CreateBannerListener();
                }
                return _bannerListener;
            }
        }

        protected virtual BaseListener CreateBannerListener()
        {
            return new BaseListener();
        }

        public void CreateBanner()
        {
            // Java gets a ListenerProxy around BannerListener, the same object whose callbacks
            // LoadBanner later sets.
            activy.Call("CreateBanner", new ListenerProxy(BannerListener));
        }

        /// <param name="errorCloseCallBack">收到CLOSE或者FAILED事件就发送请求</param>
        /// <param name="closeCallBack">销毁一个banner并调用这个方法后,收到CLOSE事件就发送请求用继续发送请求，为防止重复加载banner广告，该banner加载成功的ONLOAD事件后方可执行此方法</param>
        public virtual void LoadBanner(Action errorCloseCallBack, Action closeCallBack)
        {
            // Each load overwrites the error and close actions, so only the most recent LoadBanner
            // caller's pair remains on the listener.
            BannerListener.ErrorCallBack = errorCloseCallBack;
            BannerListener.CloseCallBack = closeCallBack;
            activy.Call("LoadBanner");
        }

        public virtual void ShowBanner()
        {
            activy.Call("ShowBanner");
        }

        public virtual void CloseBanner()
        {
            activy.Call("CloseBanner");
        }
        #endregion

        #region 插屏区域
        BaseListener _interstitialListener;

        public BaseListener InterstitialListener
        {
            get
            {
                if (_interstitialListener == null)
                {
                    _interstitialListener = CreateInterstitialListener();
                }
                return _interstitialListener;
            }
        }

        protected virtual BaseListener CreateInterstitialListener()
        {
            return new BaseListener();
        }

        public virtual void CreateInterstitial()
        {
            activy.Call("CreateInterstitial", new ListenerProxy(InterstitialListener));
        }

        /// <param name="errorCloseCallBack">收到CLOSE或者FAILED事件就发送请求</param>
        /// <param name="closeCallBack">当关闭广告后发送该请求加载下一条广告</param>
        public virtual void LoadInterstitial(Action errorCloseCallBack, Action closeCallBack)
        {
            // As with banners, a new load replaces the previous error and close actions.
            InterstitialListener.ErrorCallBack = errorCloseCallBack;
            InterstitialListener.CloseCallBack = closeCallBack;
            activy.Call("LoadInterstitial");
        }

        public virtual void ShowInterstitial(Action callBack)
        {
            // The finished action is set before Java is asked to show the ad and is not cleared
            // here, so it stays until the next ShowInterstitial replaces it.
            InterstitialListener.FinishedCallBack = callBack;
            activy.Call("ShowInterstitial");
        }

        public virtual void CloseInterstitial()
        {
            activy.Call("CloseInterstitial");
        }
        #endregion

        #region 视频广告


        public virtual void CreateVideo()
        {
            activy.Call("CreateVideo", new ListenerProxy(VideoListener));
        }

        BaseListener _videoListener;

        public BaseListener VideoListener
        {
            get
            {
                if (_videoListener == null)
                {
                    _videoListener = CreateVideoListenerListener();
                }
                return _videoListener;
            }
        }

        protected virtual BaseListener CreateVideoListenerListener()
        {
            return new BaseListener();
        }

        public virtual void LoadVideo(Action errorCloseCallBack, Action closeCallBack)
        {
            VideoListener.ErrorCallBack = errorCloseCallBack;
            VideoListener.CloseCallBack = closeCallBack;
            activy.Call("LoadVideo");
        }
        public virtual void ShowVideo(Action actionReward, Action failedReward)
        {
            // Reward and failure actions replace those of the previous ShowVideo; AdsManager
            // passes null for both when no reward is wanted, which clears them.
            VideoListener.SucessCallBack = actionReward;
            VideoListener.FailedCallBack = failedReward;
            activy.Call("ShowVideo");
        }

        public virtual void CloseVideo()
        {
            activy.Call("CloseVideo");
        }
        #endregion

        #region 全屏视频广告
        public virtual void CreateFullVideo()
        {
            activy.Call("CreateFullVideo", new ListenerProxy(FullVideoListener));
        }
        BaseListener _fullvideoListener;

        public BaseListener FullVideoListener
        {
            get
            {
                if (_fullvideoListener == null)
                {
                    _fullvideoListener = CreateFullVideoListenerListener();
                }
                return _fullvideoListener;
            }
        }

        protected virtual BaseListener CreateFullVideoListenerListener()
        {
            return new BaseListener();
        }

        public virtual void LoadFullVideo(Action errorCloseCallBack, Action closeCallBack)
        {
            activy.Call("LoadFullVideo");
            FullVideoListener.ErrorCallBack = errorCloseCallBack;
            FullVideoListener.CloseCallBack = closeCallBack;
        }

        public virtual void ShowFullVideo(Action callBack)
        {
            FullVideoListener.FinishedCallBack = callBack;
            activy.Call("ShowFullVideo");
        }

        public virtual void CloseFullVideo()
        {
            activy.Call("CloseFullVideo");
        }


        #endregion

        public bool IsInterstitialLoaded
        {
            get
            {
                // Asks Java synchronously on every read; nothing is cached.
                return activy.Call<bool>("IsInterstitialLoaded");
            }
        }

        public bool IsVideoLoaded
        {
            get
            {
                return activy.Call<bool>("IsVideoLoaded");
            }
        }

        public bool IsFullVideoLoaded
        {
            get
            {
                return activy.Call<bool>("IsFullVideoLoaded");
            }
        }



        public virtual void ExitGame()
        {
            // Like doPay, this Java method name starts lower-case, while the other names called
            // here start upper-case.
            activy.Call("exitGame");
        }

        /// <summary>
        /// SaveSplash, GetOrderDetail and TestPay are empty hooks; HuaweiAds overrides only
        /// GetOrderDetail.
        /// </summary>
        public virtual void SaveSplash(bool isTrue)
        {

        }



        public virtual void GetOrderDetail()
        {

        }

        public virtual void TestPay()
        {

        }
    }
}
