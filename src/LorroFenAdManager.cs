/// <summary>
/// What the game scripts call for ads, switches and the service actions. Each member forwards to
/// the SDK of LorroFenSdkManager.
/// </summary>
public class LorroFenAdManager
{
    private static LorroFenAdManager _instance;

    public static LorroFenAdManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LorroFenAdManager();
            }
            return _instance;
        }
    }

    public bool CanShowSwich(string swichType)
    {
        return LorroFenSdkManager.Instance.Sdk.CanShowSwich(swichType);
    }

    public void ShowBanner(int anchor, string pageType)
    {
        LorroFenSdkManager.Instance.Sdk.ShowBanner(anchor, pageType);
    }

    public void ShowInterstitial(string pageType)
    {
        LorroFenSdkManager.Instance.Sdk.ShowInterstitial(pageType, false);
    }

    public void SkipQQ(string number)
    {
        LorroFenSdkManager.Instance.Sdk.SkipQQ(number);
    }

    public void OpenEmail()
    {
        LorroFenSdkManager.Instance.Sdk.OpenEmail();
    }

    public void CallPhone(string number)
    {
        LorroFenSdkManager.Instance.Sdk.CallPhone(number);
    }

    /// <summary>
    /// Asks the SDK to open the store's rating page, then reports it done.
    /// </summary>
    public void GoToMarket(System.Action<bool> onFinish)
    {
        LorroFenSdkManager.Instance.Sdk.GotoMarket();
        onFinish(true);
    }
}
