/*
 * Code-behind for the converter ribbon control; it only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace PdfTabPlug.Controls
{
    /// <summary>
    /// ConverterRibbonControl.xaml 的交互逻辑
    /// </summary>
    public partial class ConverterRibbonControl : UserControl
    {
        public ConverterRibbonControl()
        {
            InitializeComponent();
        }
    }
}
