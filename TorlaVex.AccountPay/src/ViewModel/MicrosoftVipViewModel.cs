using Torlavex.AppBase.Pay;

namespace TorlaVex.AccountPay.ViewModel
{
    /// <summary>
    /// 微软渠道（非中文界面）购买会员界面的界面数据: the app's goods as the payment service lists them.
    /// </summary>
    public class MicrosoftVipViewModel : GoodsWindowVm
    {
        #region 属性
        public override string WindowName => "微软VIP界面";
        #endregion
    }
}
