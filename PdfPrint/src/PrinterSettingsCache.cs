/*
 * Holds the bounds that RenderPreviewImage reads to size preview bitmaps.
 */
using System.Drawing;

namespace PdfPrint
{
    /// <summary>
    /// 打印设置缓存
    /// </summary>
    public class PrinterSettingsCache
    {
        public Rectangle Bounds { get; set; }
    }
}
