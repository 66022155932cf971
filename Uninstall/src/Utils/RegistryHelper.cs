using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Uninstall.Models;

namespace Uninstall.Utils
{
    public static class RegistryHelper
    {
        #region 字段
        private const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        #endregion

        #region 方法
        /// <summary>
        /// The product's entry under the Uninstall key named by its product code, or null when there is none.
        /// </summary>
        public static ProductInfo GetProductInfo(string productCode, RegistryHive hive, RegistryView view)
        {
            if (string.IsNullOrWhiteSpace(productCode)) return null;
            try
            {
                using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
                using (var key = baseKey.OpenSubKey(UninstallKey + productCode))
                {
                    if (key == null) return null;
                    return new ProductInfo
                    {
                        InstallLocation = key.GetValue("InstallLocation") as string,
                    };
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the values into the existing key; false when the key is missing or a write fails.
        /// </summary>
        public static bool TrySetValue(string subKey, IDictionary<string, object> values, RegistryHive hive, RegistryView view)
        {
            try
            {
                using (var baseKey = RegistryKey.OpenBaseKey(hive, view))
                using (var key = baseKey.OpenSubKey(subKey, true))
                {
                    if (key == null) return false;
                    foreach (var value in values)
                    {
                        key.SetValue(value.Key, value.Value);
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The view in which the product is registered: a 32-bit installer writes under the 32-bit
        /// view of a 64-bit system. Default when it is found in neither.
        /// </summary>
        public static RegistryView GetRegistryView(string productCode)
        {
            foreach (var view in new[] { RegistryView.Registry64, RegistryView.Registry32 })
            {
                if (GetProductInfo(productCode, RegistryHive.LocalMachine, view) != null) return view;
            }
            return RegistryView.Default;
        }
        #endregion
    }
}
