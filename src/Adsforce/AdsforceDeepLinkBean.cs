/*
 * Copies a decoded deep-link object into fields; a null table leaves every field at its default.
 */
using System.Collections;

namespace Adsforce {
	// The deep link that the plugin reports: {"deepLink":"...","params":{...},"status":0}
	public class AdsforceDeepLinkBean {
		public string deepLink;
		public Hashtable parameters;
		public int status;

		public AdsforceDeepLinkBean(Hashtable json) {
			if (json == null) {
				return;
			}
			deepLink = json["deepLink"] as string;
			parameters = json["params"] as Hashtable;
			// MiniJSON gives numbers as double, so status is truncated to int; a missing or
			// non-numeric status leaves 0.
			if (json["status"] is double) {
				status = (int)(double)json["status"];
			}
		}
	}
}
