/*
 * Stores settings as key=value lines in a file in the user's temp folder, with a dictionary as the
 * in-memory cache. Get reloads the file when a key isn't cached, and Get<T> converts the text,
 * falling back to a default on any failure. Set stores the text and rewrites the whole file. File
 * errors are swallowed throughout, so a missing or locked file behaves like an empty one.
 * ClaimedCount is the property built on these helpers.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Uninstall.Utils;

namespace Uninstall.Configs
{
    public class TempConfig
    {
        public static TempConfig Instance => SingleInstanceBuilder<TempConfig>.Get();
        /// <summary>
        /// With the default AppExeName, this is the system temp path followed by
        /// CamoryPDF.exe000.cfg.
        /// </summary>
        public string ConfigFileName => Path.Combine(Path.GetTempPath(), AppInfo.Instance.AppExeName + "000.cfg");
        /// <summary>
        /// Merges file entries into the cache without clearing it, so cached keys that are absent
        /// from the file stay. When a key appears on several lines, the later line wins.
        /// </summary>
        protected void Load()
        {
            try
            {
                var lines = File.ReadAllLines(ConfigFileName);
                foreach (var line in lines)
                {
                    if (string.IsNullOrWhiteSpace(line)) continue;
                    var arr = line.Split('=');
                    // Lines without '=' are skipped. For "a=1", the key is "a" and the value is
                    // "1".
                    if (arr.Length < 2) continue;
                    var key = arr[0];
                    if (string.IsNullOrWhiteSpace(key)) continue;
                    var value = arr[1];
                    _cache[key] = value;
                }
            }
            catch
            {
            }
        }
        protected void Save()
        {
            // Loading first keeps a save from an empty cache from overwriting entries that exist
            // only on disk. If nothing is cached even after loading, the file is left untouched.
            if (_cache.Count == 0) Load();
            if (_cache.Count == 0) return;
            try
            {
                var lines = _cache.Select(p => p.Key + "=" + p.Value);
                var content = string.Join(Environment.NewLine, lines);
                File.WriteAllText(ConfigFileName, content, Encoding.UTF8);
            }
            catch
            {
            }
        }
        protected void Set<T>(string key, T value)
        {
            if (_cache.Count == 0) Load();
            if (string.IsNullOrWhiteSpace(key)) return;
            // A null value is stored as an empty string.
            _cache[key] = value?.ToString() ?? "";
            Save();
        }
        protected string Get(string key)
        {
            try
            {
                // A cache miss triggers a reload from disk, so a key written to the file after the
                // first load can still be found.
                if (!_cache.ContainsKey(key)) Load();
                if (_cache.ContainsKey(key)) return _cache[key];
                return null;
            }
            catch
            {
                return null;
            }
        }
        protected T Get<T>(string key, T defaultValue)
        {
            try
            {
                var svalue = Get(key);
                var type = typeof(T);
                // Enum types accept either numeric text such as "2" or the member name.
                if (type.IsEnum)
                {
                    if (int.TryParse(svalue, out var ivalue))
                    {
                        return (T)Enum.ToObject(type, ivalue);
                    }
                    return (T)Enum.Parse(type, svalue);
                }
                // A missing key gives null here, which fails for value types such as int and
                // returns defaultValue through the catch.
                return (T)Convert.ChangeType(svalue, type);
            }
            catch
            {
                return defaultValue;
            }
        }
        /// <summary>
        /// Removes only the file and leaves the in-memory cache as it is, so a later Set writes the
        /// cached entries back along with the new one.
        /// </summary>
        public void Delete()
        {
            try
            {
                File.Delete(ConfigFileName);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Reads 86701 when the key is absent or can't be parsed as an int.
        /// </summary>
        public int ClaimedCount { get => Get("ClaimedCount", 86701); set => Set("ClaimedCount", value); }
        private readonly Dictionary<string, string> _cache = new Dictionary<string, string>();
    }
}
