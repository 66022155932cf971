// Stand-in for the Torlavex SDK's ways to pay.
namespace Torlavex.Models.App
{
    public enum PayType
    {
        Wxpay,
        Alipay,
        Wps
    }
}
