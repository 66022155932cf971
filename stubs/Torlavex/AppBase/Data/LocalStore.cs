// Stand-in for the Torlavex SDK's local store: flags kept between runs, one key=value line each in a
// file under the user's local application data.
using System;
using System.IO;
using System.Linq;

namespace Torlavex.AppBase.Data
{
    public class LocalStore
    {
        private readonly string _filePath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Torlavex", "localstore.ini");

        public bool Has(string key)
        {
            lock (this)
            {
                return File.Exists(_filePath) && File.ReadAllLines(_filePath).Any(p => p.StartsWith(key + "="));
            }
        }

        public void Set(string key, string value)
        {
            lock (this)
            {
                var lines = File.Exists(_filePath) ? File.ReadAllLines(_filePath).Where(p => !p.StartsWith(key + "=")).ToList() : new System.Collections.Generic.List<string>();
                lines.Add(key + "=" + value);
                Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
                File.WriteAllLines(_filePath, lines);
            }
        }
    }
}
