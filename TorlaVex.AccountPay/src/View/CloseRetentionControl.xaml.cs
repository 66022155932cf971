/*
 * Window code-behind that loads its XAML and closes when its close button is clicked. PayHelper
 * opens it as the close-retention purchase window.
 */
using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// CloseRetentionControl.xaml 的交互逻辑
    /// </summary>
    public partial class CloseRetentionControl : Window
    {
        public CloseRetentionControl()
        {
            InitializeComponent();
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
