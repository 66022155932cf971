/*
 * Holds the command-line options that CommandLineParser fills into the static Value, and can
 * format them back into an argument array. TryParseFrom must run before Value or GetArgs are read;
 * before that, or after a failed parse, Value is null and GetArgs returns an empty array.
 */
using CommandLine;

namespace Uninstall
{
    public class CommandArgs
    {
        public static CommandArgs Value { get; private set; }

        public static bool TryParseFrom(string[] args)
        {
            try
            {
                var result = Parser.Default.ParseArguments<CommandArgs>(args);
                // On a parse error the result carries no options object, so Value becomes null and
                // false is returned.
                Value = result.Value;
                return Value != null;
            }
            catch
            {
                return false;
            }
        }

        public static string[] GetArgs()
        {
            if (Value == null)
            {
                return new string[0];
            }

            try
            {
                // Rebuilds arguments such as "--app-location <dir>" from the parsed object, and
                // returns an empty array if formatting throws.
                return Parser.Default.FormatCommandLineArgs(Value);
            }
            catch
            {
                return new string[0];
            }
        }

        [Option('l', "app-location", Required = false, HelpText = "主程序的目录。")]
        public string AppLocation { get; set; }
    }
}
