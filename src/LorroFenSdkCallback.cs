/*
 * Receives one-string results from native operations, parses the succ_{value} format where one is
 * used and forwards to LorroFenSdkManager or MainScript. A message counts as a success only if
 * splitting on '_' gives exactly two parts and the first is "succ". For example, "succ_100"
 * passes, while "none_all" and "succ_a_b" are dropped without any call.
 */
using UnityEngine;

public class LorroFenSdkCallback : MonoBehaviour
{
    /// <summary>
    /// 视频播放结束回调
    /// </summary>
    /// <param name="data">视频结果，成功为succ_{value}，失败为none_all</param>
    public void VedioPlayedCallback(string data)
    {
        string[] result = data.Split('_');
        if (result.Length == 2 && result[0].Equals("succ"))
        {
            Debug.Log("goods:" + data);
            // The value after "succ_" is only logged; the manager always receives 1.
            LorroFenSdkManager.Instance.InvokeShowVideoCallback(1);
        }
    }

    /// <summary>
    /// 跳转市场评分回调
    /// </summary>
    public void GotoMarketCallback(string productID)
    {
        Debug.Log("回来...");
        // The productID argument is not read; the return from the market always finishes the
        // five-star flow.
        MainScript.Instance.FinshFiveStar();
    }

	public void UseRedeemCodeCallBack (string data) {
		
		string[] result = data.Split('_');
		if (result.Length == 2 && result[0].Equals("succ")) {
			LorroFenSdkManager.Instance.InvokeRedeemCallback (result[1]);
		}else{
        }

	}
    public void PayCallBack(string result)
    {
        // Unlike the other handlers, the raw result string is forwarded without parsing.
        LorroFenSdkManager.Instance.InvokePayCallback(result);
    }
    public void CheckPayCallBack (string result) {
        string[] data = result.Split('_');

        if (data.Length == 2 && data [0].Equals ("succ")) {
            LorroFenSdkManager.Instance.InvokeCheckPayCallback(data[1]);

        } else { }
    }
}
