// Stand-in for the Torlavex SDK's WeChat QR payment settings.
namespace Torlavex.AppBase.Pay
{
    public class WxQrcodePayConfig
    {
        #region 属性
        public string AppId { get; set; }
        #endregion
    }
}
