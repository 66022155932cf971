using CamoryPDF.Extensions.Controls;
using CamoryUI;
using System.Collections.ObjectModel;
using System.Linq;

namespace CamoryPDF.ViewModels
{
    /// <summary>
    /// The main window's state that the tab pages reach: the open tabs, the main pages (reader,
    /// tools) with the one on show, and the recently saved files.
    /// </summary>
    public class GlobalVm : UIVm
    {
        #region 字段
        private MainPageItem _selectPage;
        #endregion

        #region 属性
        public static GlobalVm Default { get; } = new GlobalVm();

        public TabbarControlVm TabbarControlDataContext { get; } = new TabbarControlVm();

        public ObservableCollection<MainPageItem> PageCollection { get; } = new ObservableCollection<MainPageItem>();

        public MainPageItem SelectPage
        {
            get => _selectPage;
            set => SetValue(ref _selectPage, value);
        }

        /// <summary>
        /// Paths of the files saved lately, the newest first.
        /// </summary>
        public ObservableCollection<string> RecentFiles { get; } = new ObservableCollection<string>();
        #endregion

        #region 方法
        /// <summary>
        /// Puts the page's file first among the recent files; false when the page has no file.
        /// </summary>
        public bool TrySaveRecentItemFromPageVm(TabPageVm pageVm)
        {
            var path = pageVm?.Args?.FirstOrDefault();
            if (string.IsNullOrEmpty(path))
                return false;

            RecentFiles.Remove(path);
            RecentFiles.Insert(0, path);
            return true;
        }
        #endregion
    }
}
