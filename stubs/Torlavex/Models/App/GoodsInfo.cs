// Stand-in for the Torlavex SDK's goods (a VIP plan for sale).
namespace Torlavex.Models.App
{
    public class GoodsInfo
    {
        #region 属性
        public string Id { get; set; }

        public string Name { get; set; }

        public VipType VipType { get; set; }

        public decimal Price { get; set; }

        public decimal OrgPrice { get; set; }

        public string Desc1 { get; set; }

        public bool Recommended { get; set; }
        #endregion
    }
}
