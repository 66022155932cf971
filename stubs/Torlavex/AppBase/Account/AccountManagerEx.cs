// Stand-in for the Torlavex SDK's login extensions of the account manager.
using System.Threading.Tasks;

namespace Torlavex.AppBase.Account
{
    public static class AccountManagerEx
    {
        #region 方法
        /// <summary>
        /// No cached login can be checked against the server: nobody gets signed in.
        /// </summary>
        public static Task<bool> TryAutoLoginAsync(this AccountManager account)
        {
            return Task.FromResult(account.IsLogin);
        }
        #endregion
    }
}
