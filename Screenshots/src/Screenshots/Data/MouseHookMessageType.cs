namespace Screenshots.Data
{
    /// <summary>
    /// The low-level mouse messages MouseHook reports (WM_* values).
    /// </summary>
    public enum MouseHookMessageType
    {
        MouseMove = 0x0200,
        LeftButtonDown = 0x0201,
        LeftButtonUp = 0x0202,
        RightButtonDown = 0x0204,
        RightButtonUp = 0x0205
    }
}
