/*
 * Loads dependency assemblies that are packed into this executable as manifest resources. Attach
 * hooks ResolveAssembly to AppDomain.AssemblyResolve, which the runtime raises when a load fails.
 * The handler first reuses an assembly already in the domain with the same name and culture.
 * Otherwise it maps the lowercased name to a resource through the tables filled by the static
 * constructor, inflates it if compressed, and loads it from bytes, adding its symbols when a pdb
 * entry exists. Names that can't be found go into nullCache, so later requests for them return at
 * once.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading;

namespace Costura
{
    internal static class AssemblyLoader
    {
        /// <summary>
        /// Turns a null culture into an empty string so that a missing culture and the invariant
        /// culture compare equal.
        /// </summary>
        private static string CultureToString(System.Globalization.CultureInfo culture)
        {
            if (culture == null) return string.Empty;
            return culture.Name;
        }

        private static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var assemblies = currentDomain.GetAssemblies();

            foreach (var assembly in assemblies)
            {
                var assemblyName = assembly.GetName();

                // Only simple name and culture decide the match, compared case-insensitively.
                // Version and public key token are ignored, so any loaded version satisfies the
                // request.
                if (string.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase) && string.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                    return assembly;
            }

            return null;
        }

        private static string GetAssemblyResourceName(AssemblyName requestedAssemblyName)
        {
            // Example: "HandyControl.resources" with culture fr gives "fr.handycontrol.resources",
            // which is a key in assemblyNames. Neutral names get no prefix.
            var resourceName = requestedAssemblyName.Name.ToLowerInvariant();

            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
                resourceName = (CultureToString(requestedAssemblyName.CultureInfo) + "." + resourceName).ToLowerInvariant();
            return resourceName;
        }

        private static void CopyTo(Stream source, Stream destination)
        {
            // Copies in 81920-byte chunks until Read returns 0.
            var array = new byte[81920];
            int count;
            while ((count = source.Read(array, 0, array.Length)) != 0) destination.Write(array, 0, count);
        }

        private static Stream LoadStream(string fullName)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();

            // Compressed resources are read as deflate data, inflated fully into memory and
            // rewound so the caller reads from the start. The resource and deflate streams are
            // disposed; the returned MemoryStream is not.
            if (fullName.EndsWith(".compressed"))
            {
                using (var gzipStream = executingAssembly.GetManifestResourceStream(fullName))
                using (var deflateStream = new DeflateStream(gzipStream, CompressionMode.Decompress))
                {
                    var memStream = new MemoryStream();
                    CopyTo(deflateStream, memStream);
                    memStream.Position = 0;

                    return memStream;
                }
            }

            // An uncompressed resource is returned as the resource stream itself, which is null
            // when no resource has that name.
            return executingAssembly.GetManifestResourceStream(fullName);
        }

        private static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            // Returns null for names missing from the table, which ReadFromEmbeddedResources
            // treats as not embedded.
            if (resourceNames.TryGetValue(name, out var resourceName)) return LoadStream(resourceName);
            return null;
        }

        private static byte[] ReadStream(Stream stream)
        {
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        private static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            var name = GetAssemblyResourceName(requestedAssemblyName);
            byte[] assemblyData;

            using (var stream = LoadStream(assemblyNames, name))
            {
                // With no assembly resource the result is null, which lets ResolveAssembly record
                // the name as unresolved.
                if (stream == null) return null;
                assemblyData = ReadStream(stream);
            }

            // Symbols are looked up under the same key; six keys in the tables have a pdb entry.
            using (var stream = LoadStream(symbolNames, name))
            {
                if (stream != null)
                {
                    var symbolData = ReadStream(stream);
                    // Loading with the symbol bytes gives the runtime debugging symbols for that
                    // assembly.
                    return Assembly.Load(assemblyData, symbolData);
                }
            }

            return Assembly.Load(assemblyData);
        }

        /// <summary>
        /// Keyed by the full requested name string, so requests that differ only in version are
        /// cached separately.
        /// </summary>
        private static Dictionary<string, bool> nullCache = new Dictionary<string, bool>();
        /// <summary>
        /// Guards nullCache, since AssemblyResolve can be raised on several threads at once.
        /// </summary>
        private static object nullCacheLock = new object();
        /// <summary>
        /// Maps a lowercase key (culture prefix plus simple name) to a manifest resource name.
        /// symbolNames maps the same keys to pdb resources.
        /// </summary>
        private static Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        private static Dictionary<string, string> symbolNames = new Dictionary<string, string>();

        /// <summary>
        /// Fills both tables once, before first use. Keys must be lowercase because
        /// GetAssemblyResourceName lowercases every request. Add throws on a duplicate key, so each
        /// key can appear only once per table.
        /// </summary>
        static AssemblyLoader()
        {
            assemblyNames.Add("ca-es.handycontrol.resources", "costura.ca-es.handycontrol.resources.dll.compressed");
            assemblyNames.Add("camoryui", "costura.camoryui.dll.compressed");
            assemblyNames.Add("commandline", "costura.commandline.dll.compressed");
            assemblyNames.Add("commonservicelocator", "costura.commonservicelocator.dll.compressed");
            assemblyNames.Add("costura", "costura.costura.dll.compressed");
            symbolNames.Add("costura", "costura.costura.pdb.compressed");
            assemblyNames.Add("dryioc", "costura.dryioc.dll.compressed");
            assemblyNames.Add("en.handycontrol.resources", "costura.en.handycontrol.resources.dll.compressed");
            assemblyNames.Add("fa.handycontrol.resources", "costura.fa.handycontrol.resources.dll.compressed");
            assemblyNames.Add("fr.handycontrol.resources", "costura.fr.handycontrol.resources.dll.compressed");
            assemblyNames.Add("galasoft.mvvmlight", "costura.galasoft.mvvmlight.dll.compressed");
            assemblyNames.Add("galasoft.mvvmlight.extras", "costura.galasoft.mvvmlight.extras.dll.compressed");
            symbolNames.Add("galasoft.mvvmlight.extras", "costura.galasoft.mvvmlight.extras.pdb.compressed");
            symbolNames.Add("galasoft.mvvmlight", "costura.galasoft.mvvmlight.pdb.compressed");
            assemblyNames.Add("galasoft.mvvmlight.platform", "costura.galasoft.mvvmlight.platform.dll.compressed");
            symbolNames.Add("galasoft.mvvmlight.platform", "costura.galasoft.mvvmlight.platform.pdb.compressed");
            assemblyNames.Add("handycontrol", "costura.handycontrol.dll.compressed");
            assemblyNames.Add("ko-kr.handycontrol.resources", "costura.ko-kr.handycontrol.resources.dll.compressed");
            assemblyNames.Add("microsoft.web.webview2.core", "costura.microsoft.web.webview2.core.dll.compressed");
            assemblyNames.Add("microsoft.web.webview2.winforms", "costura.microsoft.web.webview2.winforms.dll.compressed");
            assemblyNames.Add("microsoft.web.webview2.wpf", "costura.microsoft.web.webview2.wpf.dll.compressed");
            assemblyNames.Add("namedpipeserverstream.netframeworkversion", "costura.namedpipeserverstream.netframeworkversion.dll.compressed");
            assemblyNames.Add("torlavex.analysis", "costura.torlavex.analysis.dll.compressed");
            assemblyNames.Add("torlavex.appbase.account", "costura.torlavex.appbase.account.dll.compressed");
            assemblyNames.Add("torlavex.appbase.data", "costura.torlavex.appbase.data.dll.compressed");
            assemblyNames.Add("torlavex.appbase", "costura.torlavex.appbase.dll.compressed");
            assemblyNames.Add("torlavex.appbase.pay", "costura.torlavex.appbase.pay.dll.compressed");
            assemblyNames.Add("torlavex.appplugs", "costura.torlavex.appplugs.dll.compressed");
            assemblyNames.Add("torlavex.common", "costura.torlavex.common.dll.compressed");
            assemblyNames.Add("torlavex.config", "costura.torlavex.config.dll.compressed");
            symbolNames.Add("torlavex.config", "costura.torlavex.config.pdb.compressed");
            assemblyNames.Add("torlavex.models", "costura.torlavex.models.dll.compressed");
            assemblyNames.Add("torlavex.server", "costura.torlavex.server.dll.compressed");
            assemblyNames.Add("torlavex.ui", "costura.torlavex.ui.dll.compressed");
            assemblyNames.Add("newtonsoft.json", "costura.newtonsoft.json.dll.compressed");
            assemblyNames.Add("npservice", "costura.npservice.dll.compressed");
            assemblyNames.Add("pl.handycontrol.resources", "costura.pl.handycontrol.resources.dll.compressed");
            assemblyNames.Add("pt-br.handycontrol.resources", "costura.pt-br.handycontrol.resources.dll.compressed");
            assemblyNames.Add("qrcoder", "costura.qrcoder.dll.compressed");
            assemblyNames.Add("ru.handycontrol.resources", "costura.ru.handycontrol.resources.dll.compressed");
            assemblyNames.Add("setdefaultapplib", "costura.setdefaultapplib.dll.compressed");
            symbolNames.Add("setdefaultapplib", "costura.setdefaultapplib.pdb.compressed");
            assemblyNames.Add("system.codedom", "costura.system.codedom.dll.compressed");
            assemblyNames.Add("system.configuration.configurationmanager", "costura.system.configuration.configurationmanager.dll.compressed");
            assemblyNames.Add("system.valuetuple", "costura.system.valuetuple.dll.compressed");
            assemblyNames.Add("system.windows.interactivity", "costura.system.windows.interactivity.dll.compressed");
            assemblyNames.Add("tr.handycontrol.resources", "costura.tr.handycontrol.resources.dll.compressed");
        }

        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            var name = e.Name;
            var requestedAssemblyName = new AssemblyName(name);

            lock (nullCacheLock)
            {
                // A name already known to be missing returns null at once, without scanning the
                // domain or the resources.
                if (nullCache.ContainsKey(name)) return null;
            }

            Assembly assembly;
            // Checked before the resources so that an assembly already in the domain isn't loaded
            // a second time from bytes.
            assembly = ReadExistingAssembly(requestedAssemblyName);
            if (assembly != null) return assembly;
            assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, requestedAssemblyName);

            if (assembly == null)
            {
                lock (nullCacheLock)
                {
                    // Recorded before the retargetable fallback, so later requests for this name
                    // return null at the cache check even if that fallback load succeeds.
                    nullCache[name] = true;
                }

                // Retargetable names get one more attempt through the normal loader, using the
                // same name.
                if ((requestedAssemblyName.Flags & AssemblyNameFlags.Retargetable) != 0) assembly = Assembly.Load(requestedAssemblyName);
            }

            return assembly;
        }

        /// <summary>
        /// 0 until the first Attach call, then 1.
        /// </summary>
        private static int isAttached;

        public static void Attach(bool subscribe)
        {
            // Only the first call does anything. A first call with subscribe set to false still
            // sets the flag, so later calls can't subscribe.
            if (Interlocked.Exchange(ref isAttached, 1) == 1) return;
            if (subscribe)
            {
                var currentDomain = AppDomain.CurrentDomain;
                currentDomain.AssemblyResolve += ResolveAssembly;
            }
        }
    }
}
