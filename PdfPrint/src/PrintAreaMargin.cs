/*
 * Stores four print-area margins in whole millimetres as bindable properties, raising a change
 * notification on every set, and converts them to the hundredths-of-an-inch Margins used by
 * printing. The two static helpers convert in either direction, clamp negative input to zero and
 * truncate the result toward zero.
 */
using GalaSoft.MvvmLight;
using System.Drawing.Printing;

namespace PdfPrint
{
    /// <summary>
    /// 打印区域边距
    /// </summary>
    public class PrintAreaMargin : ViewModelBase
    {
        private int _left;
        private int _right;
        private int _top;
        private int _bottom;

        /// <summary>
        /// 左
        /// </summary>
        public int Left
        {
            get
            {
                return _left;
            }
            set
            {
                _left = value;
                this.RaisePropertyChanged(nameof(Left));
            }
        }

        /// <summary>
        /// 右
        /// </summary>
        public int Right
        {
            get
            {
                return _right;
            }
            set
            {
                _right = value;
                this.RaisePropertyChanged(nameof(Right));
            }
        }

        /// <summary>
        /// 上
        /// </summary>
        public int Top
        {
            get
            {
                return _top;
            }
            set
            {
                _top = value;
                this.RaisePropertyChanged(nameof(Top));
            }
        }

        /// <summary>
        /// 下
        /// </summary>
        public int Bottom
        {
            get
            {
                return _bottom;
            }
            set
            {
                _bottom = value;
                this.RaisePropertyChanged(nameof(Bottom));
            }
        }

        /// <summary>
        /// 转换为打印预览文档的边距大小（百分之一英寸）
        /// </summary>
        /// <returns></returns>
        public Margins ToDocumentPrintMargin()
        {
            // Margins takes left, right, top and bottom in that order, matching the argument order
            // here; each side is converted on its own, so 10 mm on every side gives Margins(39,
            // 39, 39, 39).
            return new Margins(MM2In(Left), MM2In(Right), MM2In(Top), MM2In(Bottom));
        }

        /// <summary>
        /// 毫米值转英寸值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int MM2In(int value)
        {
            // A negative margin is treated as zero instead of producing a negative size.
            if (value < 0)
            {
                value = 0;
            }
            // Millimetres to hundredths of an inch: 10 mm gives 1000 / 25.4 = 39.37, truncated to
            // 39.
            return (int)(value * 100 / 25.4);
        }

        /// <summary>
        /// 英寸值转毫米值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static int In2MM(int value)
        {
            if (value < 0)
            {
                value = 0;
            }
            // Hundredths of an inch to millimetres: 39 gives 9.906, truncated to 9, so a round
            // trip of 10 mm comes back as 9 mm.
            return (int)(value * 25.4 / 100);
        }
    }
}
