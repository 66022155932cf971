using System.Drawing;

namespace PdfPrint
{
    /// <summary>
    /// 水印设置
    /// </summary>
    public class XWatermarkSettings
    {
        /// <summary>
        /// 是否绘制水印
        /// </summary>
        public bool DrawWatermarkEnabled { get; set; } = true;

        /// <summary>
        /// 文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 字体
        /// </summary>
        public Font Font { get; set; }

        /// <summary>
        /// 画刷
        /// </summary>
        public Brush Brush { get; set; }

        /// <summary>
        /// 旋转角度
        /// </summary>
        public int Angle { get; set; }

        /// <summary>
        /// 垂直间隔
        /// </summary>
        public int VGap { get; set; }

        /// <summary>
        /// 水平间隔
        /// </summary>
        public int HGap { get; set; }

        /// <summary>
        /// 坐落位置
        /// </summary>
        public XWatermarkDock Dock { get; set; }
    }
}
