/*
 * Win32 imports that install and remove the low-level mouse hook for MouseHook, and pass each
 * message on to the next hook in the chain.
 */
using System;
using System.Runtime.InteropServices;

namespace Screenshots.Tools.Interop
{
    /// <summary>
    /// The Win32 calls of the global mouse hook.
    /// </summary>
    internal static class InteropMethods
    {
        /// <summary>
        /// Returns zero on failure; SetLastError lets Marshal.GetLastWin32Error read the cause.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        internal static extern IntPtr SetWindowsHookEx(int idHook, InteropValues.HookProc lpfn, IntPtr hInstance, int threadId);

        [DllImport("user32.dll", SetLastError = true)]
        internal static extern bool UnhookWindowsHookEx(IntPtr idHook);

        [DllImport("user32.dll")]
        internal static extern int CallNextHookEx(IntPtr idHook, int nCode, int wParam, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr GetModuleHandle(string lpModuleName);
    }
}
