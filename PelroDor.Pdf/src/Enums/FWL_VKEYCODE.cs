/*
 * Each value is the Windows virtual-key code of the same key, so a Windows code for one of these
 * keys casts straight to this type.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Virtual key codes of form key events.
    /// </summary>
    public enum FWL_VKEYCODE
    {
        FWL_VKEY_Back = 0x08,
        FWL_VKEY_Tab = 0x09,
        FWL_VKEY_Return = 0x0D,
        FWL_VKEY_Shift = 0x10,
        FWL_VKEY_Control = 0x11,
        FWL_VKEY_Escape = 0x1B,
        FWL_VKEY_Space = 0x20,
        FWL_VKEY_End = 0x23,
        FWL_VKEY_Home = 0x24,
        FWL_VKEY_Left = 0x25,
        FWL_VKEY_Up = 0x26,
        FWL_VKEY_Right = 0x27,
        FWL_VKEY_Down = 0x28,
        FWL_VKEY_Delete = 0x2E
    }
}
