using System;
using System.Windows;
using System.Windows.Interop;

namespace Screenshots.Tools
{
    public static class WindowHelper
    {
        /// <summary>
        /// The window's Win32 handle, created now if the window has not been shown yet.
        /// </summary>
        public static IntPtr GetHandle(this Window window)
        {
            return new WindowInteropHelper(window).EnsureHandle();
        }
    }
}
