// Stand-in for the Torlavex SDK's pay type choice shown in a goods window.
using Torlavex.Models.App;

namespace Torlavex.AppBase.Pay
{
    public class PayTypeInfo
    {
        #region 属性
        public PayType PayType { get; }

        public string Name => PayType == PayType.Wxpay ? "微信支付" : PayType == PayType.Alipay ? "支付宝支付" : PayType.ToString();
        #endregion

        #region 构造方法
        public PayTypeInfo(PayType payType)
        {
            PayType = payType;
        }
        #endregion
    }
}
