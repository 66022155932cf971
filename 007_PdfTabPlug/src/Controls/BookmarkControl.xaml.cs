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
    }
}
