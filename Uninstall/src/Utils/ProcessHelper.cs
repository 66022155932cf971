using System;
using System.Diagnostics;

namespace Uninstall.Utils
{
    public static class ProcessHelper
    {
        #region 方法
        /// <summary>
        /// Starts the file with the arguments, waiting for it to end when waitForExit is set; false
        /// when it can't be started.
        /// </summary>
        public static bool TryRun(string file, string args, bool waitForExit)
        {
            try
            {
                var startInfo = new ProcessStartInfo(file, args ?? "")
                {
                    UseShellExecute = false,
                };
                return Run(startInfo, waitForExit);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Runs a command line through the system's shell (cmd.exe on Windows, sh elsewhere) without a
        /// window; false when it can't be started.
        /// </summary>
        public static bool TryExecuteCommand(string command, string workingDirectory, bool waitForExit)
        {
            try
            {
                var isWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
                var startInfo = isWindows
                    ? new ProcessStartInfo("cmd.exe", $"/c {command}")
                    : new ProcessStartInfo("/bin/sh", $"-c \"{command.Replace("\"", "\\\"")}\"");
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                if (!string.IsNullOrEmpty(workingDirectory)) startInfo.WorkingDirectory = workingDirectory;
                return Run(startInfo, waitForExit);
            }
            catch
            {
                return false;
            }
        }

        private static bool Run(ProcessStartInfo startInfo, bool waitForExit)
        {
            using (var process = Process.Start(startInfo))
            {
                if (process == null) return false;
                if (waitForExit) process.WaitForExit();
                return true;
            }
        }
        #endregion
    }
}
