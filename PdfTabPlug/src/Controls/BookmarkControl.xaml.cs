using System.Windows;
using System.Windows.Controls;

namespace PdfTabPlug.Controls
{
    /// <summary>
    /// BookmarkControl.xaml 的交互逻辑
    /// </summary>
    public partial class BookmarkControl : UserControl
    {
        public BookmarkControl()
        {
            // Loads the XAML layout. Named elements are null before this call.
            InitializeComponent();
        }

        /// <summary>
        /// A tree view's selection can't be bound, so it is handed to the view model here.
        /// </summary>
        private void treeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (DataContext is BookmarkControlVm vm)
            {
                vm.SelectedItem = e.NewValue as BookmarkItem;
            }
        }
    }
}
