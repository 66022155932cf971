/*
 * Data for the ErrorReport command: the application name and an error text, both settable strings.
 */
namespace ProcessBridge.Models
{
    public class ErrorReportArgs
    {
        #region 字段/常量
        public const string Command = "ErrorReport";
        #endregion

        #region 属性
        public string AppName { get; set; }

        public string ErrorStr { get; set; }
        #endregion
    }
}
