/*
 * Bridges Unity code to an Android Java plug-in class. Each public method checks its arguments,
 * logs and returns early on bad input, then calls a static Java method by name through
 * AndroidJavaClass. The Java class handle jc is static, so all instances share it; it is created
 * by the constructor or by initAdsforceSDK. setAndroidId, setDeepLink and the third-party and
 * Google reports use jc without a null check, so one of those two must run first. Dictionaries and
 * lists are flattened into a JSON string before crossing to Java.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AdsforceXXJSON;

namespace Adsforce {
	public class AdsforceCall {
		/// <summary>
		/// Shared by every instance; null until the first constructor call or the first
		/// initAdsforceSDK call creates it.
		/// </summary>
		private static AndroidJavaClass jc;

		/// <summary>
		/// AdsforceObject.getInstance() runs on every construction, but the Java class is created
		/// only while jc is still null, so later instances reuse the first handle.
		/// </summary>
		public AdsforceCall() {
			AdsforceObject.getInstance();
			if (jc == null) {
				Debug.Log("===> AdsforceCall instanced.");
				jc = new AndroidJavaClass(JavaClassName);
			}
		}

        /// <summary>
        /// The four strings are checked in order and the first null or empty one stops the call
        /// with a log; appid is not checked. jc is created here if needed, so this works even when
        /// no instance was constructed first.
        /// </summary>
        public void initAdsforceSDK(string devKey, string publicKey, string trackUrl, string channelId, string appid) {
            if (devKey == null || devKey.Length == 0) {
				Debug.Log("===> AdsforceCall.initAdsforceSDK(), error: the value of parameter devKey is null or empty.");
				return;
            }

            if (publicKey == null || publicKey.Length == 0) {
				Debug.Log("===> AdsforceCall.initAdsforceSDK(), error: the value of parameter publicKey is null or empty.");
				return;
            }

			if (trackUrl == null || trackUrl.Length == 0) {
				Debug.Log("===> AdsforceCall.initAdsforceSDK(), error: the value of parameter trackUrl is null or empty.");
				return;
			}

			if (channelId == null || channelId.Length == 0) {
				Debug.Log("===> AdsforceCall.initAdsforceSDK(), error: the value of parameter channelId is null or empty.");
				return;
			}

			if (jc == null) {
				jc = new AndroidJavaClass(JavaClassName);
			}

			// The argument order must match the Java initSdk signature: callback object name,
			// callback function, then devKey, publicKey, trackUrl and channelId.
			jc.CallStatic(JavaClassStaticMethod_InitSdk, AdsforceObject.GameObject_Callback_Name, AdsforceObject.Java_Callback_Function, devKey, publicKey, trackUrl, channelId);
		}

		public void setAndroidId(String androidid) {
			if (androidid == null || androidid.Length == 0) {
				Debug.Log ("===> setAndroidId(), error: the value of parameter androidid is null or empty.");
				return;
			}

			jc.CallStatic (JavaClassStaticMethod_SetAndroidId, androidid);
		}

		public void setCustomerId(String curstomerId) {
			if (curstomerId == null || curstomerId.Length == 0) {
				Debug.Log ("===> fail to call setCustomerId(), curstomerId can't be null or empty.");
				return;
			}
			// If jc has not been created yet, the customer id is dropped without a log.
			if(jc != null){
				jc.CallStatic (JavaClassStaticMethod_SetCustomerId, curstomerId);
			}
			
		}

		/// <summary>
		/// The callback is handed to AdsforceObject before the Java call, so it is already
		/// registered when the Java side is asked for the deep link.
		/// </summary>
		public void setDeepLink(Action<AdsforceDeepLinkBean> callback) {
			AdsforceObject.getInstance().setDeepLink(callback);
			
            jc.CallStatic(JavaClassStaticMethod_SetDeepLink);
	    }

        // 如果是第三方支付使用该方法
        public void thirdZFReportWithProductPrice(string price, string currency, string productId, string productType) {
            if (price == null || price.Length == 0) {
                Debug.Log("===> thirdZFReportWithProductPrice(), error: the value of parameter price is null or empty.");
                return;
            }

            double priceValue = 0;
            try {
                priceValue = Convert.ToDouble(price);
            } catch (Exception e) {
                Debug.Log("===> thirdZFReportWithProductPrice() price ToDouble FormatException, price:" + price);
                return;
            }

            if (currency == null || currency.Length == 0) {
				Debug.Log("===> thirdZFReportWithProductPrice(), error: the value of parameter currency is null or empty.");
                return;
            }

            // productId and productType are optional: null is sent to Java as an empty string.
            if (productId == null) {
                productId = string.Empty;
            }
 
            if (productType == null) {
                productType = string.Empty;
            }

            jc.CallStatic(JavaClassStaticMethod_ThirdZFReportWithProductPrice, price, currency, productId, productType);
        }

        /// <summary>
        /// All five strings are required and the price must parse. The map is optional, and a null
        /// or empty map is sent as an empty string.
        /// </summary>
        public void googleZFReportWithProductPrice(String price, String currency, String publicKey, string dataSignature, string purchaseData, Dictionary<String, String> map) {
            if (price == null || price.Length == 0) {
                Debug.Log("===> googleZFReportWithProductPrice(), error: the value of parameter price is null or empty.");
                return;
            }

            double priceValue = 0;
            try {
                priceValue = Convert.ToDouble(price);
            } catch (Exception e) {
                Debug.Log("===> googleZFReportWithProductPrice() price ToDouble FormatException, price:" + price);
                return;
            }

            if (currency == null || currency.Length == 0) {
				Debug.Log("===> googleZFReportWithProductPrice(), error: the value of parameter currency is null or empty.");
                return;
            }

            if (publicKey == null || publicKey.Length == 0) {
				Debug.Log("===> googleZFReportWithProductPrice(), error: the value of parameter publicKey is null or empty.");
                return;
            }

			if (dataSignature == null || dataSignature.Length == 0) {
				Debug.Log("===> googleZFReportWithProductPrice(), error: the value of parameter dataSignature is null or empty.");
                return;
            }

			if (purchaseData == null || purchaseData.Length == 0) {
				Debug.Log("===> googleZFReportWithProductPrice(), error: the value of parameter purchaseData is null or empty.");
				return;
			}

			String paramData = dicationaryToString(map);
			if (paramData == null) {
				paramData = string.Empty;
			}

            jc.CallStatic(JavaClassStaticMethod_GoogleZFReportWithProductPrice, price, currency, publicKey, dataSignature, purchaseData, paramData);
        }

        /// <summary>
        /// Validates its inputs the same way as the Google report: the price must parse, the
        /// currency, receipt and key must be non-empty, and the map becomes JSON or an empty
        /// string.
        /// </summary>
        public void appStoreWithProductPrice(string productPrice, string productCurrencyCode, string receiptDataString, string pubkey, Dictionary<string, string> map) {
            if (productPrice == null || productPrice.Length == 0) {
                Debug.Log("===> appStoreWithProductPrice(), error: the value of parameter productPrice is null or empty.");
                return;
            }
            
            double priceValue = 0;
            try {
                priceValue = Convert.ToDouble(productPrice);
            } catch (Exception e) {
                Debug.Log("===> appStoreWithProductPrice() productPrice ToDouble FormatException, price:" + productPrice);
                return;
            }

            if (productCurrencyCode == null || productCurrencyCode.Length == 0) {
                Debug.Log("===> appStoreWithProductPrice(), error: the value of parameter productCurrencyCode is null or empty.");
                return;
            }

            if (receiptDataString == null || receiptDataString.Length == 0) {
                Debug.Log("===> appStoreWithProductPrice(), error: the value of parameter receiptDataString is null or empty.");
                return;
            }

            if (pubkey == null || pubkey.Length == 0) {
                Debug.Log("===> appStoreWithProductPrice(), error: the value of parameter pubkey is null or empty.");
                return;
            }

			String paramData = dicationaryToString(map);
			if (paramData == null) {
				paramData = string.Empty;
			}
        }

		/// <summary>
		/// Only a null key is rejected, so lengths from 0 to 256 pass and 257 is refused. A null
		/// value is sent as an empty string. Nothing is sent while jc is null.
		/// </summary>
		public void customerEventWithValue(string key, string value) {
			if (key == null) {
				Debug.Log ("the key can't be null or empty.");
				return;
			}
			if (key.Length > 256) {
				Debug.Log ("the key's length must be lower than 256.");
				return;
			}
			if (value == null) {
				Debug.Log ("value is null.");
				value = string.Empty;
			}

			if (jc != null) {
				jc.CallStatic (JavaClassStaticMethod_CustomerEventWithValue, key, value);
			}
		}

		public void customerEventWithMap(string key, Dictionary<String, String> dic) {
			if (key == null) {
				Debug.Log ("the key can't be null or empty.");
				return;
			}
			if (key.Length > 256) {
				Debug.Log ("the key's length must be lower than 256.");
				return;
			}
			// A null or empty dictionary comes back as null and is replaced by an empty string, so
			// the event is still sent with the key.
			String paramData = dicationaryToString (dic);
			if (paramData == null) {
				Debug.Log ("map is null.");
				paramData = string.Empty;
			}

			if (jc != null) {
				jc.CallStatic (JavaClassStaticMethod_CustomerEventWithMap, key, paramData);
			}
		}

		public void customerEventWithList(string key, List<string> list) {
			if (key == null) {
				Debug.Log ("the key can't be null or empty.");
				return;
			}
			if (key.Length > 256) {
				Debug.Log ("the key's length must be lower than 256.");
				return;
			}
			// Same rule as the map variant: a null or empty list is sent as an empty string.
			String paramData = listToString (list);
			if (paramData == null) {
				Debug.Log ("list is null.");
				paramData = string.Empty;
			}
			if (jc != null) {
				jc.CallStatic (JavaClassStaticMethod_CustomerEventWithList, key, paramData);
			}
		}

		/// <summary>
		/// These three flag setters pass the bool straight through and do nothing before jc exists.
		/// </summary>
		public void enableCustomerEvent(bool enable) {
			if (jc != null) {
				jc.CallStatic (JavaClassStaticMethod_EnableCustomerEvent, enable);
			}
		}

		public void enableLogger(bool enable) {
			if (jc != null) {
				jc.CallStatic (JavaClassStaticMethod_EnableLogger, enable);
			}
		}

        public void enableDnsMode(bool enable) {
            if (jc != null) {
                jc.CallStatic(JavaClassStaticMethod_EnableDnsMode, enable);
            }
        }

		/// <summary>
		/// Reports false whenever jc has not been created, without asking the Java side.
		/// </summary>
		public bool isDnsModeEnable() {
			if (jc != null) {
				return jc.CallStatic<bool>(JavaClassStaticMethod_IsDnsModeEnable);
			}
			return false;
		}

		public void addDnsMappingServers(string domain, List<string> dnsServerList) {
			if (domain == null) {
				domain = string.Empty;
			}

			// The server list is flattened by listToString, e.g. ["a","b"] becomes {
			// "array":["a","b"]}.
			String strDnsList = listToString(dnsServerList);
			if (strDnsList == null) {
				Debug.Log ("list is null.");
				strDnsList = string.Empty;
			}

			if (jc != null) {
				jc.CallStatic (JavaClassStaticMethod_AddDnsMappingServers, domain, strDnsList);
			}
		}

		/// <summary>
		/// Returns null for a null or empty dictionary so callers can substitute "". Each pair
		/// becomes an object with keys k and v, in the dictionary's enumeration order. For example
		/// {a:1, b:2} gives { "array":[{"k":"a","v":"1"},{"k":"b","v":"2"}]}.
		/// </summary>
		private string dicationaryToString(Dictionary<string, string> dic) {
			if (dic == null || dic.Count == 0) {
				return null;
			}

			String jsonList = "{ \"array\":[";
			int count = dic.Count;
			int index = 0;
			foreach (KeyValuePair<string, string> kvp in dic) {
				jsonList = jsonList + "{\"k\":" + jsonString(kvp.Key) + ",";
				jsonList = jsonList + "\"v\":" + jsonString(kvp.Value) + "}";
				// Every pair except the last is followed by a comma; the last gets the closing
				// "]}" instead, which is why the count is compared with the index.
				if (index < count - 1) {
					jsonList += ",";
				} else {
					jsonList += "]}";
				}

				++index;
			}

			return jsonList;
		}

		/// <summary>
		/// Uses the same wrapper as the dictionary form, but the array holds bare strings, and null
		/// elements are written as "". The result is logged before it is returned.
		/// </summary>
		private string listToString(List<string> list) {
			if (list == null || list.Count == 0) {
				return null;
			}

			String jsonList = "{ \"array\":[";
			int count = list.Count;
			int index = 0;
			foreach(string content in list) {
				jsonList = jsonList + jsonString(content);
				if (index < count - 1) {
					jsonList += ",";
				} else {
					jsonList += "]}";
				}

				++index;
			}

			Debug.Log("listToString:" + jsonList);
			return jsonList;
		}

		// A JSON string, quoted and escaped by the plug-in's MiniJSON; null as "".
		private static string jsonString(string text) {
			return MiniJSON.jsonEncode(text ?? string.Empty);
		}

		private static readonly string JavaClassName = "com.adsforce.sdk.unity.UnityPlugin";
		private static readonly string JavaClassStaticMethod_InitSdk = "initSdk";
		private static readonly string JavaClassStaticMethod_ThirdZFReportWithProductPrice = "thirdZFReportWithProductPrice";
		private static readonly string JavaClassStaticMethod_GoogleZFReportWithProductPrice = "googleZFReportWithProductPrice";
		private static readonly string JavaClassStaticMethod_CustomerEventWithValue = "customerEventWithValue";
		private static readonly string JavaClassStaticMethod_CustomerEventWithMap = "customerEventWithMap";
		private static readonly string JavaClassStaticMethod_CustomerEventWithList = "customerEventWithList";
		private static readonly string JavaClassStaticMethod_EnableCustomerEvent = "enableCustomerEvent";
		private static readonly string JavaClassStaticMethod_EnableLogger = "enableLogger";
		private static readonly string JavaClassStaticMethod_EnableDnsMode = "enableDnsMode";
		private static readonly string JavaClassStaticMethod_AddDnsMappingServers = "addDnsMappingServers";
		private static readonly string JavaClassStaticMethod_IsDnsModeEnable = "isDnsModeEnable";
		private static readonly string JavaClassStaticMethod_SetDeepLink = "setDeepLink";
		private static readonly string JavaClassStaticMethod_SetAndroidId = "setAndroidId";
		private static readonly string JavaClassStaticMethod_SetCustomerId = "setCustomerId";
	}
}
