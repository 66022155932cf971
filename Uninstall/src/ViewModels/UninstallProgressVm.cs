using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CamoryUI;
using Uninstall.Configs;
using Uninstall.Utils;

namespace Uninstall.ViewModels
{
    /// <summary>
    /// The one uninstall flow: the registered pages in order, the current one, and the actions run by
    /// Uninstall.
    /// </summary>
    public class UninstallProgressVm : UIVm
    {
        #region 字段
        private readonly List<UninstallPageItem> _pages = new List<UninstallPageItem>();

        private readonly List<UninstallAction> _actions = new List<UninstallAction>();

        private int _pageIndex = -1;

        private UninstallState _state;

        private bool _isRoleB;
        #endregion

        #region 属性
        public static UninstallProgressVm Instance => SingleInstanceBuilder<UninstallProgressVm>.Get();

        public UninstallState State
        {
            get { return _state; }
            set { SetValue(ref _state, value); }
        }

        /// <summary>
        /// Role B of the uninstall-retention test and not VIP: the discount offer is shown.
        /// </summary>
        public bool IsRoleB
        {
            get { return _isRoleB; }
            set { SetValue(ref _isRoleB, value); }
        }

        public FrameworkElement CurrentPage => _pageIndex >= 0 && _pageIndex < _pages.Count ? _pages[_pageIndex].Page : null;
        #endregion

        #region 方法
        public void RegisterPage(IEnumerable<UninstallPageItem> pages)
        {
            _pages.AddRange(pages);
            if (_pageIndex < 0 && _pages.Count > 0) GoToPage(0);
        }

        public void RegisterUninstallActions(IEnumerable<UninstallAction> actions)
        {
            _actions.AddRange(actions);
        }

        /// <summary>
        /// Shows the uninstalling page and runs the actions in order off the UI thread; when they are
        /// done the state is Uninstalled and the next page is shown.
        /// </summary>
        public async void Uninstall()
        {
            if (State != UninstallState.Unstart) return;
            State = UninstallState.Uninstalling;
            var uninstallingPage = _pages.FindIndex(p => p.IsUninstallingPage);
            if (uninstallingPage >= 0) GoToPage(uninstallingPage);

            var context = new UninstallContext
            {
                ProductInfo = RegistryHelper.GetProductInfo(AppInfo.Instance.ProductCode, AppInfo.Instance.RegistryHive, AppInfo.Instance.RegistryView),
            };
            await Task.Run(() =>
            {
                foreach (var action in _actions)
                {
                    // A failed step doesn't keep the next ones from running.
                    try
                    {
                        action(context);
                    }
                    catch
                    {
                    }
                }
            });
            State = UninstallState.Uninstalled;
            NextPage();
        }

        public void NextPage()
        {
            if (_pageIndex + 1 < _pages.Count) GoToPage(_pageIndex + 1);
        }

        public void PreviousPage()
        {
            if (_pageIndex > 0 && _pages[_pageIndex].CanGoBack) GoToPage(_pageIndex - 1);
        }

        public void Exit()
        {
            Application.Current.Shutdown();
        }

        private void GoToPage(int index)
        {
            _pageIndex = index;
            OnPropertyChanged(nameof(CurrentPage));
        }
        #endregion
    }
}
