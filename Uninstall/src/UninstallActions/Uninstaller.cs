/*
 * Removes the product by running msiexec /x with the product code from AppInfo and /passive, which
 * shows only a progress bar and asks no questions.
 */
using Microsoft.Win32;
using Uninstall.Configs;
using Uninstall.Utils;
using Uninstall.ViewModels;

namespace Uninstall.UninstallActions
{
    public class Uninstaller
    {
        public static void Unstall(UninstallContext context)
        {
            var command = $"msiexec.exe /x {AppInfo.Instance.ProductCode} /passive";
            ProcessHelper.TryExecuteCommand(command, null, true);
        }
    }
}
