using Torlavex.Models.App;

namespace TorlaVex.Config
{
    /// <summary>
    /// Channel texts.
    /// </summary>
    public static class PublishPlatformEx
    {
        #region 方法
        /// <summary>
        /// The channel's suffix shown beside the version: none for the official channel, the channel
        /// name otherwise.
        /// </summary>
        public static string GetPaymentSuffix(PublishPlatform platform)
        {
            return platform == PublishPlatform.Official ? "" : platform.ToString();
        }
        #endregion
    }
}
