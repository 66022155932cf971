namespace TorlaVex.Config.ConfigRelated
{
    /// <summary>
    /// Where the parts read the app's configuration values.
    /// </summary>
    public static class ConfigManager
    {
        #region 方法
        public static ConfigDataHelper GetDataHelper()
        {
            return new ConfigDataHelper();
        }
        #endregion
    }
}
