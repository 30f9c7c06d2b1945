/*
 * Covers the pay bridge against a recorded Android activity. Loading the menu creates the pay
 * listener and queries order details. A pay button sends its price and product text, and failure
 * callbacks run a frame later. Order details delivered through CheckPay credit the saved game and
 * show a tip.
 */
using System.Linq;
using BelteLio.Ads;
using UnityEngine;
using Xunit;

public class PaymentTests : GameTest
{
    [Fact]
    public void MenuStartsThePayListenerAndAPayButtonSendsItsProductWhichStaysUnpaid()
    {
        Run("load MainMenu");
        // The order of the two calls is checked, and the listener given to CreatePay is a
        // ListenerProxy.
        Assert.Equal(new[] { "CreatePay", "GetOrderDetail" }, AndroidActivity.Current.Calls.Select(c => c.Method));
        Assert.IsType<ListenerProxy>(AndroidActivity.Current.Calls[0].Args[0]);

        Run("call AdsManager AdsManager.PayLevel_9");
        Run("wait 0.1");
        AndroidCall pay = Assert.Single(AndroidActivity.Current.Calls, c => c.Method == "doPay");
        // Pay level 9 sends the price 50.00 with two product strings. The balances stay at 0 and
        // no tip is shown.
        Assert.Equal(new object[] { "50.00", "购买现金", "55现金" }, pay.Args);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCash"));
        Assert.DoesNotContain(AndroidActivity.Current.Calls, c => c.Method == "ShowTip");
    }

    [Fact]
    public void UnpaidOrderRunsTheFailureCallbackOnTheNextFrameAndNeverTheSuccess()
    {
        Run("load MainMenu");
        int paid = 0;
        int failed = 0;
        // The failure callback runs on the next Step, not inside the call. A later Sucess delivery
        // still never reaches the success callback.
        AdsManager.Instance.PayLevel_1(() => paid++, () => failed++);
        Assert.Equal(0, failed);
        Engine.Step();
        Assert.Equal(1, failed);
        AndroidActivity.Current.Deliver("Pay", "Pay", "Sucess", "");
        Run("wait 0.1");
        Assert.Equal(0, paid);
        Assert.Equal(1, failed);
    }

    [Fact]
    public void OfflinePaidOrderCreditsItsProductToTheSavedGameAndShowsTheTip()
    {
        Run("load MainMenu");
        // The amount and kind come from the end of the order text: 14000 with the coin suffix goes
        // to PlayerCoins and 260 with the cash suffix goes to PlayerCash. Each credit shows its
        // own tip.
        AndroidActivity.Current.Deliver("Pay", "Pay", "CheckPay", "order-time-14000金币");
        Engine.Step();
        Assert.Equal(14000, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerCash"));

        AndroidActivity.Current.Deliver("Pay", "Pay", "CheckPay", "order-time-260现金");
        Engine.Step();
        Assert.Equal(14000, PlayerPrefs.GetInt("PlayerCoins"));
        Assert.Equal(260, PlayerPrefs.GetInt("PlayerCash"));
        Assert.Equal(new[] { "支付异常补发14000金币", "支付异常补发260现金" },
            AndroidActivity.Current.Calls.Where(c => c.Method == "ShowTip").Select(c => (string)c.Args[0]));
    }
}
