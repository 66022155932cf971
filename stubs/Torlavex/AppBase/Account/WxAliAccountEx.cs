// Stand-in for the Torlavex SDK's WeChat/Alipay login: records the login way; no login happens.
using System;
using Torlavex.Models.App;

namespace Torlavex.AppBase.Account
{
    public static class WxAliAccountEx
    {
        #region 方法
        public static AccountManager RegisterWxAliAccount(this AccountManager account, Action<WxAliAccountOptions> configure = null)
        {
            var options = new WxAliAccountOptions();
            configure?.Invoke(options);
            account.IsTrialCodeLoginEnabled = options.EnabledTrialCodeLogin;
            if (!account.RegisteredAccountTypes.Contains(AccountType.WxAli)) account.RegisteredAccountTypes.Add(AccountType.WxAli);
            return account;
        }

        public static AccountManager UseWxAliAccount(this AccountManager account)
        {
            account.UsedAccountType = AccountType.WxAli;
            return account;
        }
        #endregion
    }
}
