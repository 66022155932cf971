/*
 * Main window shows the product name, picked by publish channel once the window has loaded, and
 * refuses to close while an uninstall is running.
 */
using System.ComponentModel;
using System.Windows;
using TorlaVex.Config;
using Uninstall.ViewModels;

namespace Uninstall
{
    public partial class MainWindow : Window
    {
        private string AppUninstallName { get; set; }

        public MainWindow()
        {
            InitializeComponent();
            Loaded += MainWindow_Loaded;
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            AppUninstallName = GetAppName();
            AppName.Text = AppUninstallName;
        }

        public string GetAppName()
        {
            // One publish channel gets the prefixed product name, and every other channel gets the
            // plain one.
            switch (AccountConfig.PackageChannel)
            {
                case Torlavex.Models.App.PublishPlatform.QihuIntermodal:
                    return "幂果CAJ阅读转换器";
                default:
                    return "CAJ阅读转换器";
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing is cancelled only in the Uninstalling state, so the user can't interrupt a
            // running uninstall; in any other state the window closes normally.
            if (UninstallProgressVm.Instance.State == UninstallState.Uninstalling)
            {
                e.Cancel = true;
            }
        }
    }
}
