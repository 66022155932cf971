// Stand-in for the Torlavex SDK's developer tools: the dev log.
using Torlavex.Common.Logs;

namespace Torlavex.Common
{
    public static class TorlavexDev
    {
        #region 属性
        public static DevLogger Logger { get; } = new DevLogger();
        #endregion
    }
}
