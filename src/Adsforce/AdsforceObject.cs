/*
 * Keeps one persistent receiver for deep-link callbacks. getInstance creates it on a root object
 * named GameObject_Callback_Name, so messages sent to that name reach it, and DontDestroyOnLoad
 * keeps it across scene loads. Each callback is decoded and handed, as a bean, to the single
 * handler set by setDeepLink.
 */
using System;
using System.Collections;
using UnityEngine;
using AdsforceXXJSON;

namespace Adsforce {
	public class AdsforceObject : MonoBehaviour {
		public static readonly string GameObject_Callback_Name = "AdsforceObject";
		public static readonly string Java_Callback_Function = "onDeepLinkCallback";

		private static AdsforceObject instance;
		private Action<AdsforceDeepLinkBean> deepLinkCallback;

		public static AdsforceObject getInstance() {
			if (instance == null) {
				GameObject go = new GameObject(GameObject_Callback_Name);
				instance = go.AddComponent<AdsforceObject>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}

		public void setDeepLink(Action<AdsforceDeepLinkBean> callback) {
			deepLinkCallback = callback;
		}

		// Called by the plugin through UnitySendMessage; its name is Java_Callback_Function.
		public void onDeepLinkCallback(string json) {
			Hashtable table = MiniJSON.jsonDecode(json) as Hashtable;
			// Arrays, invalid text and empty input all stop here. A valid object with no handler
			// set is dropped silently.
			if (table == null) {
				Debug.Log("===> AdsforceObject.onDeepLinkCallback(), error: not a JSON object: " + json);
				return;
			}
			if (deepLinkCallback != null) {
				deepLinkCallback(new AdsforceDeepLinkBean(table));
			}
		}
	}
}
