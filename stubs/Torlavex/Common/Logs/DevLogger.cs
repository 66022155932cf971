// Stand-in for the Torlavex SDK's dev log: lines go to the trace listeners once logs are enabled.
using System;
using System.Diagnostics;

namespace Torlavex.Common.Logs
{
    public class DevLogger
    {
        #region 属性
        public bool Enabled { get; set; }
        #endregion

        #region 方法
        public void Info(string message, string tag = null)
        {
            if (Enabled) Trace.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} INFO [{tag}] {message}");
        }
        #endregion
    }
}
