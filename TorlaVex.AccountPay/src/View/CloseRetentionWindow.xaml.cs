/*
 * Window code-behind that loads its XAML layout and closes the window when its close button's
 * click handler runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// CloseRetentionWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CloseRetentionWindow : Window
    {
        public CloseRetentionWindow()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
