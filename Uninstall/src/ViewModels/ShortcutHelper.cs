/*
 * Deletes a named .lnk shortcut from the user and all-users desktops, and from the user and common
 * Start Menu "Programs" folders or a subfolder of them. Both methods add ".lnk" when it is missing
 * and return false only when something throws. Each file is removed through
 * FileHelper.TryDeleteFile, whose result is ignored, so true doesn't mean a shortcut was found.
 */
using System;
using System.IO;
using System.Linq;
using Uninstall.Configs;
using Uninstall.Utils;

namespace Uninstall.ViewModels
{
    public static class ShortcutHelper
    {
        public static bool TryDeleteDesktopShortcut(string shortcutName)
        {
            try
            {
                // Case-insensitive, so "App" becomes "App.lnk" while "App.LNK" is kept; a null
                // name throws here and yields false.
                if (!shortcutName.EndsWith(".lnk", StringComparison.OrdinalIgnoreCase))
                {
                    shortcutName = $"{shortcutName}.lnk";
                }

                // Desktop and DesktopDirectory may resolve to the same folder, in which case the
                // same path is tried twice.
                var desktops = new string[]{
Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory)
};

                foreach (var desktop in desktops)
                {
                    var path = Path.Combine(desktop, shortcutName);

                    FileHelper.TryDeleteFile(path);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool TryDeleteStartMenuShortcut(string folder, string shortcutName)
        {
            try
            {
                if (!shortcutName.EndsWith(".lnk", StringComparison.OrdinalIgnoreCase))
                {
                    shortcutName = $"{shortcutName}.lnk";
                }

                var root = new string[]{ Environment.GetFolderPath(Environment.SpecialFolder.StartMenu),
                Environment.GetFolderPath(Environment.SpecialFolder.CommonStartMenu) };

                // With no folder the path is <StartMenu>\Programs\App.lnk; with folder "Tools" it
                // is <StartMenu>\Programs\Tools\App.lnk, for both the user and the common Start
                // Menu.
                if (string.IsNullOrWhiteSpace(folder))
                {
                    root = root.Select(it => Path.Combine(it, "Programs")).ToArray();
                }
                else
                {
                    root = root.Select(it => Path.Combine(it, "Programs", folder)).ToArray();
                }

                foreach (var r in root)
                {
                    var path = Path.Combine(r, shortcutName);

                    FileHelper.TryDeleteFile(path);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
