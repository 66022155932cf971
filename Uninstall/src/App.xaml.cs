/*
 * Starts the WPF uninstaller by parsing command-line options into CommandArgs, loading AppInfo and
 * reading the installed product's registry entry. When launched with "--set-uninstallpath", it
 * points the product's Uninstall registry values at the installed exe with the "UninstallVIP"
 * argument, then shuts down without showing any page. Otherwise it registers the three wizard
 * pages and the uninstall actions with the shared UninstallProgressVm singleton. On exit it tries
 * to delete the folder that holds the running exe.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Uninstall.Configs;
using Uninstall.Pages;
using Uninstall.UninstallActions;
using Uninstall.Utils;
using Uninstall.ViewModels;

namespace Uninstall
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // The bool result is ignored, so CommandArgs.Value may be null afterwards; its readers
            // use ?. and fall back to the registry.
            CommandArgs.TryParseFrom(e.Args);
            AppInfo.Instance.InitializeData();

            // Looked up before the branch but used only by the "--set-uninstallpath" mode; null
            // means no installed product was found, and then nothing is written.
            var productInfo = RegistryHelper.GetProductInfo(AppInfo.Instance.ProductCode, AppInfo.Instance.RegistryHive, AppInfo.Instance.RegistryView);

            // Exact, case-sensitive match against the raw arguments, checked separately from the
            // options CommandLineParser knows about.
            if (e.Args.Contains("--set-uninstallpath"))
            {
                try
                {
                    if (productInfo != null)
                    {
                        var installLocation = productInfo?.InstallLocation;
                        // Quoted so that a space in the install path stays part of the file name,
                        // as in "<InstallLocation>\<AppExeName>" UninstallVIP. Path.Combine throws
                        // on a null location, and the empty catch absorbs that.
                        var command = $"\"{Path.Combine(installLocation, AppInfo.Instance.AppExeName)}\" UninstallVIP";

                        var values = new Dictionary<string, object>
                        {
                            { "UninstallPath", command },
                            { "UninstallString", command },
                            { "QuietUninstallString", command },
                        };

                        // ModifyPath is written only when a product code is configured, while the
                        // other three values are always set to the same command.
                        if (!string.IsNullOrEmpty(AppInfo.Instance.ProductCode))
                        {
                            values.Add("ModifyPath", command);
                        }

                        // The key name is the product name and version joined by a space, under
                        // the hive and view taken from AppInfo.
                        RegistryHelper.TrySetValue($@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{AppInfo.Instance.ProductName} {AppInfo.Instance.ProductVersion}", values, AppInfo.Instance.RegistryHive, AppInfo.Instance.RegistryView);
                    }
                }
                catch
                {
                }

                // This mode always shuts down without showing any page, whether or not the
                // registry write succeeded. StartupUri is cleared, as WPF would still open the
                // main window after OnStartup even with a shutdown pending.
                StartupUri = null;
                Shutdown();
            }
            else
            {
                // Pages are registered in wizard order: confirmation, progress, completion.
                UninstallProgressVm.Instance.RegisterPage(new UninstallPageItem[]
                {
                    UninstallPageItem.Create<UninstallConfirmationPage>(false, false),
                    UninstallPageItem.Create<UninstallPage>(true, false),
                    UninstallPageItem.Create<UninstallCompletedPage>(false, false),
                });

                // Listed with process killing first and the uninstall step second.
                UninstallProgressVm.Instance.RegisterUninstallActions(new UninstallAction[]
                {
                    ProcessKiller.Kill,
                    Uninstaller.Unstall,
                });
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            // Runs after WPF's own exit handling. When App never started, Program does this
            // deletion instead.
            ExeHelper.TryDeleteCurrentExeDirectory();
        }
    }
}
