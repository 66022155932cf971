using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Uninstall.Utils
{
    /// <summary>
    /// Runs the uninstaller from a copy in a temp folder, so msiexec can remove the install folder
    /// with the uninstaller's own files in it.
    /// </summary>
    public static class ExeHelper
    {
        #region 字段
        private const string TempDirectoryPrefix = "Uninstall_";
        #endregion

        #region 属性
        /// <summary>
        /// The running uninstaller's file.
        /// </summary>
        public static string CurrentExeFile { get; set; } = Assembly.GetEntryAssembly()?.Location;
        #endregion

        #region 方法
        /// <summary>
        /// Copies the uninstaller into a new temp folder and starts it there with the arguments, adding
        /// "-l" with the folder it came from unless given. True when the copy was started; false when
        /// already running from a temp folder or when the copy can't be made, so this process goes on.
        /// </summary>
        public static bool TryRunCurrentExeInTempPath(string[] args)
        {
            try
            {
                var exeDir = Path.GetDirectoryName(CurrentExeFile);
                if (IsOwnTempDirectory(exeDir)) return false;

                var tempDir = Path.Combine(Path.GetTempPath(), TempDirectoryPrefix + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(tempDir);
                foreach (var file in GetExeFiles(CurrentExeFile))
                {
                    File.Copy(file, Path.Combine(tempDir, Path.GetFileName(file)));
                }

                var allArgs = args.ToList();
                if (!allArgs.Contains("-l") && !allArgs.Contains("--app-location"))
                {
                    allArgs.Add("-l");
                    allArgs.Add(exeDir);
                }
                var argLine = string.Join(" ", allArgs.Select(Quote));
                return ProcessHelper.TryRun(Path.Combine(tempDir, Path.GetFileName(CurrentExeFile)), argLine, false);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the folder the uninstaller runs from, only when it is a temp folder made by
        /// TryRunCurrentExeInTempPath. A running exe can't delete itself on Windows, so a shell does it
        /// a little after this process has ended.
        /// </summary>
        public static bool TryDeleteCurrentExeDirectory()
        {
            try
            {
                var exeDir = Path.GetDirectoryName(CurrentExeFile);
                if (!IsOwnTempDirectory(exeDir)) return false;

                var command = Environment.OSVersion.Platform == PlatformID.Win32NT
                    ? $"ping 127.0.0.1 -n 3 > nul & rd /s /q \"{exeDir}\""
                    : $"sleep 2; rm -rf \"{exeDir}\"";
                return ProcessHelper.TryExecuteCommand(command, Path.GetTempPath(), false);
            }
            catch
            {
                return false;
            }
        }

        private static bool IsOwnTempDirectory(string dir)
        {
            var tempPath = Path.GetFullPath(Path.GetTempPath()).TrimEnd(Path.DirectorySeparatorChar);
            var parent = Path.GetDirectoryName(Path.GetFullPath(dir));
            return string.Equals(parent, tempPath, StringComparison.OrdinalIgnoreCase)
                && Path.GetFileName(dir).StartsWith(TempDirectoryPrefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// The exe, its .config and the assemblies it needs that lie beside it (no Costura here to
        /// embed them).
        /// </summary>
        private static IEnumerable<string> GetExeFiles(string exeFile)
        {
            var dir = Path.GetDirectoryName(exeFile);
            var files = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var pending = new Queue<string>(new[] { exeFile });
            while (pending.Count > 0)
            {
                var file = pending.Dequeue();
                if (!File.Exists(file) || !files.Add(file)) continue;
                try
                {
                    foreach (var name in Assembly.ReflectionOnlyLoadFrom(file).GetReferencedAssemblies())
                    {
                        pending.Enqueue(Path.Combine(dir, name.Name + ".dll"));
                    }
                }
                catch
                {
                    // Not an assembly: copied as it is.
                }
            }
            if (File.Exists(exeFile + ".config")) files.Add(exeFile + ".config");
            return files;
        }

        /// <summary>
        /// Quotes an argument for a command line, doubling the backslashes before a quote.
        /// </summary>
        private static string Quote(string arg)
        {
            if (arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '\t', '"' }) < 0) return arg;
            var escaped = System.Text.RegularExpressions.Regex.Replace(arg, @"(\\*)(""|$)", m => m.Groups[1].Value + m.Groups[1].Value + (m.Groups[2].Value == "\"" ? "\\\"" : ""));
            return "\"" + escaped + "\"";
        }
        #endregion
    }
}
