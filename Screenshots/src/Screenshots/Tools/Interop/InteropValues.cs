/*
 * Win32 constants, the hook callback signature and structures laid out sequentially so they match
 * native memory when marshalled; RECT also converts a WPF Rect to whole units.
 */
using System.Runtime.InteropServices;
using System.Windows;

namespace Screenshots.Tools.Interop
{
    /// <summary>
    /// Win32 structures and constants used by the screenshot tools.
    /// </summary>
    public static class InteropValues
    {
        public const int WH_MOUSE_LL = 14;

        /// <summary>
        /// The parameters match CallNextHookEx, so the hook can hand its arguments on unchanged.
        /// </summary>
        public delegate int HookProc(int nCode, int wParam, System.IntPtr lParam);

        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MOUSEHOOKSTRUCT
        {
            public POINT Point;
            public int MouseData;
            public int Flags;
            public int Time;
            public System.IntPtr ExtraInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            /// <summary>
            /// Each edge is truncated on its own, so Rect(10.7, 20.2, 100.5, 50) gives Left 10,
            /// Right 111 and Width 101.
            /// </summary>
            public RECT(Rect rect)
            {
                Left = (int)rect.Left;
                Top = (int)rect.Top;
                Right = (int)rect.Right;
                Bottom = (int)rect.Bottom;
            }

            public int Width => Right - Left;

            public int Height => Bottom - Top;
        }
    }
}
