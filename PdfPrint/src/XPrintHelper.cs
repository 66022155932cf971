/*
 * Opens the bulk print dialog for PDF files. It gives the dialog a loader callback that turns a
 * .pdf path into an XPDFPrintDocument through the caller's open function. When a document is
 * already open, it is added to the list starting at its current page. The dialog is shown modally
 * over the application's main window.
 */
using PdfPrint;
using System;
using System.IO;
using System.Windows;
using CamoryUI;

namespace PdfPrint
{
    public class XPrintHelper
    {
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="openPdfFunc">打开pdf方法</param>
        /// <param name="docFilePath">要打印文档的文档路径</param>
        /// <param name="doc">当前的pdf文档</param>
        public void Print(Func<string, PelroDor.Pdf.Net.PdfDocument> openPdfFunc, string docFilePath, PelroDor.Pdf.Net.PdfDocument doc = null)
        {
            XBulkPrintWindow window = new XBulkPrintWindow();
            window.Filter = CUI.GetLang("L_PdfTab_Pdf_Desc") + "|*.pdf";
            window.LoadPrintDocumentFunc = path =>
            {
                // Only paths ending in .pdf, in any letter case, are opened; a null path, another
                // extension or a null result from openPdfFunc yields null.
                if (path?.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) ?? false)
                {
                    var spdfDoc = openPdfFunc(path);
                    if (spdfDoc != null)
                    {
                        return new XPDFPrintDocument(spdfDoc)
                        {
                            DocumentName = Path.GetFileName(path),
                            CurrentPrintNo = 1
                        };
                    }
                }
                return null;
            };
            //传入当前文档时，自动加入打印列表
            if (doc != null)
            {
                var printDoc = new XPDFPrintDocument(doc);
                printDoc.DocumentName = Path.GetFileName(docFilePath);
                // The page index is 0-based, so a document showing index 4 starts at print number
                // 5.
                printDoc.CurrentPrintNo = doc.Pages.CurrentIndex + 1;
                window.AddFile(docFilePath, printDoc);
            }
            window.Owner = Application.Current.MainWindow;
            window.ShowDialog();
        }
    }
}
