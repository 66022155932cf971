// Stand-in for the Torlavex SDK's VIP trial: sign-in is not rebuilt, so no trial is granted and
// enabling it does nothing.
namespace Torlavex.AppBase.Account
{
    public static class TrialCodeAccountEx
    {
        #region 方法
        public static AccountManager EnabledVipTrial(this AccountManager account)
        {
            return account;
        }
        #endregion
    }
}
