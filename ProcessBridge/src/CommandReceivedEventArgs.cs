/*
 * Pairs a command name with its argument text for event handlers; both values are fixed when the
 * object is constructed.
 */
using System;

namespace ProcessBridge
{
    public class CommandReceivedEventArgs : EventArgs
    {
        #region 属性
        public string Command { get; }
        public string Args { get; }
        #endregion

        #region 构造方法
        public CommandReceivedEventArgs(string command, string args)
        {
            Command = command;
            Args = args;
        }
        #endregion
    }
}
