/*
 * Exposes ad and payment features to game code through a MonoBehaviour singleton and turns results
 * from the BaseAds layer into actions run from Update. Each request registers the caller's actions
 * in callBackEvents under fresh integer ids. The lambdas handed to BaseAds only enqueue one id in
 * commonds and drop its partner, and Update later dequeues ids and runs the matching actions. Load
 * requests reschedule themselves through coroutines when an ad fails or closes. Offline pay checks
 * flow from the HuaweiAds listener into CheckPay and AddCash, which add to PlayerPrefs balances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace BelteLio.Ads
{
    public class AdsManager : MonoBehaviour
    {

        /// <summary>
        /// Seconds to wait before reloading a banner after a close event; a banner error retries
        /// after a fixed 1 second instead.
        /// </summary>
        public float delayLoadBannerTime = 40;
        /// <summary>
        /// Pending actions by id; an entry leaves when Update runs it or when the other outcome of
        /// its pair removes it.
        /// </summary>
        private Dictionary<int, Action> callBackEvents = new Dictionary<int, Action>();
        /// <summary>
        /// Maps purchase titles to indices into the levelCash table in AddCash: 0 to 5 are coin
        /// packs and 6 to 11 are cash packs.
        /// </summary>
        public Dictionary<string, int> PayID = new Dictionary<string, int>()
        {
            {"14000金币", 0},
            {"20000金币", 1},
            {"55000金币", 2},
            {"120000金币", 3},
            {"260000金币", 4},
            {"700000金币", 5},
            {"14现金", 6},
            {"20现金", 7},
            {"55现金", 8},
            {"120现金", 9},
            {"260现金", 10},
            {"700现金", 11},
        };
        /// <summary>
        /// Ids whose actions are ready to run; filled by listener-driven lambdas and drained each
        /// frame by Update.
        /// </summary>
        public Queue<int> commonds = new Queue<int>();
        private BaseAds ads;
        /// <summary>
        /// Starts at 0 and only counts up, so the -1 returned for a null action never matches an
        /// entry.
        /// </summary>
        private int id = 0;
        public int CreateID()
        {
            return id++;
        }

        private static AdsManager instance;
        public static AdsManager Instance
        {
            get
            {
                return instance;
            }
            private set
            {
                instance = value;
            }
        }

        public bool IsInterstitialLoaded
        {
            get
            {
                return ads.IsInterstitialLoaded;
            }
        }

        public bool IsVideoLoaded
        {
            get
            {
                return ads.IsVideoLoaded;
            }
        }

        public bool IsFullVideoLoaded
        {
            get
            {
                return ads.IsFullVideoLoaded;
            }
        }

        /// <summary>
        /// A null action is not registered and gets -1. Queueing or removing -1 later does nothing,
        /// so callers can treat a missing action like any other id.
        /// </summary>
        public int CreateCallBackID(Action callBack)
        {
            if (callBack == null)
            {
                return -1;
            }
            else
            {
                int resultID = CreateID();
                callBackEvents.Add(resultID, callBack);
                return resultID;
            }
        }


        private void Awake()
        {
            // Set in Awake so Instance is available before Start creates ads and before pay events
            // can arrive.
            Instance = this;
        }

        // Use this for initialization
        void Start()
        {
            // The backend is fixed here. ads stays null until Start runs, so the Is*Loaded
            // properties and every feature method need Start to have happened.
            ads = new HuaweiAds();

            ads.CreatePay();
            ads.SetCheckPayOffine(CheckPay);
            // Runs in this order so the pay proxy exists and the offline-check handler is
            // installed before order details are requested.
            ads.GetOrderDetail();
        }

        private void Update()
        {
            // The loop rechecks Count, so ids queued while it runs are also handled in the same
            // frame.
            while (commonds.Count > 0)
            {
                int newCommond = commonds.Dequeue();
                // Ids already removed, such as the partner of a fired outcome or -1, are skipped.
                if (callBackEvents.ContainsKey(newCommond))
                {
                    Action callBack = callBackEvents[newCommond];
                    if (callBack != null)
                    {
                        callBack();
                    }
                    // Removal follows the call, so a second queued copy of the same id finds
                    // nothing.
                    callBackEvents.Remove(newCommond);
                }
            }
        }

        /// <summary>
        /// Private copy of the PayLevel_1 logic.
        /// </summary>
        void Pay(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_1(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        #region 支付区域




        /// <summary>
        /// Registers both outcomes, then requests the level. Whichever lambda fires queues its own
        /// id and drops the other, so at most one caller action runs. Example: ids 4 and 5 are
        /// registered; on failure 5 is queued and 4 removed, and Update runs only the failure
        /// action.
        /// </summary>
        public void PayLevel_1(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_1(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        public void PayLevel_2(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_2(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        public void PayLevel_3(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_3(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        public void PayLevel_4(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_4(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        public void PayLevel_5(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_5(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        /// <summary>
        /// Same pairing as PayLevel_1; only the BaseAds level called differs.
        /// </summary>
        public void PayLevel_6(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_6(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        public void PayLevel_7(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_7(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        public void PayLevel_8(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_8(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        public void PayLevel_9(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_9(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        public void PayLevel_10(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_10(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        public void PayLevel_11(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_11(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }

        /// <summary>
        /// Same pairing as PayLevel_1, for the twelfth level.
        /// </summary>
        public void PayLevel_12(Action sucessCallBack, Action failedCallBack)
        {
            int scuessID = CreateCallBackID(sucessCallBack);
            int failedID = CreateCallBackID(failedCallBack);
            ads.PayLevel_12(
                () =>
                {
                    commonds.Enqueue(scuessID);
                    callBackEvents.Remove(failedID);
                },
                () =>
                {
                    commonds.Enqueue(failedID);
                    callBackEvents.Remove(scuessID);
                });
        }
        #endregion

        #region 横幅

        public void CreateBanner()
        {
            ads.CreateBanner();
        }

        /// <summary>
        /// Schedules a banner load after delayLoadBannerTime seconds.
        /// </summary>
        void ReloadBanner()
        {
            WaitForSeconds(delayLoadBannerTime, LoadBanner);
        }

        /// <summary>
        /// Queues an id so its action runs in the next Update pass.
        /// </summary>
        void AddCommond(int id)
        {
            commonds.Enqueue(id);
        }

        /// <summary>
        /// Each call registers a fresh error/close pair. Example with the default delay: an error
        /// reloads after 1 second and a close after 40 seconds. That reload registers a new pair,
        /// so the cycle continues as long as events keep arriving.
        /// </summary>
        public void LoadBanner()
        {
            int errorID = CreateCallBackID(() =>
            {
                WaitForSeconds(1.0f, LoadBanner);
            });
            int closeID = CreateCallBackID(() =>
            {
                WaitForSeconds(delayLoadBannerTime, LoadBanner);
            });
            ads.LoadBanner(
            () =>
            {
                AddCommond(errorID);
                // Dropping the partner means a later close event for this same load finds no
                // action to run.
                callBackEvents.Remove(closeID);
            },
            () =>
            {
                AddCommond(closeID);
                callBackEvents.Remove(errorID);
            });
        }

        public void ShowBanner()
        {
            ads.ShowBanner();
        }

        public void OnBannerClose()
        {
        }

        public void CloseBanner()
        {
            ads.CloseBanner();
        }
        #endregion
        #region 插屏区域
        public void CreateInterstitial()
        {
            ads.CreateInterstitial();
        }

        /// <summary>
        /// Both outcomes reload after 0.1 seconds, so a closed or failed interstitial is requested
        /// again almost at once.
        /// </summary>
        public void LoadInterstitial()
        {
            int errorID = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadInterstitial);
            });
            int closeID = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadInterstitial);
            });
            ads.LoadInterstitial(
                () =>
                {
                    AddCommond(errorID);
                    callBackEvents.Remove(closeID);
                },
                () =>
                {
                    AddCommond(closeID);
                    callBackEvents.Remove(errorID);
                });
        }

        public void ShowInterstitial(Action callBack)
        {
            // When nothing is loaded the call returns at once and callBack never runs.
            if (!IsInterstitialLoaded)
            {
                return;
            }
            if (callBack != null)
            {
                int id = CreateCallBackID(() =>
                {
                    callBack();
                });
                // The finished event only queues the id; callBack itself runs later in Update.
                ads.ShowInterstitial(() =>
                {
                    AddCommond(id);
                });
            }
            else
            {
                // Passing null clears any finished action an earlier show left on the listener.
                ads.ShowInterstitial(null);
            }

        }

        public void CloseInterstitial()
        {
            ads.CloseInterstitial();
        }

        #endregion

        #region 视频
        public void CreateVideo()
        {
            ads.CreateVideo();
        }

        public void LoadVideo()
        {
            int errorID = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadVideo);
            });
            int closeID = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadVideo);
            });
            ads.LoadVideo(
                () =>
                {
                    AddCommond(errorID);
                    callBackEvents.Remove(closeID);
                },
                () =>
                {
                    AddCommond(closeID);
                    callBackEvents.Remove(errorID);
                });
        }

        public void ShowVideo(Action reward)
        {
            if (!IsVideoLoaded)
            {
                return;
            }
            // With no reward there is nothing to register, so both listener actions are cleared.
            if (reward == null)
            {
                ads.ShowVideo(null, null);
                return;
            }
            int id = CreateCallBackID(() =>
            {
                reward();
            });
            ads.ShowVideo(
                () =>
                {
                    AddCommond(id);
                },
                () =>
                {
                    // Failure removes the entry, so reward never runs. If success had already
                    // queued the id, removing it before Update also cancels the reward.
                    callBackEvents.Remove(id);
                });
        }

        public void CloseVideo()
        {

            ads.CloseVideo();
        }
        #endregion

        #region 全屏视频
        public void CreateFullVideo()
        {
            ads.CreateFullVideo();
        }


        public void LoadFullVideo()
        {
            // Same 0.1 second self-reload on error or close as LoadVideo.
            int errorID = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadFullVideo);
            });
            int closeID = CreateCallBackID(() =>
            {
                WaitForSeconds(0.1f, LoadFullVideo);
            });
            ads.LoadFullVideo(
                () =>
                {
                    AddCommond(errorID);
                    callBackEvents.Remove(closeID);
                },
                () =>
                {
                    AddCommond(closeID);
                    callBackEvents.Remove(errorID);
                });
        }

        public void ShowFullVideo(Action callBack)
        {
            if (!IsFullVideoLoaded)
            {
                return;
            }
            if (callBack == null)
            {
                ads.ShowFullVideo(null);
                return;
            }
            int id = CreateCallBackID(() =>
            {
                callBack();
            });
            // There is no failure path here, so the entry stays registered if the finished event
            // never comes.
            ads.ShowFullVideo(
                () =>
                {
                    AddCommond(id);
                });
        }

        public void CloseFullVideo()
        {
            ads.CloseFullVideo();
        }
        #endregion

        public void ExitGame()
        {
            ads.ExitGame();
        }

        /// <summary>
        /// The string argument is ignored; both overloads just quit.
        /// </summary>
        public void QuitApplication(string arg)
        {
            Application.Quit();
        }

        public void QuitApplication()
        {
            Application.Quit();
        }

        /// <summary>
        /// Runs action after time seconds on a coroutine owned by this component.
        /// </summary>
        public void WaitForSeconds(float time, Action action)
        {
            StartCoroutine(_waitForSeconds(time, action));
        }

        IEnumerator _waitForSeconds(float time, Action action)
        {
            // Here WaitForSeconds names UnityEngine's yield instruction, not the method above. It
            // counts scaled time, so with Time.timeScale at 0 the action waits until time resumes.
            yield return new WaitForSeconds(time);
            if (action != null)
            {
                action();
            }
        }



        void CheckPay(string[] data)
        {
            // The third field must be a PayID key. For example, "55现金" maps to 8, and AddCash then
            // adds 55 to PlayerCash.
            AddCash(PayID[data[2]]);
        }

        public void AddCash(int id)
        {
            // Index i holds the amount for PayID value i, the same number that appears in that
            // key's title.
            int[] levelCash = new int[] { 14000, 20000, 55000, 120000, 260000, 700000, 14, 20, 55, 120, 260, 700 };
            string resultString = "";
            // Indices 0 to 5 credit PlayerCoins and 6 to 11 credit PlayerCash. PlayerPrefs.GetInt
            // returns 0 for an unset key, so a first grant starts from zero.
            if (id <= 5 && id >= 0)
            {
                int cash = PlayerPrefs.GetInt("PlayerCoins");
                cash += levelCash[id];
                PlayerPrefs.SetInt("PlayerCoins", cash);
                Debug.Log("conins id:" + id);
                resultString = "金币";
            }
            else if (id >= 6 && id <= 11)
            {
                int cash = PlayerPrefs.GetInt("PlayerCash");
                cash += levelCash[id];
                PlayerPrefs.SetInt("PlayerCash", cash);
                Debug.Log("cash id:" + id);
                resultString = "现金";
            }
            // The tip shows the granted amount followed by the currency word chosen above.
            BelteLioTools.ShowTip("支付异常补发" + levelCash[id] + resultString);
        }

        public void SaveSplash(bool isuse)
        {
            // HuaweiAds keeps the empty BaseAds SaveSplash, so this has no effect with that
            // backend.
            ads.SaveSplash(isuse);
        }
    }
}
