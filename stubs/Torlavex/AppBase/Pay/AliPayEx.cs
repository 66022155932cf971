// Stand-in for the Torlavex SDK's Alipay QR payment: offers the pay type in goods windows.
using Torlavex.Models.App;

namespace Torlavex.AppBase.Pay
{
    public static class AliPayEx
    {
        #region 方法
        public static PaymentManager RegisterAliQrcodePay(this PaymentManager payment, AliQrcodePayConfig config)
        {
            payment.RegisterQrcodePay(new PayTypeInfo(PayType.Alipay));
            return payment;
        }
        #endregion
    }
}
