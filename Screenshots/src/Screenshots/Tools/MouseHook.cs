/*
 * Installs one low-level mouse hook for all threads of the desktop and turns the moves and left or
 * right button presses it sees into StatusChanged events with their screen point, passing each
 * message on to the next hook. Start and Stop share the hook handle, so calling either one twice
 * does nothing the second time.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Screenshots.Data;
using Screenshots.Tools.Interop;

namespace Screenshots.Tools
{
    /// <summary>
    /// A global low-level mouse hook (Windows only): reports every mouse message of the desktop
    /// through StatusChanged while started.
    /// </summary>
    public static class MouseHook
    {
        #region 字段
        /// <summary>
        /// Zero while no hook is installed.
        /// </summary>
        private static IntPtr _hookId = IntPtr.Zero;

        // Held in a field so the delegate handed to Windows is not collected.
        private static readonly InteropValues.HookProc _proc = HookCallback;
        #endregion

        #region 事件
        public static event EventHandler<MouseHookEventArgs> StatusChanged;
        #endregion

        #region 方法
        public static void Start()
        {
            if (_hookId != IntPtr.Zero) return;

            using (var module = Process.GetCurrentProcess().MainModule)
            {
                // Handlers run inside this hook's callback, so slow ones hold up mouse input.
                _hookId = InteropMethods.SetWindowsHookEx(InteropValues.WH_MOUSE_LL, _proc, InteropMethods.GetModuleHandle(module.ModuleName), 0);
            }
        }

        public static void Stop()
        {
            if (_hookId == IntPtr.Zero) return;

            InteropMethods.UnhookWindowsHookEx(_hookId);
            _hookId = IntPtr.Zero;
        }

        private static int HookCallback(int nCode, int wParam, IntPtr lParam)
        {
            // Negative codes go straight to the next hook, and messages outside
            // MouseHookMessageType raise no event.
            if (nCode >= 0 && Enum.IsDefined(typeof(MouseHookMessageType), wParam))
            {
                var info = (InteropValues.MOUSEHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(InteropValues.MOUSEHOOKSTRUCT));
                StatusChanged?.Invoke(null, new MouseHookEventArgs { MessageType = (MouseHookMessageType)wParam, Point = info.Point });
            }
            return InteropMethods.CallNextHookEx(_hookId, nCode, wParam, lParam);
        }
        #endregion
    }
}
