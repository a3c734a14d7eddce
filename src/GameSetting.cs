/*
 * At Start, initializes the Adsforce SDK and turns on custom events; Send reports a named event
 * with the fixed value "1".
 */
using Adsforce;
using UnityEngine;

public class GameSetting : MonoBehaviour
{
    private void Start()
    {
        AdsforceApi.initAdsforceSDK ("YOUR_ADSFORCE_APP_ID", "YOUR_ADSFORCE_PUBLIC_KEY","https://adv-track.adsforce.io", "32400", "");
        AdsforceApi.enableCustomerEvent (true);
    }

    /// <summary>
    /// 发送事件
    /// </summary>
	public static void Send(string key)
	{
		AdsforceApi.customerEventWithValue (key, "1");
    }
}
