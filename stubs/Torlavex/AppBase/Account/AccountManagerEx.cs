// Stand-in for the Torlavex SDK's login extensions of the account manager.
using System.Threading.Tasks;

namespace Torlavex.AppBase.Account
{
    public static class AccountManagerEx
    {
        #region 方法
        public static Task<bool> TryAutoLoginAsync(this AccountManager account)
        {
            return account.TryAutoLoginAsync();
        }
        #endregion
    }
}
