using System.Windows;

namespace TorlaVex.Config
{
    /// <summary>
    /// Language strings from the application's merged language dictionaries.
    /// </summary>
    public static class LanguageHelper
    {
        #region 方法
        /// <summary>
        /// The string for the key; the key itself when there is none.
        /// </summary>
        public static string GetValue(string key)
        {
            return Application.Current?.TryFindResource(key) as string ?? key;
        }
        #endregion
    }
}
