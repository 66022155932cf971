// Stand-in for Torlavex.AppBase.AppManager of the Torlavex SDK (not served; its servers can't be reached).
namespace Torlavex.AppBase
{
    public class AppManager
    {
        #region 属性
        public static AppManager Current { get; } = new AppManager();

        public ABTestManager ABTest { get; } = new ABTestManager();
        #endregion
    }
}
