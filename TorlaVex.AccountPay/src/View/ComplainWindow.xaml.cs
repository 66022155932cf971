/*
 * Window code-behind that loads its XAML layout and closes the window from its close button's
 * click handler.
 */
using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// ComplainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ComplainWindow : Window
    {
        public ComplainWindow()
        {
            InitializeComponent();
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
