/*
 * Static entry points that each forward to one shared AdsforceCall, which getCall creates on first
 * use; the class holds no other state.
 */
namespace Adsforce {
	public class AdsforceApi {
		private static AdsforceCall call;

		private static AdsforceCall getCall() {
			if (call == null) {
				call = new AdsforceCall();
			}
			return call;
		}

		public static void initAdsforceSDK(string devKey, string publicKey, string trackUrl, string channelId, string appid) {
			getCall().initAdsforceSDK(devKey, publicKey, trackUrl, channelId, appid);
		}

		public static void enableCustomerEvent(bool enable) {
			getCall().enableCustomerEvent(enable);
		}

		public static void customerEventWithValue(string key, string value) {
			getCall().customerEventWithValue(key, value);
		}
	}
}
