// Stand-in for the Torlavex SDK's goods window loading/loaded event data.
using System;
using System.Windows;
using Torlavex.AppBase.Pay;

namespace Torlavex.AppBase
{
    public class GoodsWindowLoadEventArgs : EventArgs
    {
        #region 属性
        public Window Window { get; }

        public GoodsWindowVm ViewModel { get; }
        #endregion

        #region 构造方法
        public GoodsWindowLoadEventArgs(Window window, GoodsWindowVm viewModel)
        {
            Window = window;
            ViewModel = viewModel;
        }
        #endregion
    }
}
