// Stand-in for the Torlavex SDK's device-ID login: records the login way; no login happens.
using System.Threading.Tasks;
using Torlavex.Models.App;

namespace Torlavex.AppBase.Account
{
    public static class TorlavexDeviceAccountEx
    {
        #region 方法
        public static AccountManager RegisterTorlavexDeviceAccount(this AccountManager account)
        {
            if (!account.RegisteredAccountTypes.Contains(AccountType.TorlavexDevice)) account.RegisteredAccountTypes.Add(AccountType.TorlavexDevice);
            return account;
        }

        public static AccountManager EnableUsingTorlavexDeviceVipInfo(this AccountManager account, bool enabled)
        {
            account.IsUsingTorlavexDeviceVipInfo = enabled;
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
