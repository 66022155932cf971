/*
 * Renders the pages of a PdfDocument through the XPrintDocument layout pipeline. The base class
 * computes a fitted DrawRectangle for each 1-based page number, and this class maps that number
 * onto the 0-based page collection. It then either rasterizes the page into a bitmap for preview
 * or renders it straight onto the printer Graphics. For printing it first marks every annotation
 * printable and scales the rectangle by the printer DPI.
 */
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Net.Annotations;
using System.Drawing;

namespace PdfPrint
{
    /// <summary>
    /// PDF打印文档
    /// </summary>
    public class XPDFPrintDocument : XPrintDocument
    {
        private PdfDocument _pdfDoc;

        /// <summary>
        /// 最大页码
        /// </summary>
        public override int MaxDocumentPageNo
        {
            get
            {
                // Page count drives MaxPrintNo in CalcPrintNoInfo, so it can only be read once
                // _pdfDoc is assigned.
                return _pdfDoc.Pages.Count;
            }
        }

        public XPDFPrintDocument(PdfDocument pdfDoc)
        {
            _pdfDoc = pdfDoc;
            // Called after the field is set because CalcPrintNoInfo reads MaxDocumentPageNo, which
            // reads _pdfDoc; the base constructor has already created XPrintSettings.
            CalcPrintNoInfo();
        }

        /// <summary>
        /// 获取实际页面大小
        /// </summary>
        /// <param name="pageNo"></param>
        /// <returns></returns>
        protected override SizeF GetActualPageSize(int pageNo)
        {
            // Page numbers here are 1-based while the page collection is 0-based; the page wrapper
            // is disposed as soon as its size is read.
            using (var page = _pdfDoc.Pages[pageNo - 1])
            {
                return new SizeF(page.Width, page.Height);
            }
        }

        /// <summary>
        /// 绘制页
        /// </summary>
        /// <param name="e"></param>
        protected override void DrawPage(XPrintDrawPageArgs e)
        {
            base.DrawPage(e);
            if (e.IsPreview)
            {
                //预览
                using (var page = _pdfDoc.Pages[e.PageNo - 1])
                {
                    // The bitmap matches the draw rectangle in size, so the page is rasterized at
                    // the rectangle's own scale and then drawn into it unscaled.
                    using (var bitmap = new PdfBitmap((int)e.DrawRectangle.Width, (int)e.DrawRectangle.Height, BitmapFormats.FXDIB_Argb))
                    {
                        page.Render(bitmap, 0, 0, (int)e.DrawRectangle.Width, (int)e.DrawRectangle.Height, PageRotate.Normal, RenderFlags.FPDF_ANNOT | RenderFlags.FPDF_PRINTING);
                        e.Graphics.DrawImage(bitmap.Image, e.DrawRectangle);
                    }
                }
            }
            else
            {
                //打印
                using (var page = _pdfDoc.Pages[e.PageNo - 1])
                {
                    //打印批注信息
                    if (page.Annots != null)
                    {
                        foreach (var annotation in page.Annots)
                        {
                            // Adds the Print flag to each annotation so it appears in print output
                            // as well as in preview.
                            annotation.Flags = annotation.Flags | AnnotationFlags.Print;
                        }
                    }
                    //!!!打印机高DPI引起内容放大的情况!!!
                    //根据打印机DPI调整内容
                    var l = (int)(e.DrawRectangle.X * e.Graphics.DpiX / 100d);
                    var t = (int)(e.DrawRectangle.Y * e.Graphics.DpiY / 100d);
                    var w = (int)(e.DrawRectangle.Width * e.Graphics.DpiX / 100d);
                    var h = (int)(e.DrawRectangle.Height * e.Graphics.DpiY / 100d);
                    // l, t, w and h convert the rectangle from hundredths of an inch to device
                    // dots, e.g. X = 50 at 600 DPI gives 50 * 600 / 100 = 300, and that dot
                    // rectangle is what the renderer receives.
                    page.Render(e.Graphics, l, t, w, h, PageRotate.Normal, RenderFlags.FPDF_ANNOT | RenderFlags.FPDF_PRINTING);
                }
            }
        }
    }
}
