/*
 * Tests the uninstaller's parts under Mono on Unix: registry reads and writes in an emulated HKLM,
 * killing processes by folder, reading the installed version, the msiexec call, argument parsing
 * and the relaunch from temp. Windows programs are played by shell scripts made executable with
 * chmod, put first on PATH or set as the current exe, which echo their arguments into a file the
 * test reads back. Tests that need AppInfo first swap its singleton through reflection.
 * Process-wide state (PATH, the AppInfo instance, ExeHelper.CurrentExeFile) is changed per test
 * and put back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Microsoft.Win32;
using Uninstall;
using Uninstall.Configs;
using Uninstall.Models;
using Uninstall.UninstallActions;
using Uninstall.Utils;
using Uninstall.ViewModels;
using Xunit;

namespace Enterprise.Tests
{
    // Mono's registry (MONO_REGISTRY_PATH, read once per process) is shared with CytaNiaTests.
    [Collection("Registry")]
    public class UninstallTests
    {
        /// <summary>
        /// The trailing backslash lets product codes and names be appended directly to form subkey
        /// paths.
        /// </summary>
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";

        /// <summary>
        /// A static constructor runs before any test touches the registry; an already set
        /// MONO_REGISTRY_PATH is kept, otherwise a fresh temp folder isolates this run.
        /// </summary>
        static UninstallTests()
        {
            // Mono keeps its emulated HKLM where this points; it is read when the registry is first touched.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", NewTempDir());
            }
        }

        /// <summary>
        /// Each call creates a unique GUID folder under the system temp path; a non-empty name adds
        /// a subfolder so the leaf name can be chosen, such as "Camory PDF" with its space.
        /// </summary>
        private static string NewTempDir(string name = "")
        {
            var dir = Path.Combine(Path.GetTempPath(), "UninstallTests_" + Guid.NewGuid().ToString("N"), name);
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static void Chmod(string file)
        {
            // Written scripts and copied binaries are run directly with UseShellExecute off or
            // found on PATH, so they need the execute bit; waiting for chmod ensures it is set
            // before the next step.
            Process.Start("chmod", $"+x \"{file}\"").WaitForExit();
        }

        private static bool WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times at 100 ms, about ten seconds, then checks once more so the
            // result reflects the final state.
            for (var i = 0; i < 100 && !condition(); i++) Thread.Sleep(100);
            return condition();
        }

        [Fact]
        public void RegistryHelperReadsInstallLocationAndWritesUninstallValues()
        {
            // A random braced, uppercase GUID keeps runs from colliding in the shared emulated
            // registry.
            var productCode = "{" + Guid.NewGuid().ToString().ToUpper() + "}";
            var appKey = UninstallKey + "CAJ阅读转换器 " + Guid.NewGuid().ToString("N");
            using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
            {
                hklm.CreateSubKey(UninstallKey + productCode).SetValue("InstallLocation", @"C:\Program Files\CamoryPDF");
                hklm.CreateSubKey(appKey).SetValue("DisplayName", "CAJ阅读转换器");
            }

            var info = RegistryHelper.GetProductInfo(productCode, RegistryHive.LocalMachine, RegistryView.Default);
            Assert.Equal(@"C:\Program Files\CamoryPDF", info.InstallLocation);
            Assert.Null(RegistryHelper.GetProductInfo("{00000000-0000-0000-0000-000000000000}", RegistryHive.LocalMachine, RegistryView.Default));

            // The values App writes for --set-uninstallpath (App itself is WPF and can't run here).
            var command = "\"C:\\Program Files\\CamoryPDF\\CamoryPDF.exe\" UninstallVIP";
            var values = new Dictionary<string, object> { { "UninstallString", command }, { "QuietUninstallString", command } };
            // Both values go into the key created above, so the write succeeds.
            Assert.True(RegistryHelper.TrySetValue(appKey, values, RegistryHive.LocalMachine, RegistryView.Default));
            Assert.Equal(command, Registry.GetValue(@"HKEY_LOCAL_MACHINE\" + appKey, "QuietUninstallString", null));

            // A name that isn't registered gets no new entry.
            Assert.False(RegistryHelper.TrySetValue(appKey + "x", values, RegistryHive.LocalMachine, RegistryView.Default));
            // Checks that the failed write also left no key behind.
            Assert.Null(Registry.LocalMachine.OpenSubKey(appKey + "x"));
        }

        /// <summary>
        /// AppInfo's defaults come from CUI.GetLang, which needs WPF (not under Mono): the test holds an
        /// AppInfo made without its constructor, carrying the uninstaller's name as the program sets it.
        /// </summary>
        private static void UseAppInfoWithoutWpf()
        {
            // Skips the constructor and field initializers, so every other member keeps its
            // default value.
            var appInfo = (AppInfo)FormatterServices.GetUninitializedObject(typeof(AppInfo));
            appInfo.UninstallFileNameWithoutExtension = "Uninstall";
            // Replaces the private static Lazy so AppInfo.Instance returns this object; each call
            // installs a new object, so nothing set by an earlier test carries over.
            typeof(SingleInstanceBuilder<AppInfo>).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new Lazy<AppInfo>(() => appInfo));
        }

        [Fact]
        public void ProcessKillerKillsOnlyTheInstallFoldersProcesses()
        {
            UseAppInfoWithoutWpf();
            var installDir = NewTempDir("install");
            var otherDir = NewTempDir("other");
            // The same binary runs from both folders, so only its location separates them; "30"
            // keeps each alive long enough.
            var processes = new[] { installDir, otherDir }.Select(dir =>
            {
                var exe = Path.Combine(dir, "Sleeper.exe");
                File.Copy("/bin/sleep", exe);
                Chmod(exe);
                return Process.Start(new ProcessStartInfo(exe, "30") { UseShellExecute = false });
            }).ToArray();
            try
            {
                ProcessKiller.Kill(new UninstallContext { ProductInfo = new ProductInfo { InstallLocation = installDir } });

                // The process in the install folder must end within five seconds while the other
                // keeps running.
                Assert.True(processes[0].WaitForExit(5000));
                Assert.False(processes[1].HasExited);
            }
            finally
            {
                // Kills whatever survived so no sleeper outlives the test.
                foreach (var p in processes.Where(p => !p.HasExited)) p.Kill();
            }
        }

        [Fact]
        public void InitializeDataReadsTheInstalledProgramsVersion()
        {
            UseAppInfoWithoutWpf();
            var appInfo = AppInfo.Instance;
            appInfo.AppExeName = "CamoryPDF.exe";
            appInfo.RegistryHive = RegistryHive.LocalMachine;
            // Not installed: the version stays as it was, and the start goes on.
            appInfo.InitializeData();
            Assert.Null(appInfo.ProductVersion);

            var exe = Path.Combine(NewTempDir("install"), "CamoryPDF.exe");
            // A copy of a managed assembly stands in for the exe, so its version can be read back
            // with AssemblyName for the expectation.
            File.Copy(typeof(AppInfo).Assembly.Location, exe);
            var productKey = UninstallKey + appInfo.ProductCode;
            Registry.LocalMachine.CreateSubKey(productKey).SetValue("InstallLocation", Path.GetDirectoryName(exe));
            try
            {
                appInfo.InitializeData();
                Assert.Equal(AssemblyName.GetAssemblyName(exe).Version.ToString(), appInfo.ProductVersion);
            }
            finally
            {
                // Removes the key so later tests in the shared registry see nothing installed.
                Registry.LocalMachine.DeleteSubKeyTree(productKey);
            }
        }

        [Fact]
        public void UninstallerRemovesTheProductThroughMsiexecWithItsOwnOptions()
        {
            UseAppInfoWithoutWpf();
            AppInfo.Instance.ProductCode = "{47A1E003-4182-4200-8B8E-DCADE2FAA596}";
            var bin = NewTempDir("bin");
            var output = Path.Combine(bin, "args.txt");
            // The fake msiexec only records its arguments; prepending its folder to PATH makes it
            // the one found.
            File.WriteAllText(Path.Combine(bin, "msiexec.exe"), $"#!/bin/sh\necho \"$@\" > \"{output}\"\n");
            Chmod(Path.Combine(bin, "msiexec.exe"));
            var path = Environment.GetEnvironmentVariable("PATH");
            try
            {
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                // The context is empty, so the product code can only come from AppInfo.Instance.
                Uninstaller.Unstall(new UninstallContext());
            }
            finally
            {
                // Restores PATH even if the uninstall throws.
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // Trim drops the newline echo appends.
            Assert.Equal("/x {47A1E003-4182-4200-8B8E-DCADE2FAA596} /passive", File.ReadAllText(output).Trim());
        }

        [Fact]
        public void CommandArgsParsesAppLocation()
        {
            Assert.True(CommandArgs.TryParseFrom(new[] { "-l", @"C:\Program Files\CamoryPDF" }));
            // The parsed result is read from the static CommandArgs.Value.
            Assert.Equal(@"C:\Program Files\CamoryPDF", CommandArgs.Value.AppLocation);
        }

        [Fact]
        public void ExeHelperRelaunchesFromTempAndDeletesOnlyThatFolder()
        {
            // The space in the folder name checks that paths survive the relaunch intact.
            var installDir = NewTempDir("Camory PDF");
            var exe = Path.Combine(installDir, "Uninstall.exe");
            var output = Path.Combine(installDir, "ran.txt");
            // $0 records the path the script was actually started from, followed by its arguments.
            File.WriteAllText(exe, $"#!/bin/sh\necho \"$0\" \"$@\" > \"{output}\"\n");
            Chmod(exe);
            var oldExe = ExeHelper.CurrentExeFile;
            try
            {
                ExeHelper.CurrentExeFile = exe;
                Assert.True(ExeHelper.TryRunCurrentExeInTempPath(new[] { "--set-uninstallpath" }));
                // The relaunch is not awaited, so the test waits until the script has written
                // something.
                Assert.True(WaitFor(() => File.Exists(output) && File.ReadAllText(output).Length > 0));
                var ran = File.ReadAllText(output).Trim();
                // Everything before the first forwarded argument is the temp copy's path.
                var tempExe = ran.Substring(0, ran.IndexOf(" --set-uninstallpath", StringComparison.Ordinal));
                // The copy receives the original arguments plus -l and the install folder it came
                // from.
                Assert.Equal(tempExe + " --set-uninstallpath -l " + installDir, ran);
                var tempDir = Path.GetDirectoryName(tempExe);
                // The copy sits in a folder directly under the temp path; TrimEnd matches
                // GetTempPath's trailing slash to GetDirectoryName's output.
                Assert.Equal(Path.GetFullPath(Path.GetTempPath()).TrimEnd('/'), Path.GetDirectoryName(tempDir));

                // From its own install folder it deletes nothing.
                Assert.False(ExeHelper.TryDeleteCurrentExeDirectory());

                // Posing as the temp copy: no second relaunch happens, and deleting its own folder
                // is allowed.
                ExeHelper.CurrentExeFile = tempExe;
                Assert.False(ExeHelper.TryRunCurrentExeInTempPath(new string[0]));
                Assert.True(ExeHelper.TryDeleteCurrentExeDirectory());
                Assert.True(WaitFor(() => !Directory.Exists(tempDir)));
                // Deleting the temp folder leaves the installed exe in place.
                Assert.True(File.Exists(exe));
            }
            finally
            {
                // Restores the real exe path for other tests.
                ExeHelper.CurrentExeFile = oldExe;
            }
        }
    }
}
