using System;

namespace Uninstall.Utils
{
    /// <summary>
    /// One shared instance of T per process, made on first use.
    /// </summary>
    public static class SingleInstanceBuilder<T> where T : class, new()
    {
        #region 字段
        private static readonly Lazy<T> _instance = new Lazy<T>(() => new T());
        #endregion

        #region 方法
        public static T Get()
        {
            return _instance.Value;
        }
        #endregion
    }
}
