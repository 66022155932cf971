/*
 * Tools ribbon code-behind; it only loads its XAML.
 */
using System.Windows.Controls;

namespace PdfTabPlug.Controls
{
    public partial class ToolsRibbonControl : UserControl
    {
        public ToolsRibbonControl()
        {
            InitializeComponent();
        }
    }
}
