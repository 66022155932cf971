/*
 * Holds the open tabs in an observable list and keeps the selected tab beside it, announced
 * through the collection's own PropertyChanged event.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace CamoryPDF.ViewModels
{
    /// <summary>
    /// The open tabs and the one selected.
    /// </summary>
    public class TabItemCollection : ObservableCollection<TabItemVm>
    {
        #region 字段
        private TabItemVm _selectedItem;
        #endregion

        #region 属性
        public TabItemVm SelectedItem
        {
            get => _selectedItem;
            set
            {
                // Setting the tab already selected raises no notice. Null is accepted and clears
                // the selection.
                if (_selectedItem == value)
                    return;

                _selectedItem = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectedItem)));
            }
        }
        #endregion
    }
}
