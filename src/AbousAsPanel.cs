/*
 * Backs an about panel: on start it shows the app version, and its click handlers send the user to
 * contact channels or the store rating page through the ad manager singleton and the constants in
 * LorroFenSdk.
 */
using UnityEngine;

public class AbousAsPanel : MonoBehaviour
{
    public GameObject aboutAsPanel;
    public UILabel textVersion;
    public UIButton FiveStar;
    private static System.Action<string> aw;

    void Start()
    {
        textVersion.text = Application.version;
    }

    public void OnClick_lorroFenButton()
    {
        Application.OpenURL(LorroFenSdk.WE_CHAT_URL);
    }

    public void OnClick_qqButtonn()
    {
        LorroFenAdManager.Instance.SkipQQ(LorroFenSdk.QQ_SERVICE);
    }

    public void OnClick_emailButton()
    {
        LorroFenAdManager.Instance.OpenEmail();
    }

    public void OnClick_phoneButton()
    {
        LorroFenAdManager.Instance.CallPhone(LorroFenSdk.PHONE_NUMBER_SERVICE);
    }

    void Update()
    {
    }

    public void GoToMarket()
    {
        // The completion callback is an empty lambda, so nothing on this panel reacts when the
        // market flow finishes.
        LorroFenAdManager.Instance.GoToMarket(onfinish => { });
    }
}
