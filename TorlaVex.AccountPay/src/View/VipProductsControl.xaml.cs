/*
 * Code-behind for a VIP products window. The user can drag the window by pressing the left mouse
 * button on it, and the close button closes it.
 */
using TorlaVex.AccountPay.Source;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// VipProductsControl.xaml 的交互逻辑
    /// </summary>
    public partial class VipProductsControl : Window
    {
        public VipProductsControl()
        {
            InitializeComponent();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so this check guards the call.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        private void Closebtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
