namespace CamoryPDF.Extensions.Core
{
    /// <summary>
    /// The host the program runs in.
    /// </summary>
    public class AppHost
    {
        #region 属性
        public AppHostEnvironment Env { get; } = new AppHostEnvironment();
        #endregion
    }
}
