// Stand-in for the Torlavex SDK's order request.
namespace Torlavex.Models.App
{
    public class OrderInfo
    {
        #region 属性
        public string GoodsId { get; set; }

        public PayType PayType { get; set; }

        public string Source { get; set; }

        public decimal Price { get; set; }
        #endregion
    }
}
