using Uninstall.Models;

namespace Uninstall.ViewModels
{
    /// <summary>
    /// What the uninstall actions share: the installed product.
    /// </summary>
    public class UninstallContext
    {
        #region 属性
        public ProductInfo ProductInfo { get; set; }
        #endregion
    }
}
