/*
 * Process-wide singleton, created lazily, that returns a display name chosen by the configured
 * publish channel.
 */
using TorlaVex.Config;
using Torlavex.Models;
using System;

namespace Uninstall
{
    public class WinServiceInstallerHelper
    {
        private WinServiceInstallerHelper()
        {
        }

        /// <summary>
        /// Lazy's default thread-safe mode builds exactly one instance on the first read of
        /// Instance, and the private constructor blocks any other.
        /// </summary>
        private static readonly Lazy<WinServiceInstallerHelper> installerHelper = new(() => new WinServiceInstallerHelper());

        public static WinServiceInstallerHelper Instance => installerHelper.Value;

        public void Install()
        {
        }

        public string GetAppName()
        {
            // One publish channel gets the prefixed name, and all others get the plain one.
            switch (AccountConfig.PackageChannel)
            {
                case Torlavex.Models.App.PublishPlatform.QihuIntermodal:
                    return "幂果看图王";
                default:
                    return "看图王";
            }
        }

        public void Uninstall()
        {
        }
    }

}
