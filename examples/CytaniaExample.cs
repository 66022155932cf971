using System;
using System.Linq;
using System.Windows.Forms;
using CytaNia;

namespace Examples
{
    /// <summary>
    /// cytania ITEM PATH...: does what Explorer does with the context menu: hands the extension the
    /// selected paths, prints the menu it builds and clicks the item whose text is ITEM.
    /// </summary>
    internal static class CytaniaExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: cytania ITEM PATH...");
                return 2;
            }

            var shell = new PDFConvertShell();
            shell.Initialize(args.Skip(1));
            var menu = shell.QueryContextMenu();
            if (menu == null)
            {
                Console.WriteLine("(no menu)");
                return 1;
            }

            ToolStripMenuItem target = null;
            foreach (var item in menu.Items.OfType<ToolStripMenuItem>())
            {
                Console.WriteLine(item.Text);
                if (item.Text == args[0]) target = item;
                foreach (var child in item.DropDownItems.OfType<ToolStripMenuItem>())
                {
                    Console.WriteLine("  " + child.Text);
                    if (child.Text == args[0]) target = child;
                }
            }

            if (target == null)
            {
                Console.WriteLine("no item \"" + args[0] + "\"");
                return 1;
            }
            Console.WriteLine("click: " + target.Text);
            target.PerformClick();
            return 0;
        }
    }
}
