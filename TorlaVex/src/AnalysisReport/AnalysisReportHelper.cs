/*
 * Each public method fills a CustomEventParams with fixed keys and its arguments, then passes it
 * with a fixed event name to Send. Send wraps both in CustomEventData for
 * AppManager.Current.Analysis.
 */
using Torlavex.Analysis.Models;
using Torlavex.AppBase;

namespace TorlaVex.AnalysisReport
{
    /// <summary>
    /// The app's analytics events, each sent through the SDK's analytics.
    /// </summary>
    public static class AnalysisReportHelper
    {
        #region 方法
        public static void Report_UserInfoPopup()
        {
            Send("UserInfoPopup", new CustomEventParams());
        }

        public static void Report_OpenVipPage(string source)
        {
            Send("OpenVipPage", new CustomEventParams { { "Source", source } });
        }

        public static void ReportLoadPage(string page, string source)
        {
            Send("LoadPage", new CustomEventParams { { "Page", page }, { "Source", source } });
        }

        public static void ReportConvertWinodw_ButtonClick(string window, string button)
        {
            Send("ConvertWindow_ButtonClick", new CustomEventParams { { "Window", window }, { "Button", button } });
        }

        public static void ReportReadingEditor_ButtonClick(string button, string source = "")
        {
            // Source defaults to empty, so the key is sent even when callers omit it.
            Send("ReadingEditor_ButtonClick", new CustomEventParams { { "Button", button }, { "Source", source } });
        }

        public static void ReportMainWinodw_ButtonClick(string button, string source)
        {
            Send("MainWindow_ButtonClick", new CustomEventParams { { "Button", button }, { "Source", source } });
        }

        public static void Report_IdentifyTranslation(string window, string button, string result = "", string reason = "", string other = "")
        {
            // Result, Reason and Other default to empty but are always sent, so every event has
            // all five keys.
            Send("IdentifyTranslation", new CustomEventParams { { "Window", window }, { "Button", button }, { "Result", result }, { "Reason", reason }, { "Other", other } });
        }

        /// <summary>
        /// A stage of one recognition: "2" when it starts, "3" when it ends.
        /// </summary>
        public static void Report_IdentifyTranslationProcess(string type, string stage)
        {
            Send("IdentifyTranslationProcess", new CustomEventParams { { "Type", type }, { "Stage", stage } });
        }

        /// <summary>
        /// Every report leaves this class through this method, so a change to the wrapping here
        /// changes every event.
        /// </summary>
        private static void Send(string eventName, CustomEventParams values)
        {
            // AppManager.Current must be set before any report is made.
            AppManager.Current.Analysis.SendEvent(new CustomEventData { EventName = eventName, Params = values });
        }
        #endregion
    }
}
