namespace CamoryPDF.Extensions.Core
{
    /// <summary>
    /// The environment the program runs in; development builds log more.
    /// </summary>
    public class AppHostEnvironment
    {
        #region 属性
        public bool IsDevelopment { get; set; }
        #endregion
    }
}
