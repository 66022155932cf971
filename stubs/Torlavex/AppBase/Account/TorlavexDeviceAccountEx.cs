// Stand-in for the Torlavex SDK's device-ID login: sign-in is not rebuilt, so registering it does nothing.
using System.Threading.Tasks;

namespace Torlavex.AppBase.Account
{
    public static class TorlavexDeviceAccountEx
    {
        #region 方法
        public static AccountManager RegisterTorlavexDeviceAccount(this AccountManager account)
        {
            return account;
        }

        public static AccountManager EnableUsingTorlavexDeviceVipInfo(this AccountManager account, bool enabled)
        {
            return account;
        }

        /// <summary>
        /// Neither the cached login nor the device ID can be checked against the server.
        /// </summary>
        public static Task<bool> TryAutoLoginWithCacheOrTorlavexDeviceAsync(this AccountManager account)
        {
            return account.TryAutoLoginAsync();
        }
        #endregion
    }
}
