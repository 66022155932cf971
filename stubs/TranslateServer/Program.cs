// Stand-in for the online document translation service (can't be reached): runs TranslateService
// until Enter is pressed. The tokens it gives are kept in tokens.txt beside the program.
using System;
using System.IO;

namespace TranslateServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/";
            using (var service = new TranslateService(prefix, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "tokens.txt")))
            {
                Console.WriteLine("translation service replacement on " + service.Address + " (Enter stops it)");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
