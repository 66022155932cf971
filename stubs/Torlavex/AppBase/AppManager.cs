// Stand-in for Torlavex.AppBase.AppManager of the Torlavex SDK (not served; its servers can't be reached).
using System.Threading.Tasks;
using Torlavex.Analysis;
using Torlavex.AppBase.Account;
using Torlavex.AppBase.Pay;
using Torlavex.Common;
using Torlavex.Models.App;

namespace Torlavex.AppBase
{
    public class AppManager
    {
        #region 属性
        public static AppManager Current { get; } = new AppManager();

        public ABTestManager ABTest { get; } = new ABTestManager();

        public AppIoc Ioc { get; } = new AppIoc();

        public AppConfig Config { get; private set; }

        /// <summary>
        /// The app info given to SetAppConfig; null before.
        /// </summary>
        public AppInfo AppInfo => Config?.AppInfo;

        public AccountManager Account => Ioc.Resolve<AccountManager>();

        public PaymentManager Payment => Ioc.Resolve<PaymentManager>();

        public AnalysisManager Analysis { get; } = new AnalysisManager();
        #endregion

        #region 方法
        public void EnabledDevLogs()
        {
            TorlavexDev.Logger.Enabled = true;
        }

        public void SetAppConfig(AppConfig config)
        {
            Config = config;
        }

        /// <summary>
        /// The analytics and A/B config servers can't be reached: nothing is downloaded, and the A/B
        /// service keeps answering only the roles a caller set.
        /// </summary>
        public Task InitAnalysisAsync()
        {
            TorlavexDev.Logger.Info($"analytics for {AppInfo?.Package} run offline", nameof(InitAnalysisAsync));
            return Task.CompletedTask;
        }
        #endregion
    }
}
