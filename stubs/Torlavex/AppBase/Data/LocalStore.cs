// Stand-in for the Torlavex SDK's local store: flags kept between runs, one key=value line each in a
// file under the user's local application data.
using System;
using System.IO;
using System.Linq;

namespace Torlavex.AppBase.Data
{
    public class LocalStore
    {
        public string FilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Torlavex", "localstore.ini");

        public bool Has(string key)
        {
            lock (this)
            {
                return File.Exists(FilePath) && File.ReadAllLines(FilePath).Any(p => p.StartsWith(key + "="));
            }
        }

        public void Set(string key, string value)
        {
            lock (this)
            {
                var lines = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Where(p => !p.StartsWith(key + "=")).ToList() : new System.Collections.Generic.List<string>();
                lines.Add(key + "=" + value);
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllLines(FilePath, lines);
            }
        }
    }
}
