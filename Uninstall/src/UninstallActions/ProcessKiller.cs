/*
 * Ends running processes started from exes in the product's install folder, matching them by full
 * path so same-named programs elsewhere are left running, then waits one second.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Uninstall.Configs;
using Uninstall.ViewModels;

namespace Uninstall.UninstallActions
{
    public static class ProcessKiller
    {
        /// <summary>
        /// 只杀死产品安装目录下的程序所对应的进程
        /// </summary>
        public static void Kill(UninstallContext context)
        {
            if (context?.ProductInfo == null) return;
            // Searches only the top level of the install folder, not subfolders.
            var exeFiles = Directory.GetFiles(context.ProductInfo.InstallLocation, "*.exe");
            if (exeFiles.Length == 0) return;
            foreach (var exeFile in exeFiles)
            {
                // An exception for one exe, such as a denied Kill, is swallowed so the remaining
                // exes are still handled.
                try
                {
                    var baseName = Path.GetFileNameWithoutExtension(exeFile);
                    // Skips the uninstaller's own name, e.g. Uninstall.exe, so it doesn't end
                    // itself when run from that folder.
                    if (string.Equals(baseName, AppInfo.Instance.UninstallFileNameWithoutExtension, StringComparison.OrdinalIgnoreCase)) continue;
                    var processList = Process.GetProcessesByName(baseName).Where(p =>
                    {
                        // A same-named process that can't be inspected (another user's, another
                        // bitness) isn't taken for one of the folder's.
                        try
                        {
                            return string.Equals(p.MainModule.FileName, exeFile, StringComparison.OrdinalIgnoreCase);
                        }
                        catch (Exception)
                        {
                            return false;
                        }
                    });
                    foreach (var process in processList)
                    {
                        process.Kill();
                    }
                }
                catch (Exception)
                {
                }
            }
            // Reached whenever at least one exe was found, whether or not anything was killed.
            // Kill doesn't wait for the process to exit; this pause blocks the caller for one
            // second.
            Thread.Sleep(1000);
        }
    }
}
