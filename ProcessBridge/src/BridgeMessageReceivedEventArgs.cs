/*
 * Carries the text of one received line to Received handlers; the message is fixed at
 * construction.
 */
using System;

namespace ProcessBridge
{
    public class BridgeMessageReceivedEventArgs : EventArgs
    {
        #region 属性
        public string Message { get; }
        #endregion

        #region 构造方法
        public BridgeMessageReceivedEventArgs(string message)
        {
            Message = message;
        }
        #endregion
    }
}
