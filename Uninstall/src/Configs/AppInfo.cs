/*
 * Holds the product identity that the uninstaller works with: display name, product code, version,
 * exe names, and the registry hive and view to search. Every value starts from a localized or
 * fixed default. InitializeData overwrites the name and code based on the package channel in
 * AccountConfig, then finds the registry view for that code, then reads the installed version from
 * the registered install folder. Each step uses values set by the step before it. Other code reads
 * the results through Instance: ProcessKiller skips the uninstaller's own exe by name, and
 * Uninstaller passes ProductCode to msiexec.
 */
using CamoryUI;
using Microsoft.Win32;
using Torlavex.Models;
using Torlavex.Models.App;
using TorlaVex.Config;
using System;
using System.IO;
using System.Reflection;
using Uninstall.Models;
using Uninstall.Utils;

namespace Uninstall.Configs
{
    public class AppInfo
    {
        public static AppInfo Instance => SingleInstanceBuilder<AppInfo>.Get();
        /// <summary>
        /// Built from UninstallFileNameWithoutExtension on every read, so the default gives
        /// "Uninstall.exe" and the result follows any later change to that property.
        /// </summary>
        public string UninstallFileName => UninstallFileNameWithoutExtension + ".exe";

        /// <summary>
        /// Writes through Instance rather than this. Call it before anything reads ProductCode,
        /// RegistryView or ProductVersion, because until then those properties hold their defaults.
        /// </summary>
        public void InitializeData()
        {
            SetApp_ProductName();
            SetApp_ProductCode();
            // Must follow SetApp_ProductCode, because the view is looked up for the code
            // set there.
            Instance.RegistryView = RegistryHelper.GetRegistryView(Instance.ProductCode);
            // Reads the installed exe under that code and view.
            SetApp_Version();
        }
        private void SetApp_ProductName()
        {
            // Two channels get a separate display name; every other channel, including any not
            // listed, gets the default name.
            switch (AccountConfig.PackageChannel)
            {
                case PublishPlatform.Qihu360:
                case PublishPlatform.QihuIntermodal:
                    Instance.ProductName = "示例CAJ阅读转换器";
                    break;
                default:
                    Instance.ProductName = "CAJ阅读转换器";
                    break;
            }
        }

        private void SetApp_ProductCode()
        {
            // Each listed channel maps to its own product code, which is later the key for the
            // registry lookup and for msiexec /x. Any channel not listed gets the value in the
            // default branch.
            switch (AccountConfig.PackageChannel)
            {
                case PublishPlatform.LenovoIntermodal:
                    Instance.ProductCode = "{47A1E003-4182-4200-8B8E-DCADE2FAA596}";
                    break;
                case PublishPlatform.Lenovo:
                    Instance.ProductCode = "{D2E995B3-FB29-49C5-98CB-A9D7D81821B6}";
                    break;
                case PublishPlatform.QihuIntermodal:
                    Instance.ProductCode = "{B7A3A36B-0E34-4CD3-8EAE-04BBF2F344F6}";
                    break;
                case PublishPlatform.Inner:
                    Instance.ProductCode = "{4E7B849C-2908-498C-9778-05056773112F}";
                    break;
                case PublishPlatform.Qihu360:
                    Instance.ProductCode = "{5EE1DF67-EE21-40C9-9B2C-2045E932B092}";
                    break;
                case PublishPlatform.Huawei:
                    Instance.ProductCode = "{6D334454-A1C0-44BE-B5D9-DA3D571D368D}";
                    break;
                case PublishPlatform.Tencent:
                    Instance.ProductCode = "{DE11D81C-D9D2-4F7A-9317-0B34F97A362E}";
                    break;
                case PublishPlatform.Onlinedown:
                    Instance.ProductCode = "{1931F066-C43B-4DC7-940E-FF1159523D66}";
                    break;
                case PublishPlatform.BZ:
                    Instance.ProductCode = "{AAC2EEFD-8432-4DD7-B6E0-4310FE1E8E8C}";
                    break;
                default:
                    Instance.ProductCode = "测试信息0123456789";
                    break;
            }
        }

        /// <summary>
        /// Reads the assembly version of the main exe in the registered install folder. Returns
        /// empty when the product isn't registered or that exe is missing.
        /// </summary>
        private string GetApp_Version()
        {
            // Uses the hive and view stored on this object. Before InitializeData sets the view,
            // the lookup searches RegistryView.Default.
            var productInfo = RegistryHelper.GetProductInfo(ProductCode, RegistryHive, RegistryView);
            if (productInfo?.InstallLocation == null)
                return string.Empty;
            var exeFile = Path.Combine(productInfo.InstallLocation, AppExeName);
            // Example: an InstallLocation of C:\App with the default AppExeName gives
            // C:\App\CamoryPDF.exe. GetAssemblyName reads that file's version without loading it
            // into this process.
            if (File.Exists(exeFile))
                return AssemblyName.GetAssemblyName(exeFile)?.Version.ToString();
            return string.Empty;
        }
        private void SetApp_Version()
        {
            var version = GetApp_Version();
            // An empty result keeps the localized default version instead of blanking it.
            if (!string.IsNullOrEmpty(version))
            {
                Instance.ProductVersion = version;
            }
        }
        /// <summary>
        /// Localized defaults apply until InitializeData overwrites name, code and version.
        /// </summary>
        public string Publisher { get; set; } = CUI.GetLang("L_App_Publisher");
        public string ProductName { get; set; } = CUI.GetLang("L_App_ProductName");
        public string ProductVersion { get; set; } = CUI.GetLang("L_App_ProductVersion");
        public string ProductCode { get; set; } = CUI.GetLang("L_App_ProductCode");
        public string AppNameWithoutExtension { get; set; } = "CamoryPDF";
        public string AppExeName { get; set; } = "CamoryPDF.exe";
        public string UninstallFileNameWithoutExtension { get; set; } = "Uninstall";
        /// <summary>
        /// Stays Default until InitializeData looks up the view for the product code.
        /// </summary>
        public RegistryView RegistryView { get; set; } = RegistryView.Default;
        /// <summary>
        /// Product information is looked up under LocalMachine unless a caller changes this.
        /// </summary>
        public RegistryHive RegistryHive { get; set; } = RegistryHive.LocalMachine;
    }
}
