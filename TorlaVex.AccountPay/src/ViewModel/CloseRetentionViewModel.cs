/*
 * Data of the retention window shown after the purchase window closes; it only overrides
 * GoodsWindowVm's window name.
 */
using Torlavex.AppBase.Pay;

namespace TorlaVex.AccountPay.ViewModel
{
    /// <summary>
    /// 关闭购买界面后的挽留界面数据.
    /// </summary>
    public class CloseRetentionViewModel : GoodsWindowVm
    {
        #region 属性
        public override string WindowName => "VIP关闭挽留";
        #endregion
    }
}
