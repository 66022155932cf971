/*
 * Window code-behind whose constructor only builds its XAML-defined content; no handlers or state
 * are declared here.
 */
using CamoryUI;
using System.Windows;
using System.Windows.Controls;

namespace PdfTabPlug.Windows
{
    /// <summary>
    /// SearchingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SearchingWindow : Window
    {
        public SearchingWindow()
        {
            InitializeComponent();
        }
    }
}
