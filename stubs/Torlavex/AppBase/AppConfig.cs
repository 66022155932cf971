// Stand-in for the Torlavex SDK's app configuration.
using Torlavex.Models.App;

namespace Torlavex.AppBase
{
    public class AppConfig
    {
        #region 属性
        public AppInfo AppInfo { get; set; }

        public ABTestConfig ABTestConfig { get; set; }

        public string SemInstallerNameFile { get; set; }

        public string SemApiConfigUrl { get; set; }
        #endregion
    }
}
