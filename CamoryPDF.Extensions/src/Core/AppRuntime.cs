using Microsoft.Extensions.Logging;
using TorlaVex.Config;

namespace CamoryPDF.Extensions.Core
{
    /// <summary>
    /// What the running program tells the parts: its name (from the app config), the user's view
    /// settings, its host and the loggers.
    /// </summary>
    public class AppRuntime
    {
        #region 属性
        public static AppRuntime Default { get; } = new AppRuntime();

        public string AppName => AccountConfig.AppName;

        public AppSettings Settings { get; } = new AppSettings();

        public AppHost Host { get; } = new AppHost();

        public ILoggerFactory LoggerFactory { get; } = new LoggerFactory();

        public ILogger Logger => LoggerFactory.CreateLogger(AppName);
        #endregion

        #region 方法
        public ILogger<T> CreateLogger<T>()
        {
            return LoggerFactory.CreateLogger<T>();
        }
        #endregion
    }
}
