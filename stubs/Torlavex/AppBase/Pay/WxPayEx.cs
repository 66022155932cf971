// Stand-in for the Torlavex SDK's WeChat QR payment: offers the pay type in goods windows.
using Torlavex.Models.App;

namespace Torlavex.AppBase.Pay
{
    public static class WxPayEx
    {
        #region 方法
        public static PaymentManager RegisterWxQrcodePay(this PaymentManager payment, WxQrcodePayConfig config)
        {
            payment.RegisterQrcodePay(new PayTypeInfo(PayType.Wxpay));
            return payment;
        }
        #endregion
    }
}
