/*
 * Holds two private read-only version strings, one per mobile platform.
 */
namespace Adsforce {
    public class AdsforceConstant {
        private static readonly string Version_Of_Ios_In_Plugin = "1108";
        private static readonly string Version_Of_Android_In_Plugin = "1108";
    }
}
