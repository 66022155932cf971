// Stand-in for the Torlavex SDK's A/B test configuration (where the role file would be downloaded from).
namespace Torlavex.AppBase
{
    public class ABTestConfig
    {
        #region 属性
        public string DownloadUrl { get; set; }
        #endregion
    }
}
