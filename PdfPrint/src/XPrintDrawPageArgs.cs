using System.Drawing;

namespace PdfPrint
{
    /// <summary>
    /// 打印页面参数
    /// </summary>
    public class XPrintDrawPageArgs
    {
        /// <summary>
        /// 画板
        /// </summary>
        public Graphics Graphics { get; internal set; }

        /// <summary>
        /// 页码
        /// </summary>
        public int PageNo { get; internal set; }

        /// <summary>
        /// 绘制区域
        /// </summary>
        public RectangleF DrawRectangle { get; internal set; }

        /// <summary>
        /// 是否是预览
        /// </summary>
        public bool IsPreview { get; internal set; }
    }
}
