/*
 * Entry point: first it may relaunch the exe from a temp path and return at once; otherwise it
 * runs the WPF App inside a single-instance Visual Basic application wrapper and cleans up the
 * exe's folder when App never started.
 */
using System;
using System.Windows;
using Uninstall.Configs;
using Uninstall.Utils;

namespace Uninstall
{
    internal class Program
    {
        private static App _app;

        [STAThread]
        private static void Main(string[] args)

        {
            // True means another copy was launched, so this process ends without opening any UI.
            if (ExeHelper.TryRunCurrentExeInTempPath(args))
            {
                return;
            }

            var singleInstanceApp = new SingleInstanceAppWrapper();

            singleInstanceApp.Startup += SingleInstanceApp_Startup;
            singleInstanceApp.Run(args);

            // Startup fires only in the first instance, so a later launch leaves _app null.
            // App.OnExit never ran in that case, so the folder is deleted here.
            if (_app == null)
            {
                ExeHelper.TryDeleteCurrentExeDirectory();
            }
        }

        private static void SingleInstanceApp_Startup(object sender, Microsoft.VisualBasic.ApplicationServices.StartupEventArgs e)
        {
            _app = new App();

            _app.InitializeComponent();
            _app.Run();

            // Cancel stops the wrapper from starting its own Windows Forms message loop after the
            // WPF app's Run has returned.
            e.Cancel = true;
        }
    }
}
