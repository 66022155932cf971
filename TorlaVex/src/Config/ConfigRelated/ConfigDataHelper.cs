using System;
using System.Configuration;

namespace TorlaVex.Config.ConfigRelated
{
    /// <summary>
    /// Configuration values from the program's appSettings.
    /// </summary>
    public class ConfigDataHelper
    {
        #region 方法
        /// <summary>
        /// The value of key converted to T; default(T) when it is missing or doesn't convert.
        /// </summary>
        public T GetOrDefault<T>(string key)
        {
            var value = ConfigurationManager.AppSettings[key];
            if (value == null)
                return default;

            try
            {
                return (T)Convert.ChangeType(value, typeof(T));
            }
            catch (FormatException)
            {
                return default;
            }
        }
        #endregion
    }
}
