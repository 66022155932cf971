using CamoryPDF.Extensions.Plugs;
using CamoryPDF.Extensions.View;
using ImageTabPlug;
using PdfTabPlug;
using PelroDor.Pdf;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using TorlaVex.AccountPay;
using TorlaVex.Tool.Enums;

namespace CamoryPDF
{
    /// <summary>
    /// The program's start: pdfium, the account service and the tab plugs, then the main window and
    /// the command line.
    /// </summary>
    public partial class App : Application
    {
        #region 属性
        public static IPagePlug[] Plugs { get; } = { new PdfEditorPagePlug(), new ImageEditorPagePlug() };
        #endregion

        #region 方法
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            Pdfium.FPDF_InitLibrary();
            AccountHelper.Instance.InitDataSource();
            foreach (var plug in Plugs)
            {
                plug.Init();
                Resources.MergedDictionaries.Add(plug.GetLangRes("zh-CN"));
            }

            var window = new MainWindow();
            MainWindow = window;
            window.Show();
            HandleArgs(window, e.Args);
        }

        /// <summary>
        /// Arguments as the context menu and the uninstaller give them: OpenFIle "a|b", a ConvertType
        /// name with "a|b", UninstallVIP or --uninstall-act, or a plain path.
        /// </summary>
        private static void HandleArgs(MainWindow window, string[] args)
        {
            if (args.Length == 0)
                return;

            var paths = args.Length > 1 ? args[1].Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
            if (args[0] == "UninstallVIP" || args[0] == "--uninstall-act")
            {
                // A user who neither pays nor gives up goes on with the uninstall: the uninstaller
                // beside the program closes it and runs msiexec.
                if (!PayHelper.Instance.ShowUninstallRetention() && !PayHelper.Instance.GiveUpUninstall)
                {
                    Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Uninstall.exe"));
                    Current.Shutdown();
                }
            }
            else if (args[0] == "OpenFIle")
            {
                foreach (var path in paths)
                {
                    window.OpenFile(path);
                }
            }
            else if (!File.Exists(args[0]) && Enum.GetNames(typeof(ConvertType)).Contains(args[0]))
            {
                new ConverterMainWindow
                {
                    ConvertType = (ConvertType)Enum.Parse(typeof(ConvertType), args[0]),
                    FilePaths = paths
                }.Show();
            }
            else
            {
                window.OpenFile(args[0]);
            }
        }
        #endregion
    }
}
