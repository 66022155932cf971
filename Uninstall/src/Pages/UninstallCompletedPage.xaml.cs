/*
 * Code-behind that only loads the completed page's XAML; it holds no logic.
 */
using System.Windows.Controls;

namespace Uninstall.Pages
{
    public partial class UninstallCompletedPage : UserControl
    {
        public UninstallCompletedPage()
        {
            InitializeComponent();
        }
    }
}
