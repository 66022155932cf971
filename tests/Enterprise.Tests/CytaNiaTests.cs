/*
 * These tests check which context-menu items the PDF/CAJ shell extension offers for a selection of
 * files, and which program a click starts with which arguments. The constructor clears the
 * registry keys the extension reads, and Dispose clears them again. Each test therefore sets only
 * the values it needs. Menu builds a fresh PDFConvertShell, initialises it with the paths and
 * queries its menu. Find picks an item by its text. Recorder writes an executable shell script at
 * the path the extension will launch, and ClickAndRecord clicks an item and returns the arguments
 * that script wrote to args.txt.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CytaNia;
using Microsoft.Win32;
using Xunit;

namespace Enterprise.Tests
{
    // Mono's registry (MONO_REGISTRY_PATH, read once per process) is shared with UninstallTests.
    [Collection("Registry")]
    public class CytaNiaTests : IDisposable
    {
        /// <summary>
        /// The uninstall entry whose DisplayIcon value gives the program a click starts. It is
        /// deleted before and after every test, so a value set by one test never reaches another.
        /// </summary>
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\{8F0DD313-F910-49BD-AE83-7949B805783A}";
        /// <summary>
        /// Its product subkey's Path value is the directory searched when no uninstall entry
        /// exists, as in ClickFallsBackToTheProductPathAndTheMainExe.
        /// </summary>
        private const string VendorKey = @"SOFTWARE\武汉网幂科技有限公司";

        /// <summary>
        /// A new GUID per test instance, formatted without dashes, so each test writes its files
        /// and args.txt into its own directory.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "cytania_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Reaches CanShowMenu the way the host does before it asks for the menu.
        /// </summary>
        private class Host : PDFConvertShell
        {
            /// <summary>
            /// Lets a test read CanShowMenu for the paths last passed to Initialize.
            /// </summary>
            public bool ShowsMenu => CanShowMenu();
        }

        public CytaNiaTests()
        {
            // Created before any test calls NewFile or Recorder, which write straight into it.
            Directory.CreateDirectory(_dir);
            // Mono keeps HKLM in files under MONO_REGISTRY_PATH (read once per process).
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                // Set only when absent, so a value from the environment wins. It must be set
                // before the first registry access below, because Mono reads it once.
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "cytania_registry"));
            }
            // The false argument makes a missing key a no-op, so a clean registry does not throw.
            Registry.LocalMachine.DeleteSubKeyTree(UninstallKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(VendorKey, false);
            // The tests compare English menu texts, so the UI culture is fixed to en-US before any
            // menu is built.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(UninstallKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(VendorKey, false);
            // The recursive delete also removes the script and args.txt that a click produced.
            Directory.Delete(_dir, true);
        }

        private string NewFile(string name)
        {
            var path = Path.Combine(_dir, name);
            // The file is left empty; only its name and extension matter to the tests.
            File.WriteAllText(path, "");
            return path;
        }

        private static ContextMenuStrip Menu(params string[] paths)
        {
            var shell = new PDFConvertShell();
            shell.Initialize(paths);
            // Returns null when the selection gets no menu, which MixedSelectionGetsNoMenu
            // asserts.
            return shell.QueryContextMenu();
        }

        private static string[] Texts(ToolStripItemCollection items) => items.Cast<ToolStripItem>().Select(i => i.Text).ToArray();

        private static ToolStripMenuItem Find(ContextMenuStrip menu, string text)
        {
            // Flattens one level: each top-level item followed by its direct drop-down items.
            // Single throws when no item, or more than one, has the text.
            return menu.Items.OfType<ToolStripMenuItem>()
                .SelectMany(i => new[] { i }.Concat(i.DropDownItems.OfType<ToolStripMenuItem>()))
                .Single(i => i.Text == text);
        }

        /// <summary>
        /// A program that writes its arguments, one a line, to args.txt beside it.
        /// </summary>
        private string Recorder(string path)
        {
            // The script changes to its own directory and prints each argument on its own line
            // into args.tmp. It then renames args.tmp to args.txt, so args.txt appears only once
            // it is complete and the polling loop never reads half a record.
            File.WriteAllText(path, "#!/bin/sh\ncd \"$(dirname \"$0\")\" && printf '%s\\n' \"$@\" > args.tmp && mv args.tmp args.txt\n");
            // The script needs the execute bit before the click can start it. Waiting ensures
            // chmod has finished.
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        /// <summary>
        /// Clicks off the test thread: a wrong path ends in a modal message box, which is closed so
        /// that the test fails on the missing record instead of waiting on the box.
        /// </summary>
        private string[] ClickAndRecord(ToolStripMenuItem item)
        {
            // A background thread, so a click stuck behind a dialog cannot keep the test process
            // alive.
            var clicker = new Thread(item.PerformClick) { IsBackground = true };
            clicker.Start();
            var path = Path.Combine(_dir, "args.txt");
            // Polls up to 100 times at 100 ms each, about 10 seconds, until the record appears.
            for (var i = 0; i < 100 && !File.Exists(path); i++) Thread.Sleep(100);
            // ToList copies the collection before closing, because closing a form changes
            // OpenForms. BeginInvoke runs Close on each form's own thread.
            foreach (var box in Application.OpenForms.Cast<Form>().ToList()) box.BeginInvoke(new Action(box.Close));
            // Waits at most 10 seconds. If no record was written, ReadAllLines then throws and the
            // test fails.
            clicker.Join(10000);
            return File.ReadAllLines(path);
        }

        [Fact]
        public void PdfSelectionGetsEditAndConvertItems()
        {
            // The uppercase .PDF extension must count as a PDF too.
            var menu = Menu(NewFile("a.pdf"), NewFile("b.PDF"));

            Assert.Equal(new[] { "PDF edit", "PDF Convert" }, Texts(menu.Items));
            Assert.Equal(new[] { "PDF to Word", "PDF to Excel", "PDF to PPT", "PDF to Image" }, Texts(((ToolStripMenuItem)menu.Items[1]).DropDownItems));
        }

        [Fact]
        public void CajSelectionGetsEditAndConvertItems()
        {
            var menu = Menu(NewFile("a.caj"));

            Assert.Equal(new[] { "CAJ edit", "CAJ Convert" }, Texts(menu.Items));
            Assert.Equal(new[] { "CAJ to PDF", "CAJ to Word", "CAJ to Excel", "CAJ to PPT", "CAJ to Image" }, Texts(((ToolStripMenuItem)menu.Items[1]).DropDownItems));
        }

        [Fact]
        public void MixedSelectionGetsNoMenu()
        {
            // One PDF beside a .docx gets no menu, and neither do two non-PDF files.
            Assert.Null(Menu(NewFile("a.pdf"), NewFile("b.docx")));
            Assert.Null(Menu(NewFile("a.docx"), NewFile("b.xlsx")));
        }

        [Fact]
        public void SingleShortcutShowsNoMenu()
        {
            var host = new Host();
            host.Initialize(new[] { NewFile("a.lnk") });
            // A single shortcut shows no menu, but two shortcuts do.
            Assert.False(host.ShowsMenu);

            host.Initialize(new[] { NewFile("a.lnk"), NewFile("b.lnk") });
            Assert.True(host.ShowsMenu);
        }

        [Fact]
        public void ClickStartsTheUninstallEntrysProgramWithKeyAndPaths()
        {
            var program = Recorder(Path.Combine(_dir, "CamoryPDF.exe"));
            using (var key = Registry.LocalMachine.CreateSubKey(UninstallKey))
            {
                key.SetValue("DisplayIcon", program);
            }
            var a = NewFile("a.pdf");
            var b = NewFile("b.pdf");

            // The program must receive a command word, then all selected paths joined by '|' as
            // one argument.
            Assert.Equal(new[] { "PDF2Word", a + "|" + b }, ClickAndRecord(Find(Menu(a, b), "PDF to Word")));
        }

        [Fact]
        public void ClickFallsBackToTheProductPathAndTheMainExe()
        {
            Recorder(Path.Combine(_dir, "CamoryPDF.exe"));
            using (var key = Registry.LocalMachine.CreateSubKey(VendorKey + @"\CAJ阅读转换器"))
            {
                key.SetValue("Path", _dir);
            }
            var a = NewFile("a.caj");

            // No uninstall entry exists here, so the program has to be found in the directory
            // named by the vendor key's Path value. That is where the recorder was written.
            Assert.Equal(new[] { "OpenFIle", a }, ClickAndRecord(Find(Menu(a), "CAJ edit")));
        }
    }
}
