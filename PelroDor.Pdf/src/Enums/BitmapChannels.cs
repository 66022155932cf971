/*
 * Numbers colour channels 1 to 8; no member is 0, so a default value names no channel.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Bitmap colour channels.
    /// </summary>
    public enum BitmapChannels
    {
        Red = 1,
        Green = 2,
        Blue = 3,
        Cyan = 4,
        Magenta = 5,
        Yellow = 6,
        Black = 7,
        Alpha = 8
    }
}
