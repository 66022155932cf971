/*
 * Window code-behind that loads its XAML layout and closes the window when its button's click
 * handler runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// CustomServiceWindow.xaml 的交互逻辑
    /// </summary>
    public partial class CustomServiceWindow : Window
    {
        public CustomServiceWindow()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
