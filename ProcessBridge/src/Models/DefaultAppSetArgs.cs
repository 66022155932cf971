/*
 * Settings for the DefaultAppSet command: Command holds the command name, and IsDefaultOpenMethod
 * holds the flag value.
 */
namespace ProcessBridge.Models
{
    public class DefaultAppSetArgs
    {
        #region 字段/常量
        public const string Command = "DefaultAppSet";
        #endregion

        #region 属性
        public bool IsDefaultOpenMethod { get; set; }
        #endregion
    }
}
