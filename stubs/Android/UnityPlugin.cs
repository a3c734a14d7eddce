// Stand-in for the Adsforce Java plugin (com.adsforce.sdk.unity.UnityPlugin) that AdsforceCall reaches with
// AndroidJavaClass.CallStatic. Nothing is sent anywhere: each call is recorded in `calls` ("name arg1 arg2 ...",
// bools as true/false) and logged with Debug.Log. enableDnsMode keeps the flag that isDnsModeEnable returns.
// setDeepLink sends `pendingDeepLink` (JSON; null = none, set only by a test) to the callback object and function
// that initSdk named, as the plugin's UnitySendMessage does, and clears it.
using System.Collections.Generic;
using UnityEngine;
using com.unity3d.player;

namespace com.adsforce.sdk.unity
{
    public class UnityPlugin
    {
        public static List<string> calls = new List<string>();
        public static string pendingDeepLink;
        public static string callbackObject;
        public static string callbackFunction;
        private static bool dnsMode;

        private static void Record(string method, params object[] args)
        {
            List<string> parts = new List<string> { method };
            foreach (object a in args)
            {
                parts.Add(a is bool ? ((bool)a ? "true" : "false") : (a == null ? "null" : a.ToString()));
            }
            string line = string.Join(" ", parts);
            calls.Add(line);
            Debug.Log("UnityPlugin: " + line);
        }

        public static void initSdk(string gameObjectName, string callbackFunction, string devKey, string publicKey, string trackUrl, string channelId)
        {
            Record("initSdk", gameObjectName, callbackFunction, devKey, publicKey, trackUrl, channelId);
            UnityPlugin.callbackObject = gameObjectName;
            UnityPlugin.callbackFunction = callbackFunction;
        }

        public static void thirdZFReportWithProductPrice(string price, string currency, string productId, string productType)
        {
            Record("thirdZFReportWithProductPrice", price, currency, productId, productType);
        }

        public static void googleZFReportWithProductPrice(string price, string currency, string publicKey, string dataSignature, string purchaseData, string paramData)
        {
            Record("googleZFReportWithProductPrice", price, currency, publicKey, dataSignature, purchaseData, paramData);
        }

        public static void customerEventWithValue(string key, string value)
        {
            Record("customerEventWithValue", key, value);
        }

        public static void customerEventWithMap(string key, string paramData)
        {
            Record("customerEventWithMap", key, paramData);
        }

        public static void customerEventWithList(string key, string paramData)
        {
            Record("customerEventWithList", key, paramData);
        }

        public static void enableCustomerEvent(bool enable)
        {
            Record("enableCustomerEvent", enable);
        }

        public static void enableLogger(bool enable)
        {
            Record("enableLogger", enable);
        }

        public static void enableDnsMode(bool enable)
        {
            Record("enableDnsMode", enable);
            dnsMode = enable;
        }

        public static void addDnsMappingServers(string domain, string dnsServerList)
        {
            Record("addDnsMappingServers", domain, dnsServerList);
        }

        public static bool isDnsModeEnable()
        {
            Record("isDnsModeEnable");
            return dnsMode;
        }

        public static void setDeepLink()
        {
            Record("setDeepLink");
            if (pendingDeepLink != null && callbackObject != null && callbackFunction != null)
            {
                string json = pendingDeepLink;
                pendingDeepLink = null;
                UnityPlayer.UnitySendMessage(callbackObject, callbackFunction, json);
            }
        }

        public static void setAndroidId(string androidId)
        {
            Record("setAndroidId", androidId);
        }

        public static void setCustomerId(string customerId)
        {
            Record("setCustomerId", customerId);
        }
    }
}
