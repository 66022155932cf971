namespace CamoryPDF.Extensions.Core
{
    /// <summary>
    /// The user's reading settings: Scale is a zoom such as "150%" or a fit mode ("自适应宽高",
    /// "自适应宽度"), SetType the page layout ("单页", "双页"); null while unset.
    /// </summary>
    public class AppSettings
    {
        #region 属性
        public string Scale { get; set; }

        public string SetType { get; set; }
        #endregion
    }
}
