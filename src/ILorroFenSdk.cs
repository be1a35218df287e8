/// <summary>
/// The SDK as the managers see it: the members that LorroFenSdkManager and LorroFenAdManager
/// call. LorroFenSdk is the Android implementation.
/// </summary>
public interface ILorroFenSdk
{
    void Init();

    bool CanShowSwich(string swichType);

    void ShowBanner(int anchor, string pageType);

    void ShowInterstitial(string pageType, bool state);

    bool SkipQQ(string number);

    void OpenEmail();

    void GotoMarket();

    void CallPhone(string number);
}
