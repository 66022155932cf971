// Stand-in for the Torlavex SDK's analytics: its server can't be reached, so events go to the dev log.
using System.Linq;
using Torlavex.Analysis.Models;
using Torlavex.Common;

namespace Torlavex.Analysis
{
    public class AnalysisManager
    {
        #region 方法
        public void SendEvent(CustomEventData data)
        {
            var values = data.Params == null ? "" : string.Join(", ", data.Params.Select(p => $"{p.Key}={p.Value}"));
            TorlavexDev.Logger.Info($"{data.EventName} {values}", "Analysis");
        }
        #endregion
    }
}
