/*
 * A command name with its argument text, both as settable strings.
 */
namespace ProcessBridge.Models
{
    public class ProcessData
    {
        #region 属性
        public string Command { get; set; }

        public string Args { get; set; }
        #endregion
    }
}
