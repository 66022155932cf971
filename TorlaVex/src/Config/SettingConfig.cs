/*
 * Keeps user settings as key=value lines in one file, which is read whole on every get and
 * rewritten whole on every set, under a lock. Typed properties convert to and from strings, and a
 * missing key falls back to each property's default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TorlaVex.Config
{
    /// <summary>
    /// User settings kept between runs, as key=value lines in a file under the user's application
    /// data.
    /// </summary>
    public static class SettingConfig
    {
        #region 字段
        /// <summary>
        /// Guards the read-modify-write in Set against other threads of this process; it does not
        /// guard against other processes.
        /// </summary>
        private static readonly object _sync = new object();
        #endregion

        #region 属性
        /// <summary>
        /// Settable; Get and Set always use its current value.
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AccountConfig.PackageName, "settings.ini");

        /// <summary>
        /// The host the PDF tab pings before it offers the format converter.
        /// </summary>
        public static string ConverterHost
        {
            get => Get(nameof(ConverterHost)) ?? "converter-service.example";
            set => Set(nameof(ConverterHost), value);
        }

        public static bool CopyViewNotRemind
        {
            // Only the exact text True, as bool.ToString writes it, counts; any other text or a
            // missing key reads as false.
            get => Get(nameof(CopyViewNotRemind)) == bool.TrueString;
            set => Set(nameof(CopyViewNotRemind), value.ToString());
        }

        public static int UseIdentifyTimes
        {
            // Missing or non-numeric text reads as 0.
            get => int.TryParse(Get(nameof(UseIdentifyTimes)), out var times) ? times : 0;
            set => Set(nameof(UseIdentifyTimes), value.ToString());
        }

        public static string BdTranslateToken
        {
            get => Get(nameof(BdTranslateToken));
            set => Set(nameof(BdTranslateToken), value);
        }

        public static string BdTranslateTokenCreatTime
        {
            get => Get(nameof(BdTranslateTokenCreatTime));
            set => Set(nameof(BdTranslateTokenCreatTime), value);
        }

        /// <summary>
        /// Base address of the translation service; point it at a replacement server to run
        /// without the online one.
        /// </summary>
        public static string BdTranslateHost
        {
            get => Get(nameof(BdTranslateHost)) ?? "https://aip.baidubce.com";
            set => Set(nameof(BdTranslateHost), value);
        }
        #endregion

        #region 方法
        private static Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, string>();

            // Splits on the first '=', so Key=a=b gives the value a=b. Lines without '=' are
            // dropped, and a repeated key keeps its last value.
            return File.ReadAllLines(FilePath)
                .Select(line => line.Split(new[] { '=' }, 2))
                .Where(parts => parts.Length == 2)
                .GroupBy(parts => parts[0])
                .ToDictionary(g => g.Key, g => g.Last()[1]);
        }

        private static string Get(string key)
        {
            lock (_sync)
            {
                return Read().TryGetValue(key, out var value) ? value : null;
            }
        }

        private static void Set(string key, string value)
        {
            lock (_sync)
            {
                var values = Read();
                // Null is stored as empty, and Get then returns it as empty rather than as the
                // property's default.
                values[key] = value ?? "";
                // Creates the folder on the first write, since Read accepts a missing file but
                // WriteAllLines needs the folder to exist.
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "=" + kv.Value));
            }
        }
        #endregion
    }
}
