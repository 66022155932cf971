// Stand-in for the Torlavex SDK's app identity.
namespace Torlavex.Models.App
{
    public class AppInfo
    {
        #region 属性
        public string AppIcon { get; set; }

        public string AppName { get; set; }

        public string Version { get; set; }

        public string Package { get; set; }

        public PublishPlatform Platform { get; set; }

        public string TorlavexApiKey { get; set; }
        #endregion
    }
}
