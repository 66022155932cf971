using System;
using System.Configuration;
using System.IO;
using Torlavex.Models.App;

namespace TorlaVex.Config
{
    /// <summary>
    /// The app's identity and channel, read from the program's appSettings, with the product's values
    /// as defaults.
    /// </summary>
    public static class AccountConfig
    {
        #region 属性
        public static string AppName => Get(nameof(AppName), "CamoryPDF");

        public static string AppIcon => Get(nameof(AppIcon), "");

        public static string PackageName => Get(nameof(PackageName), "CamoryPDF");

        public static PublishPlatform PackageChannel =>
            Enum.TryParse(Get(nameof(PackageChannel), ""), true, out PublishPlatform channel) ? channel : PublishPlatform.Official;

        public static string AuthKey => Get(nameof(AuthKey), "");

        public static string PackageName_BZ => Get(nameof(PackageName_BZ), PackageName);

        public static string AuthKey_BZ => Get(nameof(AuthKey_BZ), "");

        public static string WechatAppId => Get(nameof(WechatAppId), "");

        public static string AliAppId => Get(nameof(AliAppId), "");

        /// <summary>
        /// Working folder for images sent to translation.
        /// </summary>
        public static string TranslatePath => Get(nameof(TranslatePath),
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), PackageName, "Translate"));

        /// <summary>
        /// The sample PDF shipped beside the program: the usage guide, whose opening starts the PDF
        /// tab's step guide (it is known by this name).
        /// </summary>
        public static string SampleFilePath => Get(nameof(SampleFilePath),
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "CAJ阅读编辑器使用说明.pdf"));
        #endregion

        #region 方法
        private static string Get(string key, string defaultValue)
        {
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }
        #endregion
    }
}
