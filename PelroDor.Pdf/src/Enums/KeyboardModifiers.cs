namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Key and mouse modifiers of form events (FWL_EVENTFLAG_*).
    /// </summary>
    [System.Flags]
    public enum KeyboardModifiers
    {
        None = 0,
        ShiftKey = 1,
        ControlKey = 2,
        AltKey = 4,
        MetaKey = 8,
        KeyPad = 16,
        AutoRepeat = 32,
        LeftButtonDown = 64,
        MiddleButtonDown = 128,
        RightButtonDown = 256
    }
}
