// Stand-in for the Torlavex SDK's VIP trial: records that it is on; no trial is granted.
namespace Torlavex.AppBase.Account
{
    public static class TrialCodeAccountEx
    {
        #region 方法
        public static AccountManager EnabledVipTrial(this AccountManager account)
        {
            account.IsVipTrialEnabled = true;
            return account;
        }
        #endregion
    }
}
