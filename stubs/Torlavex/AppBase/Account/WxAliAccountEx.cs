// Stand-in for the Torlavex SDK's WeChat/Alipay login: sign-in is not rebuilt, so registering and
// choosing it do nothing.
using System;

namespace Torlavex.AppBase.Account
{
    public static class WxAliAccountEx
    {
        #region 方法
        public static AccountManager RegisterWxAliAccount(this AccountManager account, Action<WxAliAccountOptions> configure = null)
        {
            return account;
        }

        public static AccountManager UseWxAliAccount(this AccountManager account)
        {
            return account;
        }
        #endregion
    }
}
