namespace Uninstall.Models
{
    /// <summary>
    /// What the product's Uninstall key holds for the uninstaller.
    /// </summary>
    public class ProductInfo
    {
        #region 属性
        public string InstallLocation { get; set; }
        #endregion
    }
}
