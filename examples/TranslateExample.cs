using System;
using System.IO;
using ScreenshotTranslation.Tools;
using TorlaVex.Config;

namespace Examples
{
    /// <summary>
    /// translate PDF ADDRESS: translates the PDF through the translation service at ADDRESS (the
    /// replacement server) and prints the download link or the service's reason.
    /// </summary>
    internal static class TranslateExample
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: Examples.exe translate <file.pdf> <service address, e.g. http://127.0.0.1:8090>");
                return 2;
            }

            // A settings file of its own beside the example, so the program's own settings keep their
            // address and token, and the token fetched is reused on the next run as the program does.
            SettingConfig.FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "translate-settings.ini");
            SettingConfig.BdTranslateHost = args[1].TrimEnd('/');

            var result = BaiduFileTrtanslateApiTool.TranslateDocmuent(Path.GetFullPath(args[0]), "EN", "CH").Result;
            Console.WriteLine(result.Item1 ? "link: " + result.Item2 : "failed: " + result.Item2);
            return result.Item1 ? 0 : 1;
        }
    }
}
