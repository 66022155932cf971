/*
 * Code-behind for an invoice window. The constructor builds its XAML layout, and the close
 * button's click handler closes the window.
 */
using Torlavex.AppBase;
using TorlaVex.AccountPay.ViewModel;
using TorlaVex.Config;
using Torlavex.Models.App;
using Torlavex.Models.App.AppVersion;
using TorlaVex.Tool.Browsers.Statics;
using TorlaVex.Tool.Net;
using TorlaVex.Tool.Utils;
using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// InvoiceWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InvoiceWindow : Window
    {
        public InvoiceWindow()
        {
            InitializeComponent();
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
