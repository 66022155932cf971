/*
 * Code-behind for the window used to issue an invoice. It builds its XAML layout, and its close
 * button handler closes the window.
 */
using TorlaVex.AccountPay.Source;
using TorlaVex.AccountPay.ViewModel;
using TorlaVex.Config;
using TorlaVex.Tool.Net;
using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// IssueAnInvoiceWindow.xaml 的交互逻辑
    /// </summary>
    public partial class IssueAnInvoiceWindow : Window
    {
        public IssueAnInvoiceWindow()
        {
            InitializeComponent();
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
