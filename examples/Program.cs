/*
 * Picks an example by the first command-line argument and hands it the remaining arguments. The
 * example's return value becomes the process exit code.
 */
using System;
using System.Collections.Generic;

namespace Examples
{
    /// <summary>
    /// Small runs of the library parts, one command each; the README gives each command line.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Keys are matched exactly, since the default string comparer is ordinal and
        /// case-sensitive: "PDF" does not select the pdf example.
        /// </summary>
        private static readonly Dictionary<string, Func<string[], int>> _commands = new Dictionary<string, Func<string[], int>>
        {
            ["bridge"] = BridgeExample.Run,
            ["cytania"] = CytaniaExample.Run,
            ["print-preview"] = PrintPreviewExample.Run,
            ["pdf"] = PdfExample.Run,
            ["translate"] = TranslateExample.Run,
        };

        private static int Main(string[] args)
        {
            // A missing or unknown command lists every key joined by "|" and returns 2, the same
            // usage code the examples use.
            if (args.Length == 0 || !_commands.TryGetValue(args[0], out var command))
            {
                Console.WriteLine("usage: Examples.exe <" + string.Join("|", _commands.Keys) + "> [arguments]");
                return 2;
            }

            // Drops the command name: "pdf a.pdf word" passes { "a.pdf", "word" }, and a bare
            // "pdf" passes an empty array.
            var rest = new string[args.Length - 1];
            Array.Copy(args, 1, rest, 0, rest.Length);
            return command(rest);
        }
    }
}
