// Stand-in for the online document translation service (can't be reached): runs TranslateService
// until Enter is pressed.
using System;

namespace TranslateServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8090/";
            using (var service = new TranslateService(prefix))
            {
                Console.WriteLine("translation service replacement on " + service.Address + " (Enter stops it)");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
