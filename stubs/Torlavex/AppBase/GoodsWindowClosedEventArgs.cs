// Stand-in for the Torlavex SDK's goods window closed event data.
using System.Windows;
using Torlavex.AppBase.Pay;

namespace Torlavex.AppBase
{
    public class GoodsWindowClosedEventArgs : GoodsWindowLoadEventArgs
    {
        #region 属性
        public bool PaySuccess { get; }
        #endregion

        #region 构造方法
        public GoodsWindowClosedEventArgs(Window window, GoodsWindowVm viewModel, bool paySuccess)
            : base(window, viewModel)
        {
            PaySuccess = paySuccess;
        }
        #endregion
    }
}
