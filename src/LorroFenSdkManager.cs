using UnityEngine;

/// <summary>
/// Owns the SDK and the object that the activity's native callbacks are sent to, and hands each
/// callback's value to the handler that game code registers here.
/// </summary>
public class LorroFenSdkManager
{
    /// <summary>
    /// Global switch: when false, no call reaches the activity.
    /// </summary>
    public static bool ENABLE = true;

    private static LorroFenSdkManager _instance;

    public System.Action<int> showVideoCallback;
    public System.Action<string> redeemCallback;
    public System.Action<string> payCallback;
    public System.Action<string> checkPayCallback;

    /// <summary>
    /// Created at first use: the SDK is initialised, and "LorroFenSdkCallback" is made and kept
    /// across scene loads, since the activity sends its callbacks to that name.
    /// </summary>
    private LorroFenSdkManager()
    {
        Sdk = new LorroFenSdk();
        Sdk.Init();
        GameObject callback = new GameObject("LorroFenSdkCallback");
        callback.AddComponent<LorroFenSdkCallback>();
        Object.DontDestroyOnLoad(callback);
    }

    public static LorroFenSdkManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LorroFenSdkManager();
            }
            return _instance;
        }
    }

    public ILorroFenSdk Sdk
    {
        get;
        private set;
    }

    public void InvokeShowVideoCallback(int value)
    {
        if (showVideoCallback != null)
        {
            showVideoCallback(value);
        }
    }

    public void InvokeRedeemCallback(string id)
    {
        if (redeemCallback != null)
        {
            redeemCallback(id);
        }
    }

    public void InvokePayCallback(string result)
    {
        if (payCallback != null)
        {
            payCallback(result);
        }
    }

    public void InvokeCheckPayCallback(string result)
    {
        if (checkPayCallback != null)
        {
            checkPayCallback(result);
        }
    }
}
