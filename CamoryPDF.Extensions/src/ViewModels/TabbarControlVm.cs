using CamoryUI;
using System.Linq;

namespace CamoryPDF.ViewModels
{
    /// <summary>
    /// The tab bar: the open tabs, the selected one, opening checks and closing.
    /// </summary>
    public class TabbarControlVm : UIVm
    {
        #region 属性
        public TabItemCollection TabItems { get; } = new TabItemCollection();
        #endregion

        #region 方法
        public bool TabIsOpened(string id)
        {
            return TabItems.Any(p => p.Id == id);
        }

        /// <summary>
        /// Removes the tab, releases what its page opened, and selects its neighbour when it was the
        /// selected one; null does nothing.
        /// </summary>
        public void CloseTab(TabItemVm tabItem)
        {
            var index = TabItems.IndexOf(tabItem);
            if (index < 0)
                return;

            // Read before the removal: the tab bar's bound selection turns null as the item goes.
            var wasSelected = TabItems.SelectedItem == tabItem;
            TabItems.RemoveAt(index);
            tabItem.Page?.PageVm?.Unload();
            if (wasSelected)
                TabItems.SelectedItem = TabItems.ElementAtOrDefault(index) ?? TabItems.LastOrDefault();
        }
        #endregion
    }
}
