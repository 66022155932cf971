// Stand-in for the Torlavex SDK's payment manager. Billing is not rebuilt: goods and orders can't be
// fetched from the payment server, so those calls fail and no payment ever succeeds. Goods windows are
// created and shown as the SDK does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Torlavex.AppBase.Common;
using Torlavex.Models.App;

namespace Torlavex.AppBase.Pay
{
    public class PaymentManager
    {
        #region 字段
        private Type _goodsWindowType;

        private Type _goodsVmType;
        #endregion

        #region 属性
        public List<PayTypeInfo> QrcodePayTypes { get; } = new List<PayTypeInfo>();
        #endregion

        #region 事件
        public event EventHandler<GoodsWindowLoadEventArgs> GoodsWindowLoading;

        public event EventHandler<GoodsWindowLoadEventArgs> GoodsWindowLoaded;

        public event EventHandler<GoodsWindowClosedEventArgs> GoodsWindowClosed;
        #endregion

        #region 方法
        /// <summary>
        /// Would poll the pay state of each QR order; no order is ever created here, so it does nothing.
        /// </summary>
        public void AutoQueryQrcodePayState()
        {
        }

        internal void RegisterQrcodePay(PayTypeInfo payType)
        {
            QrcodePayTypes.RemoveAll(p => p.PayType == payType.PayType);
            QrcodePayTypes.Add(payType);
        }

        public void RegisterGoodsWindow(Type windowType, Type vmType)
        {
            _goodsWindowType = windowType;
            _goodsVmType = vmType;
        }

        public virtual Task<GoodsInfo[]> GetGoodsByIdsAsync(string[] ids)
        {
            return Task.FromException<GoodsInfo[]>(new InvalidOperationException(
                $"The payment server can't be reached; goods {string.Join(",", ids ?? new string[0])} can't be fetched."));
        }

        /// <summary>
        /// The app's goods as the server lists them.
        /// </summary>
        public virtual Task<GoodsInfo[]> GetGoodsAsync()
        {
            return GetGoodsByIdsAsync(new string[0]);
        }

        public virtual Task<QrcodeOrderResult> CreateQrcodeOrderAsync(OrderInfo order, Window window)
        {
            return Task.FromException<QrcodeOrderResult>(new InvalidOperationException(
                $"The payment server can't be reached; no order for goods {order?.GoodsId} is created."));
        }

        /// <summary>
        /// Opens the registered goods window over the main window.
        /// </summary>
        public bool OpenGoodsWindow()
        {
            if (_goodsWindowType == null) throw new InvalidOperationException("No goods window is registered.");
            return OpenCustomGoodsWindow(_goodsWindowType, _goodsVmType, Application.Current?.MainWindow, null);
        }

        public bool OpenCustomGoodsWindow(Type windowType, Type vmType, Window owner, GoodsWindowSettings settings)
        {
            return OpenCustomGoodsWindow(windowType, () => (GoodsWindowVm)Activator.CreateInstance(vmType), owner, settings);
        }

        /// <summary>
        /// Shows the window with the view model as its DataContext until it closes, unless the view
        /// model says it can't open. Returns whether a payment succeeded in it.
        /// </summary>
        public bool OpenCustomGoodsWindow(Type windowType, Func<GoodsWindowVm> createVm, Window owner, GoodsWindowSettings settings)
        {
            var vm = createVm();
            if (!vm.CanOpen) return false;
            if (string.IsNullOrEmpty(vm.Source)) vm.Source = settings?.PageSource;

            var window = (Window)Activator.CreateInstance(windowType);
            vm.Window = window;
            window.DataContext = vm;
            if (owner != null && owner != window)
            {
                window.Owner = owner;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            var args = new GoodsWindowLoadEventArgs(window, vm);
            GoodsWindowLoading?.Invoke(this, args);
            window.Loaded += async (s, e) =>
            {
                await vm.InitializeAsync();
                GoodsWindowLoaded?.Invoke(this, args);
            };

            // The mask: the owner is dimmed while the goods window is open.
            var mask = settings?.IsMaskOverlayVisibleOnOwnerWindow == true && window.Owner != null;
            var opacity = owner?.Opacity ?? 1;
            if (mask) owner.Opacity = opacity / 2;
            try
            {
                window.ShowDialog();
            }
            finally
            {
                if (mask) owner.Opacity = opacity;
            }
            GoodsWindowClosed?.Invoke(this, new GoodsWindowClosedEventArgs(window, vm, vm.PaySuccess));
            return vm.PaySuccess;
        }
        #endregion
    }
}
