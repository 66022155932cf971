/*
 * Exposes A/B test role values as static string properties, each looked up by key in the current
 * app's A/B test service; the properties store nothing and query again on every read.
 */
using Torlavex.AppBase;

namespace ABTestManager
{
    public class ABTestAccountHelper
    {
        public static string ABUseCajWebApi => AppManager.Current.ABTest.GetRole("abUseCajWebApi");
        public static string ABUseOcrTranslation=>AppManager.Current.ABTest.GetRole("abUseOcrTranslation");
        public static string WxDeviceTest=>AppManager.Current.ABTest.GetRole("abWxDeviceTest");
        public static string PriceTest20250212=>AppManager.Current.ABTest.GetRole("abPriceTest20250212");
        public static string NewPriceTest20251217=>AppManager.Current.ABTest.GetRole("abNewPriceTest20251217");
        /// <summary>
        /// Unlike the other keys, this one has no "ab" prefix and is passed to GetRole as written.
        /// </summary>
        public static string UninstallRetentionTest=>AppManager.Current.ABTest.GetRole("UninstallRetentionTest_0701");
    }
}
