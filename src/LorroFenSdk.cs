/*
 * Bridges game code to Java methods on the Android activity through Unity's JNI wrappers. Init
 * must run first: it fetches the current activity, and every public method then forwards a Java
 * method name and its arguments through one of the two CallMethod overloads. Both overloads do
 * nothing, or return the default of their result type, when LorroFenSdkManager.ENABLE is false,
 * when not running on Android, or when Init found no activity. The constants give the values
 * passed across: banner anchors, page tags, ad types, switch keys, event ids and contact details.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LorroFenSdk : ILorroFenSdk
{
    /// <summary>
    /// Both values are the same as Android's Gravity.TOP and Gravity.BOTTOM, and they go straight
    /// to the Java ShowBanner as its anchor.
    /// </summary>
    public const int TOP = 48;
    public const int BOTTOM = 80;

    /// <summary>
    /// Page tags passed as the pageType argument, so the native side can tell which screen an ad or
    /// check belongs to.
    /// </summary>
    public const string PAGE_HOME = "home";
    public const string PAGE_MAIN = "main";
    public const string PAGE_PAUSE = "pause";
    public const string PAGE_EXIT = "exit";
    public const string PAGE_LEVEL = "level";
    public const string PAGE_SUCCESS = "success";
    public const string PAGE_FAIL = "failed";
    public const string PAGE_GIFT = "gift";
    public const string PAGE_NOACTION = "noaction";
    public const string PAGE_LOADING = "loading";
    public const string PAGE_OVERSEA = "oversea";
    public const string PAGE_END = "end";
    public const string PAGE_FREE = "free";
    public const string PAGE_SWITCHIN = "switchin";
    public const string PAGE_PAY = "pay";
    public const string PAGE_SPLASH = "splash";
    public const string PAGE_REPAIR = "repair";
    public const string PAGE_LACKCOIN = "lackcoin";

    /// <summary>
    /// Ad types as taken by CloseAd; HideBanner uses AdType_BANNER.
    /// </summary>
    public const int AdType_NONE = 0;
    public const int AdType_SPLASH = 1;       //开屏广告
    public const int AdType_BANNER = 2;       //banner广告
    public const int AdType_INTERSTITIAL = 3; //插屏广告
    public const int AdType_NATIVE = 4;       //原生广告
    public const int AdType_VIDEO = 5;			//视频广告

    /// <summary>
    /// Ad lifecycle status codes, numbered 1 to 7.
    /// </summary>
    public const int AD_REQUEST = 1;  //广告已请求
    public const int AD_ERROR = 2;    //广告加载失败
    public const int AD_READY = 3;    //广告加载成功
    public const int AD_SHOW = 4;     //广告曝光
    public const int AD_CLOSE = 5;    //广告被用户关闭
    public const int AD_CLICK = 6;    //广告被点击
    public const int AD_FINISH = 7;

    /// <summary>
    /// Keys passed to CanShowSwich to query named feature switches on the native side.
    /// </summary>
    public const string SWICHTYPE_SHOW_LOGIN = "showLogin";
    public const string SWICHTYPE_SHOW_GET = "showBuy";
    public const string SWICHTYPE_SHOW_ENTRANCE = "showMarket";
    public const string SWICHTYPE_INVOKE_INTERSTITIAL = "invokeInterstitial";
    public const string SWICHTYPE_KEFU = "kefu";
    public const string SWICHTYPE_REMOVEAD = "removead";
    public const string SWICHTYPE_WECHAT = "wechat";
    public const string SWITCHTYPE_PAY = "pay_estimate";
    public const string SWITCHTYPE_INCENTIVE_AD = "incentive_ad";

    /// <summary>
    /// Contact details used by the about panel: the URL opens in a browser, QQ_SERVICE goes to
    /// SkipQQ and PHONE_NUMBER_SERVICE, the digits-only form, goes to CallPhone, while
    /// PHONE_NUMBER_SHOW keeps the separator for display.
    /// </summary>
    public const string WE_CHAT_URL = "http://jump.contact.example/WeChat/?k=WECHAT_KEY_PLACEHOLDER&i=APP_ID_PLACEHOLDER";
    public const string QQ_SERVICE = "1000000001";
    public const string PHONE_NUMBER_SHOW = "0000-12345678";
    public const string PHONE_NUMBER_SERVICE = "000012345678";
    public const string EMAIL = "support@contact.example";

    /// <summary>
    /// Event ids meant for OnEvent and OnEventValue.
    /// </summary>
    public const string EVENTID_LOGINNUM = "LoginNum";
    public const string EVENTID_RANKNUM = "RankNum";
    public const string EVENTID_CONTROL_WHEEL = "control_wheel";
    public const string EVENTID_CONTROL_SLIDE = "control_slide";
    public const string EVENTID_CONTROL_DIRECTION = "control_direction";
    public const string EVENTID_CONTROL_GYROSCOPE = "control_gyroscope";

    public const string NOT_LORROFEN_METHOD = "NotLorrofenMethod";

    /// <summary>
    /// The Unity activity object that every Java call runs on; it stays null until Init succeeds on
    /// Android.
    /// </summary>
    protected AndroidJavaObject _aJavaObject;

    /// <summary>
    /// CallMethod checks the static LorroFenSdkManager.ENABLE and does not read this property.
    /// </summary>
    public bool enable
    {
        get;
        set;
    }

    /// <summary>
    /// Fire-and-forget call that discards any Java return value. Off Android it returns silently;
    /// on Android with no activity it only logs an error.
    /// </summary>
    public void CallMethod(string name, params object[] args)
    {
        if (!LorroFenSdkManager.ENABLE)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            if (_aJavaObject == null)
            {
                Debug.LogError("android java object is null, current platform : " + Application.platform);
            }
            else
            {
                // With no arguments the method is called without a parameter list; otherwise the
                // array is handed over as the params array, so each element becomes one Java
                // argument.
                if (args.Length > 0)
                {
                    _aJavaObject.Call(name, args);
                }
                else
                {
                    _aJavaObject.Call(name);
                }
                Debug.Log("Call java method : " + name + " , args : " + args);
            }
        }
    }

    /// <summary>
    /// Returns the Java result converted to T, or default(T), which is false for bool and 0 for
    /// int, when the SDK is disabled, the platform is not Android or the activity is missing. Every
    /// Has, Can and Is query therefore reports false in the editor.
    /// </summary>
    public T CallMethod<T>(string name, params object[] args)
    {
        if (!LorroFenSdkManager.ENABLE)
        {
            return default(T);
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            if (_aJavaObject == null)
            {
                Debug.LogError("android java object is null, current platform : " + Application.platform);
                return default(T);
            }
            else
            {
                Debug.Log("Call java method : " + name + " , args : " + args);
                return _aJavaObject.Call<T>(name, args);
            }
        }
        else
        {
            return default(T);
        }
    }

    /// <summary>
    /// Reads the static currentActivity field of UnityPlayer; on other platforms the activity stays
    /// null, so later calls return early.
    /// </summary>
    public void Init()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _aJavaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (_aJavaObject == null) {
                Debug.LogError("Can not fetch the android java object");
            }
        }
    }

    /// <summary>
    /// 交易信息确认
    /// </summary>
    public void CheckPay()
    {
        CallMethod("CheckPay");
    }

    /// <summary>
    /// 关闭广告
    /// </summary>
    /// <param name="adType">
    /// 1:开屏广告<br/>
    /// 2:Banner横幅广告<br/>
    /// 3:插屏广告<br/>
    /// 4:原生广告<br/>
    /// 5:视频广告
    /// </param>
    public void CloseAd(int adType)
    {
        // The adType value is passed unchanged, so it should be one of the AdType constants from 1
        // to 5.
        CallMethod("CloseAd", adType);
    }

    /// <summary>
    /// 关闭所有广告
    /// </summary>
    public void CloseAllAd()
    {
        CallMethod("CloseAllAd");
    }

    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="productID">商品id</param>
    /// <param name="productName">商品名称</param>
    /// <param name="productDesc">商品描述</param>
    /// <param name="price">价格（人民币/单位：元）</param>
    public void Pay(string productID, string productName, string productDesc, int price)
    {
        // The four arguments are boxed and passed in this order, with price as a Java int.
        CallMethod("Pay", productID, productName, productDesc, price);
    }

    /// <summary>
    /// 填写兑换码
    /// </summary>
    /// <param name="redeemCode">兑换码</param>
    public void UseRedemptionCode(string redeemCode)
    {
        CallMethod("UseRedemptionCode", redeemCode);
    }

    /// <summary>
    /// 展示插屏广告
    /// </summary>
    public void ShowInterstitial()
    {
        CallMethod("ShowInterstitial");
    }

    /// <summary>
    /// 展示插屏广告,根据传参赠送金币
    /// </summary>
    public void ShowInterstitial(string pageType, bool state)
    {
        // This overload sends the page tag and flag to the same Java name, so the Java overload is
        // chosen by argument count and types.
        CallMethod("ShowInterstitial", pageType, state);
    }

    /// <summary>
    /// 展示banner广告
    /// </summary>
    /// <param name="anchor">
    ///  BANNER顶部对齐：48
    ///  BANNER底部对齐：80
    /// </param>
    public virtual void ShowBanner(int anchor, string pageType)
    {
        // Virtual, so a subclass can change how banners are shown while still reaching the
        // activity through the protected field.
        CallMethod("ShowBanner", anchor, pageType);
    }

    /// <summary>
    /// 关闭banner广告
    /// </summary>
    public void HideBanner()
    {
        // Calls the Java CloseAd with type 2, the same call as CloseAd(AdType_BANNER).
        CallMethod("CloseAd", AdType_BANNER);
    }

    /// <summary>
    /// 检查banner广告是否加载出来
    /// </summary>
    /// <returns>banner广告是否加载出来</returns>
    public bool HasBanner(string pageType)
    {
        return CallMethod<bool>("HasBanner");
    }

    /// <summary>
    /// 展示视频广告
    /// </summary>
    public void ShowVideo(string pageType, bool state)
    {
        CallMethod("ShowVideo", pageType, state);
    }

    /// <summary>
    /// 视频广告是否载入成功
    /// </summary>
    /// <returns>视频广告是否载入成功</returns>
    public bool HasVideo(string pageType)
    {
        return CallMethod<bool>("HasVideo", pageType);
    }

    /// <summary>
    /// 展示原生广告
    /// </summary>
    public void ShowMore(string pageType)
    {
        CallMethod("ShowMore", pageType);
    }

    /// <summary>
    /// 查看原生广告是否载入成功
    /// </summary>
    /// <returns>原生广告是否载入成功</returns>
    public bool HasMore(string pageType)
    {
        return CallMethod<bool>("HasMore", pageType);
    }

    /// <summary>
    /// 查看是否测试环境
    /// </summary>
    public bool IsTestEnv()
    {
        return CallMethod<bool>("IsTestEnv");
    }

    /// <summary>
    /// 展示纯原生广告
    /// </summary>
    public void ShowNative(float width, float height, float x, float y, string pageType)
    {
        // Arguments go to Java in the order width, height, x, y, pageType, which differs from the
        // usual x, y, width, height order.
        CallMethod("ShowNative", width, height, x, y, pageType);
    }

    /// <summary>
    /// 检查是否已经获取原生广告
    /// </summary>
    /// <returns>原生广告是否加载出来</returns>
    public bool HasNative(string pageType)
    {
        return CallMethod<bool>("HasNative");
    }

    /// <summary>
    /// 关闭原生广告
    /// </summary>
    public void HideNative()
    {
        CallMethod("HideNative");
    }

    /// <summary>
    /// 检查插屏赠礼广告是否加载出来
    /// </summary>
    /// <returns>插屏赠礼广告是否加载出来</returns>
    public bool HasInterstitialGift(string pageType)
    {
        return CallMethod<bool>("HasInterstitialGift", pageType);
    }

    /// <summary>
    /// 检查插屏广告是否加载出来
    /// </summary>
    /// <returns>插屏广告是否加载出来</returns>
    public bool HasInterstitial(string pageType)
    {
        return CallMethod<bool>("HasInterstitial", pageType);
    }

    /// <summary>
    /// Show the exit dialog.
    /// </summary>
    public void ShowExit()
    {
        CallMethod("ShowExit");
    }

    public void ShowExit(bool state)
    {
        // The flag is passed as the single argument of the Java ShowExit overload.
        CallMethod("ShowExit", state);
    }

    /// <summary>
    /// 检查是否可以跳转评分
    /// </summary>
    /// <returns><c>true</c> if this instance can show market; otherwise, <c>false</c>.</returns>
    public bool CanShowMarket()
    {
        return CallMethod<bool>("CanShowMarket");
    }

    public void GotoMarket()
    {
        CallMethod("GotoMarket");
    }

    /// <summary>
    /// 设置通知标题及内容
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="longTimePass">间隔一段时间后提示的内容</param>
    /// <param name="oneDayPass">间隔一天后提示的内容</param>
    public void SetNotificationText(string title, string longTimePass, string oneDayPass)
    {
        CallMethod("SetNotificationText", title, longTimePass, oneDayPass);
    }

    /// <summary>
    /// 设置关卡等级,推送主动召回时需要
    /// </summary>
    public void SetLevel(int level)
    {
        CallMethod("SetLevel", level);
    }

    /// <summary>
    /// 关卡开始
    /// </summary>
    /// <param name="level">关卡名</param>
    public void StartLevel(string level)
    {
        CallMethod("StartLevel", level);
    }

    /// <summary>
    /// 关卡失败
    /// </summary>
    /// <param name="level">关卡名</param>
    public void FailLevel(string level)
    {
        CallMethod("FailLevel", level);
    }

    /// <summary>
    /// 关卡成功
    /// </summary>
    /// <param name="level">关卡名</param>
    public void FinishLevel(string level)
    {
        CallMethod("FinishLevel", level);
    }

    /// <summary>
    /// 玩家玩到XXXXXX关卡（谨慎设置触发,这会多发很多次统计）
    /// </summary>
    /// <param name="level">关卡号</param>
    public void OnPlayerLevel(int level)
    {
        CallMethod("OnPlayerLevel", level);
    }

    /// <summary>
    /// 统计点击次数
    /// </summary>
    /// <param name="eventId">统计ID</param>
    public void OnEvent(string eventId)
    {
        CallMethod("OnEvent", eventId);
    }

    public void OnEvent(string eventId, Dictionary<string, string> dic)
    {
        // The dictionary is first copied into a Java HashMap, because the Java side takes a map
        // object rather than a C# dictionary.
        CallMethod("OnEvent", eventId, ToJavaHashMap(dic));
    }

    public void OnEventValue(string eventId, Dictionary<string, string> dic, int value)
    {
        // Sends to the Java name OnEvent, not OnEventValue; the extra int argument selects the
        // three-parameter Java overload.
        CallMethod("OnEvent", eventId, ToJavaHashMap(dic), value);
    }

    /// <summary>
    /// Copies a string dictionary into a new java.util.HashMap and returns the wrapper. For
    /// example, a dictionary holding "level" mapped to "3" gives a map with one entry for that key.
    /// A null dictionary throws in the foreach, and an empty one gives an empty map.
    /// </summary>
    private static AndroidJavaObject ToJavaHashMap(Dictionary<string, string> dic)
    {
        var jo = new AndroidJavaObject("java.util.HashMap");

        // The id of put is looked up once with its JNI signature, which takes two Objects and
        // returns an Object, and is then reused for every entry.
        IntPtr methodPut = AndroidJNIHelper.GetMethodID(jo.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
        // One argument array is reused across iterations; each pass overwrites both slots before
        // the call.
        var vals = new object[2];
        foreach (var pair in dic)
        {
            // Each key and value is wrapped as a java.lang.String for put, and the using blocks
            // dispose the C# wrappers after the call; the map keeps its own references to the
            // strings.
            using (var k = new AndroidJavaObject("java.lang.String", pair.Key))
                using (var v = new AndroidJavaObject("java.lang.String", pair.Value))
                {
                    vals[0] = k;
                    vals[1] = v;
                    AndroidJNI.CallObjectMethod(jo.GetRawObject(), methodPut, AndroidJNIHelper.CreateJNIArgArray(vals));
                }
        }

        return jo;
    }

    /// <summary>
    /// 判断是否可以显示挽留广告
    /// <param name="swichType">
    ///  showLogin   : 登陆界面是否显示挽留广告
    ///  showBuy     : 提供获取配置游戏的商品列表的功能
    ///  showExit    : 是否显示退出广告
    ///  pauseAd     : 是否显示暂停广告;  
    ///  showMarket  : 显示第三方市场入口
    ///  DouDiZhu    : 游戏逻辑开关，斗地主开关，可否玩加锅法
    ///  subNewEnter : 入口拆分成老高入口和新高入口两个， true：新高入口；false：老高入口
    /// </param>
    /// </summary>
    public bool CanShowSwich(string swichType)
    {
        // Returns false when the bridge is inactive, so each switch counts as off outside Android.
        return CallMethod<bool>("CanShowSwich", swichType);
    }

    /// <summary>
    /// 显示广告提示
    /// </summary>
    public bool ShowAdTip()
    {
        return CallMethod<bool>("ShowAdTip");
    }

    /// <summary>
    /// 拨打电话
    /// </summary>
    public void CallPhone(string number)
    {
        CallMethod("CallPhone", number);
    }

    /// <summary>
    /// 发送邮箱
    /// </summary>
    public void OpenEmail()
    {
        CallMethod("OpenEmail");
    }

    public bool SkipQQ(string number)
    {
        // The returned flag is ignored by the about panel caller.
        return CallMethod<bool>("SkipQQ", number);
    }

    /// <summary>
    /// 检查是否包含广告
    /// </summary>
    public bool IncludeAd()
    {
        return CallMethod<bool>("IncludeAd");
    }

    public void ShowToast(string toast)
    {
        // The Java method is named UnityShowToast, not ShowToast.
        CallMethod("UnityShowToast", toast);
    }

    public int GetPpi()
    {
        // Returns 0 when the bridge is inactive, so callers must not divide by this value
        // unchecked.
        return CallMethod<int>("GetPpi");
    }
}
