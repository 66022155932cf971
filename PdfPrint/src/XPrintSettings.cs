/*
 * Holds the print mode for one XPrintDocument, defaulting to Page. Every assignment to PrintMode,
 * even of the same value, makes the owning document recompute its sheet count and page range
 * through CalcPrintNoInfo.
 */
namespace PdfPrint
{
    /// <summary>
    /// 打印设置
    /// </summary>
    public class XPrintSettings
    {
        private XPrintMode _printMode = XPrintMode.Page;

        public XPrintSettings(XPrintDocument printDocument)
        {
            PrintDocument = printDocument;
        }

        /// <summary>
        /// 关联打印文档
        /// </summary>
        public XPrintDocument PrintDocument { get; }

        /// <summary>
        /// 打印方式
        /// </summary>
        public XPrintMode PrintMode
        {
            get { return _printMode; }
            set
            {
                _printMode = value;
                PrintDocument.CalcPrintNoInfo();
            }
        }
    }
}
