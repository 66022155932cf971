// Stand-in for the Torlavex SDK's WeChat/Alipay login options.
namespace Torlavex.AppBase.Account
{
    public class WxAliAccountOptions
    {
        #region 属性
        public bool EnabledTrialCodeLogin { get; set; }
        #endregion
    }
}
