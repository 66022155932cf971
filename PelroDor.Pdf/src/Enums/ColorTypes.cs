/*
 * The device spaces come first (1–3), then the CIE-based ones (4–7), then the special spaces
 * (8–11).
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Colour spaces (FPDF_COLORSPACE_*).
    /// </summary>
    public enum ColorTypes
    {
        Unknown = 0,
        DeviceGray = 1,
        DeviceRGB = 2,
        DeviceCMYK = 3,
        CalGray = 4,
        CalRGB = 5,
        Lab = 6,
        ICCBased = 7,
        Separation = 8,
        DeviceN = 9,
        Indexed = 10,
        Pattern = 11
    }
}
