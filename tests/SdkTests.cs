/*
 * Checks that LorroFenSdk sends native callbacks back to the delegates on LorroFenSdkManager and
 * forwards C# calls to the fake Activity under its Java method names. It also checks that nothing
 * is sent when the SDK is disabled, when the platform is not Android, or when the SDK has no Java
 * object.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SdkTests : GameTest
{
    private static LorroFenSdk Sdk
    {
        // The cast fails if the manager holds an SDK of any other type.
        get { return (LorroFenSdk)LorroFenSdkManager.Instance.Sdk; }
    }

    [Fact]
    public void NativeCallbacksReachTheirHandlers()
    {
        List<string> got = new List<string>();
        LorroFenSdkManager manager = LorroFenSdkManager.Instance;
        manager.showVideoCallback = delegate(int value) { got.Add("video " + value); };
        manager.redeemCallback = delegate(string id) { got.Add("redeem " + id); };
        manager.payCallback = delegate(string result) { got.Add("pay " + result); };
        manager.checkPayCallback = delegate(string result) { got.Add("check " + result); };
        // Six callbacks produce four results. Video "succ_5" gives 1, while "none_all" and
        // "succ_5_x" are dropped. Redeem and check-pay strip the "succ_" prefix, but pay passes
        // its whole string through, failure included.
        Run("LorroFenSdkCallback VedioPlayedCallback succ_5",
            "LorroFenSdkCallback VedioPlayedCallback none_all",
            "LorroFenSdkCallback VedioPlayedCallback succ_5_x",
            "LorroFenSdkCallback UseRedeemCodeCallBack succ_ABC",
            "LorroFenSdkCallback PayCallBack fail_7_x",
            "LorroFenSdkCallback CheckPayCallBack succ_R");
        Assert.Equal(new[] { "video 1", "redeem ABC", "pay fail_7_x", "check R" }, got);
    }

    [Fact]
    public void CallsReachActivityByJavaNameWithTheirArguments()
    {
        Dictionary<string, string> pairs = new Dictionary<string, string>();
        pairs["level"] = "3";
        pairs["mode"] = "wheel";
        LorroFenSdk sdk = Sdk;
        sdk.CheckPay();
        sdk.SetNotificationText("title", "later", "tomorrow");
        sdk.SetLevel(3);
        sdk.HideBanner();
        sdk.ShowToast("hi");
        sdk.OnEvent(LorroFenSdk.EVENTID_LOGINNUM, pairs);
        // HideBanner reaches Java as CloseAd(2), and OnEvent sends the event id together with the
        // dictionary pairs.
        Assert.Equal(new[] { "CheckPay()", "SetNotificationText(title, later, tomorrow)", "SetLevel(3)", "CloseAd(2)",
            "UnityShowToast(hi)", "OnEvent(LoginNum, {level=3, mode=wheel})" }, Activity.calls);
    }

    [Fact]
    public void QueryPassesTheActivityAnswerBack()
    {
        Activity.answers["GetPpi"] = 320;
        Activity.answers["HasVideo"] = true;
        Assert.Equal(320, Sdk.GetPpi());
        Assert.True(Sdk.HasVideo(LorroFenSdk.PAGE_PAUSE));
        Assert.Equal(new[] { "GetPpi()", "HasVideo(pause)" }, Activity.calls);
    }

    [Fact]
    public void NothingReachesActivityWhenDisabledOrOffAndroid()
    {
        Activity.answers["GetPpi"] = 320;
        Activity.answers["CanShowSwich"] = true;
        LorroFenSdkManager.ENABLE = false;
        Sdk.CheckPay();
        // While blocked, queries return their defaults (0 and false) even though Activity has
        // answers ready, so the answers show that no call went through.
        Assert.Equal(0, Sdk.GetPpi());
        Assert.False(Sdk.CanShowSwich(LorroFenSdk.SWICHTYPE_KEFU));

        LorroFenSdkManager.ENABLE = true;
        Application.platform = RuntimePlatform.LinuxEditor;
        Sdk.CheckPay();
        Assert.Equal(0, Sdk.GetPpi());
        Assert.False(Sdk.CanShowSwich(LorroFenSdk.SWICHTYPE_KEFU));
        Assert.Empty(Activity.calls);
    }

    [Fact]
    public void BeforeInitAnErrorIsLoggedAndNothingCalled()
    {
        Activity.answers["CanShowSwich"] = true;
        // An instance created directly, not taken from the manager, has no Java object. Each of
        // the two calls logs one error and returns false or nothing.
        LorroFenSdk sdk = new LorroFenSdk();
        sdk.CheckPay();
        Assert.False(sdk.CanShowSwich(LorroFenSdk.SWICHTYPE_KEFU));
        Assert.Empty(Activity.calls);
        Assert.Equal(2, output.ToString().Split(new[] { "error: android java object is null" }, System.StringSplitOptions.None).Length - 1);
    }
}
