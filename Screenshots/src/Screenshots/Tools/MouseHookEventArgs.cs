/*
 * Carries one hooked mouse message and its screen point to StatusChanged handlers.
 */
using System;
using Screenshots.Data;
using Screenshots.Tools.Interop;

namespace Screenshots.Tools
{
    public class MouseHookEventArgs : EventArgs
    {
        public MouseHookMessageType MessageType { get; set; }

        public InteropValues.POINT Point { get; set; }
    }
}
