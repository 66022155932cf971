using CamoryPDF.Extensions.Controls;
using CamoryPDF.ViewModels;
using CamoryUI;
using Microsoft.Win32;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using TorlaVex.Tool.Enums;

namespace CamoryPDF
{
    /// <summary>
    /// The main window: the tab bar, the ribbon items of the selected page and the page itself; the
    /// file commands go to the selected page's view model.
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 属性
        private static GlobalVm Global => GlobalVm.Default;

        private static TabPageVm SelectedPageVm => Global.TabbarControlDataContext.TabItems.SelectedItem?.Page?.PageVm;
        #endregion

        #region 构造方法
        public MainWindow()
        {
            InitializeComponent();
            Global.PageCollection.Add(new MainPageItem { Header = "L_PdfTab_ReadingEditor".GetLang(), ToolType = MainToolType.Reader });
            Global.PageCollection.Add(new MainPageItem { Header = "L_PdfTab_FormatConverter".GetLang(), ToolType = MainToolType.Tool });
            Global.PropertyChanged += Global_PropertyChanged;
            DataContext = Global;
        }
        #endregion

        #region 方法
        /// <summary>
        /// Opens the file in a tab made by the first plug that accepts it, or selects its tab when it
        /// is open already.
        /// </summary>
        public void OpenFile(string path)
        {
            var args = new[] { path };
            var plug = App.Plugs.FirstOrDefault(p => p.CanOpenFile(args));
            if (plug == null)
                return;

            var tabbar = Global.TabbarControlDataContext;
            var id = plug.CreatePageID(args);
            if (tabbar.TabIsOpened(id))
            {
                tabbar.TabItems.SelectedItem = tabbar.TabItems.First(p => p.Id == id);
                return;
            }

            // The tab is in the bar before its page loads: a page whose loading is given up (a
            // cancelled password) closes its own tab.
            var page = plug.LoadPage(args);
            var item = new TabItemVm { Id = id, Page = page };
            tabbar.TabItems.Add(item);
            page.LoadPageVm(plug, args);
            if (tabbar.TabItems.Contains(item))
                tabbar.TabItems.SelectedItem = item;
        }

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            var filters = App.Plugs.SelectMany(p => p.SupportedFileInfos)
                .GroupBy(p => p.Desc)
                .Select(g => g.Key.GetLang() + "|" + string.Join(";", g.Select(p => "*" + p.FileExtension)));
            var dlg = new OpenFileDialog { Filter = string.Join("|", filters), Multiselect = true };
            if (dlg.ShowDialog(this) != true)
                return;

            foreach (var path in dlg.FileNames)
            {
                OpenFile(path);
            }
        }

        private void Save_Click(object sender, RoutedEventArgs e) => SelectedPageVm?.Save();

        private void SaveAs_Click(object sender, RoutedEventArgs e) => SelectedPageVm?.SaveAs();

        private void Undo_Click(object sender, RoutedEventArgs e) => SelectedPageVm?.Undo();

        private void Redo_Click(object sender, RoutedEventArgs e) => SelectedPageVm?.Redo();

        private void Print_Click(object sender, RoutedEventArgs e) => SelectedPageVm?.Print();

        /// <summary>
        /// The host shows the selected tab's page only: the page it left is dropped from the
        /// journal, so Backspace or Alt+Left has nothing to go back to.
        /// </summary>
        private void PageHost_Navigated(object sender, NavigationEventArgs e)
        {
            while (((Frame)sender).RemoveBackEntry() != null)
            {
            }
        }

        private void CloseTab_Click(object sender, RoutedEventArgs e)
        {
            Global.TabbarControlDataContext.CloseTab((TabItemVm)((FrameworkElement)sender).DataContext);
        }

        /// <summary>
        /// The ribbon item chosen selects the main page of its tool type, as the step guide expects.
        /// </summary>
        private void RibbonTabList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (RibbonTabList.SelectedItem is RibbonItem item)
                Global.SelectPage = Global.PageCollection.FirstOrDefault(p => p.ToolType == item.ToolType);
        }

        private void Global_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(GlobalVm.SelectPage) || Global.SelectPage == null)
                return;

            RibbonTabList.SelectedItem = RibbonTabList.Items.OfType<RibbonItem>()
                .FirstOrDefault(p => p.ToolType == Global.SelectPage.ToolType) ?? RibbonTabList.SelectedItem;
        }
        #endregion
    }
}
