/*
 * One entry in the bulk print list: a file path, its print document and a checked flag whose
 * change notification drives the list's select-all and count tracking. The finalizer disposes the
 * attached document when the item is collected.
 */
using GalaSoft.MvvmLight;
using System.IO;

namespace PdfPrint
{
    /// <summary>
    /// 待批量打印的文件列表项
    /// </summary>
    public class XBulkPrintListItem : ViewModelBase
    {
        private bool _isChecked;

        ~XBulkPrintListItem()
        {
            Document?.Dispose();
            Document = null;
        }

        /// <summary>
        /// 完整文件名
        /// </summary>
        public string FullFileName { get; set; }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get
            {
                // Path.GetFileName drops the directory part, e.g. Docs\a.pdf gives a.pdf.
                return Path.GetFileName(FullFileName);
            }
        }

        /// <summary>
        /// 打印文档
        /// </summary>
        public XPrintDocument Document { get; set; }

        /// <summary>
        /// 最大页码
        /// </summary>
        public int MaximumPage
        {
            get
            {
                // Reports 0 when no document is attached, otherwise the document's own page count.
                return Document?.MaxDocumentPageNo ?? 0;
            }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                this.RaisePropertyChanged(nameof(IsChecked));
            }
        }
    }
}
