/*
 * Displays an about window showing the product version of CamoryPDF.exe from the application base
 * directory and the payment suffix for the configured package channel. The button closes the
 * window.
 */
using TorlaVex.Config;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Torlavex.Models.App;
using CamoryUI;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// AboutAsControl.xaml 的交互逻辑
    /// </summary>
    public partial class AboutAsControl : Window
    {
        public AboutAsControl()
        {
            InitializeComponent();
           // The version comes from this executable's file version info, not from the running
           // assembly. GetVersionInfo throws if the file is missing.
           string CajdaPdfexePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CamoryPDF.exe");
            var ver = System.Diagnostics.FileVersionInfo.GetVersionInfo(CajdaPdfexePath);
            Version.Text = ver.ProductVersion;
            PackageChannel.Text = PublishPlatformEx.GetPaymentSuffix(AccountConfig.PackageChannel);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
