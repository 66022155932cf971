// Stand-in for the Torlavex SDK's options for opening a goods window.
namespace Torlavex.AppBase.Common
{
    public class GoodsWindowSettings
    {
        #region 属性
        /// <summary>
        /// Where the purchase page was opened from; the view model's Source when it has none.
        /// </summary>
        public string PageSource { get; set; }

        public bool IsMaskOverlayVisibleOnOwnerWindow { get; set; }
        #endregion
    }
}
