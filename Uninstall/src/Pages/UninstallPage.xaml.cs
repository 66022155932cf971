/*
 * Code-behind that only loads the uninstall page's XAML; it holds no logic.
 */
using System.Windows.Controls;

namespace Uninstall.Pages
{
    public partial class UninstallPage : UserControl
    {
        public UninstallPage()
        {
            InitializeComponent();
        }
    }
}
