using System;
using System.Windows;

namespace Uninstall.ViewModels
{
    /// <summary>
    /// One page of the uninstall flow, made when first shown.
    /// </summary>
    public class UninstallPageItem
    {
        #region 字段
        private readonly Func<FrameworkElement> _createPage;

        private FrameworkElement _page;
        #endregion

        #region 属性
        /// <summary>
        /// The page shown while the uninstall actions run.
        /// </summary>
        public bool IsUninstallingPage { get; }

        /// <summary>
        /// Whether PreviousPage may leave this page.
        /// </summary>
        public bool CanGoBack { get; }

        public FrameworkElement Page => _page ?? (_page = _createPage());
        #endregion

        #region 构造方法
        private UninstallPageItem(Func<FrameworkElement> createPage, bool isUninstallingPage, bool canGoBack)
        {
            _createPage = createPage;
            IsUninstallingPage = isUninstallingPage;
            CanGoBack = canGoBack;
        }
        #endregion

        #region 方法
        public static UninstallPageItem Create<TPage>(bool isUninstallingPage, bool canGoBack) where TPage : FrameworkElement, new()
        {
            return new UninstallPageItem(() => new TPage(), isUninstallingPage, canGoBack);
        }
        #endregion
    }
}
