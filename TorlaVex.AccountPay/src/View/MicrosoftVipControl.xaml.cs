/*
 * Code-behind for a Window, not a UserControl. The constructor builds the XAML layout, and the
 * close button's click handler closes the window.
 */
using Torlavex.AppBase;
using TorlaVex.Config;
using Torlavex.Models.Account;
using Torlavex.Models.App;
using TorlaVex.Tool.Net;
using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// MicrosoftVipControl.xaml 的交互逻辑
    /// </summary>
    public partial class MicrosoftVipControl : Window
    {
        public MicrosoftVipControl()
        {
            InitializeComponent();
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
