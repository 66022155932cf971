// Stand-in for the Torlavex SDK's Alipay QR payment settings.
namespace Torlavex.AppBase.Pay
{
    public class AliQrcodePayConfig
    {
        #region 属性
        public string AppId { get; set; }
        #endregion
    }
}
