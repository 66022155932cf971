// Stand-in for the Torlavex SDK's registration extensions of the service container.
using Torlavex.AppBase.Account;
using Torlavex.AppBase.Data;
using Torlavex.AppBase.Pay;

namespace Torlavex.AppBase
{
    public static class AppIocEx
    {
        #region 方法
        public static AppIoc RegisterAccountManager<T>(this AppIoc ioc) where T : AccountManager, new()
        {
            return ioc.Register<AccountManager, T>();
        }

        public static AppIoc RegisterDataManager<T>(this AppIoc ioc) where T : DataManager, new()
        {
            return ioc.Register<DataManager, T>();
        }

        public static AppIoc RegisterPaymentManager<T>(this AppIoc ioc) where T : PaymentManager, new()
        {
            return ioc.Register<PaymentManager, T>();
        }
        #endregion
    }
}
