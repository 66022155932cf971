using System;
using System.IO;
using Microsoft.Win32;
using ABTestManager;

namespace Uninstall.Utils
{
    public static class FileHelper
    {
        #region 方法
        /// <summary>
        /// Deletes the file if it exists; false only when the delete fails.
        /// </summary>
        public static bool TryDeleteFile(string path)
        {
            try
            {
                if (File.Exists(path)) File.Delete(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The "IsVip" value ("True"/"False") the main program keeps under regPath, a full key name
        /// such as "HKEY_CURRENT_USER\Software\TorlaVex\"; false when there is none.
        /// </summary>
        public static bool GetUserMessageIsVip(string regPath)
        {
            try
            {
                return bool.TryParse(Registry.GetValue(regPath, "IsVip", null)?.ToString(), out var isVip) && isVip;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Whether the user is in role B of the uninstall-retention test. The uninstaller runs without
        /// the account service, so an unknown role ("") counts as not B.
        /// </summary>
        public static bool IsRoleDejude()
        {
            return string.Equals(ABTestAccountHelper.UninstallRetentionTest, "B", StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    }
}
