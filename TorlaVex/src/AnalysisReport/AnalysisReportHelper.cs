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

        public static void ReportMainWinodw_ButtonClick(string button, string source)
        {
            Send("MainWindow_ButtonClick", new CustomEventParams { { "Button", button }, { "Source", source } });
        }

        private static void Send(string eventName, CustomEventParams values)
        {
            AppManager.Current.Analysis.SendEvent(new CustomEventData { EventName = eventName, Params = values });
        }
        #endregion
    }
}
