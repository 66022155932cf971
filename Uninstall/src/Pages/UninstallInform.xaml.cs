/*
 * Code-behind that only loads this page's XAML; it holds no logic.
 */
using System.Windows.Controls;

namespace Uninstall.Pages
{
    public partial class UninstallInform : UserControl
    {
        public UninstallInform()
        {
            InitializeComponent();
        }
    }
}
