/*
 * Code-behind for the uninstall retention window. On close it stops its view model's countdown,
 * and hovering the image shows the Tips popup.
 */
using Torlavex.AppBase;
using Torlavex.AppBase.Enterprise;
using Torlavex.Common.Logs;
using Torlavex.Models.Enterprise;
using TorlaVex.Config;
using TorlaVex.Tool.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// UninstallRetentionPage.xaml 的交互逻辑
    /// </summary>
    public partial class UninstallRetentionPage : Window
    {
        public UninstallRetentionPage()
        {
            InitializeComponent();
            // When the window closes, this tells the view model to stop its countdown. If
            // DataContext is not an UninstallRetentionVm, the ?. makes the call do nothing.
            Closed += (s, e) => (DataContext as ViewModel.UninstallRetentionVm)?.StopCountdown();
        }

        private void Image_MouseEnter(object sender, MouseEventArgs e)
        {
            Tips.IsOpen = true;
        }

        /// <summary>
        /// Hides Tips again so it appears only while the pointer is over the image.
        /// </summary>
        private void Image_MouseLeave(object sender, MouseEventArgs e)
        {
            Tips.IsOpen = false;
        }
    }
}
