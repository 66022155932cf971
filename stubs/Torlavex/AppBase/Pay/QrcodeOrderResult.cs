// Stand-in for the Torlavex SDK's created QR order.
using System.Windows.Media;

namespace Torlavex.AppBase.Pay
{
    public class QrcodeOrderResult
    {
        #region 属性
        public ImageSource QrcodeImage { get; set; }
        #endregion
    }
}
