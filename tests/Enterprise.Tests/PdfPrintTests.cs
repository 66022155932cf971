/*
 * These tests cover printing a PDF through XPDFPrintDocument: preview rendering with a watermark,
 * printing into images at 300 dpi, invoice mode's two pages per sheet, and the counts kept by
 * XBulkPrintList. OpenPdf writes a complete PDF in memory, so the tests need no data files. Setup
 * applies the paper and bounds the print window would set. ImagePrintController takes the place of
 * the printer queue and keeps each sheet as a bitmap. RecordingPrintDocument notes which document
 * pages DrawPage was asked for.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using PdfPrint;
using PelroDor.Pdf;
using PelroDor.Pdf.Net;
using Xunit;

namespace Enterprise.Tests
{
    public class PdfPrintTests
    {
        #region 构造方法
        /// <summary>
        /// Runs before the first test of this class opens a PDF.
        /// </summary>
        static PdfPrintTests()
        {
            Pdfium.FPDF_InitLibrary();
        }
        #endregion

        #region 方法
        /// <summary>
        /// A PDF of 300 x 200 pt pages, each with "Page n" in 48 pt Helvetica at the top left.
        /// </summary>
        private static PdfDocument OpenPdf(int pageCount)
        {
            // Object numbers are assigned as follows: 1 is the catalog, 2 the page tree, 3 the
            // font. Page i is 4 + 2(i-1) and its content stream 5 + 2(i-1). For two pages, Kids is
            // [4 0 R 6 0 R] and the contents are objects 5 and 7.
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", Enumerable.Range(0, pageCount).Select(i => (4 + i * 2) + " 0 R")) + "] /Count " + pageCount + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            for (int i = 1; i <= pageCount; i++)
            {
                // The text baseline starts at x 20, y 130 of a 200-high page whose origin is at
                // the bottom left, so the text sits in the page's upper left.
                var content = "BT /F1 48 Tf 20 130 Td (Page " + i + ") Tj ET";
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 300 200] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + (i - 1) * 2) + " 0 R >>");
                // Length counts characters, which equals bytes because the content is ASCII.
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                // Each object's byte offset is recorded before the object is written. Object i+1
                // sits at offsets[i], matching the numbering above.
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            // The xref subsection starts at object 0 and holds one entry more than there are
            // objects: the free entry 0 comes first.
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                // Offsets are zero-padded to 10 digits. With " 00000 n " and the newline, each
                // entry is the fixed 20 bytes the xref format needs.
                pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            }
            // startxref gives the byte offset of the xref keyword recorded above.
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return PdfDocument.Load(new MemoryStream(Encoding.ASCII.GetBytes(pdf.ToString())), new PdfForms(), null, true);
        }

        /// <summary>
        /// The settings the print window writes into a document: paper 400 x 400 (hundredths of an
        /// inch) without margins, and the bounds the preview is drawn in.
        /// </summary>
        private static T Setup<T>(T document) where T : XPrintDocument
        {
            // 400 x 400 hundredths of an inch is a 4 x 4 inch sheet.
            document.DefaultPageSettings.PaperSize = new PaperSize("test", 400, 400);
            document.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            // Copies the page bounds into the cache the preview is drawn in, so preview and print
            // use the same area.
            document.PrinterSettingsCache.Bounds = document.DefaultPageSettings.Bounds;
            return document;
        }

        private static int CountPixels(Bitmap image, Rectangle area, Func<Color, bool> match)
        {
            int count = 0;
            // Right and Bottom are exclusive, so the area covers exactly Width x Height pixels.
            for (int x = area.Left; x < area.Right; x++)
            {
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    if (match(image.GetPixel(x, y)))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// All three channels must be below 100, so grey anti-aliasing at the edges may not count.
        /// </summary>
        private static bool IsDark(Color c) => c.R < 100 && c.G < 100 && c.B < 100;

        private static bool IsRed(Color c) => c.R > 180 && c.G < 100 && c.B < 100;

        [Fact]
        public void Preview_ShowsPageTextAndWatermarkWhereItsDockSays()
        {
            using (var pdf = OpenPdf(1))
            using (var document = Setup(new XPDFPrintDocument(pdf)))
            {
                document.WatermarkSettings.Text = "WM";
                document.WatermarkSettings.Font = new Font(FontFamily.GenericSansSerif, 30);
                document.WatermarkSettings.Brush = new SolidBrush(Color.Red);
                document.WatermarkSettings.Dock = XWatermarkDock.RightBottom;

                using (var image = (Bitmap)document.RenderPreviewImage(1))
                {
                    // The page is fitted to 400 x 267 between y 67 and 333; its text sits in the
                    // upper left part of it.
                    Assert.True(CountPixels(image, new Rectangle(20, 80, 240, 90), IsDark) > 200);
                    // The red watermark must fall in the lower-right 133 x 133 corner, and none of
                    // it in the upper-left 267 x 267.
                    Assert.True(CountPixels(image, new Rectangle(267, 267, 133, 133), IsRed) > 50);
                    Assert.Equal(0, CountPixels(image, new Rectangle(0, 0, 267, 267), IsRed));
                }
            }
        }

        [Fact]
        public void Print_PutsThePageTextWhereThePreviewDoesAtThePrintersResolution()
        {
            using (var pdf = OpenPdf(1))
            using (var document = Setup(new XPDFPrintDocument(pdf)))
            {
                var controller = new ImagePrintController();
                document.PrintController = controller;
                document.Print();

                // The preview's places at 3 pixels to the hundredth of an inch: the text in the upper
                // left of the page, nothing in the lower half of the sheet.
                var sheet = Assert.Single(controller.Sheets);
                // At 3 pixels per hundredth of an inch, the preview's text area (20,80,240,90)
                // becomes (60,240,720,270). The lower half is rows 600 to 1200 of the 1200-high
                // sheet.
                Assert.True(CountPixels(sheet, new Rectangle(60, 240, 720, 270), IsDark) > 10000);
                Assert.Equal(0, CountPixels(sheet, new Rectangle(0, 600, 1200, 600), IsDark));
            }
        }

        [Fact]
        public void InvoiceMode_PrintsTwoPagesASheetForTheSheetsInRange()
        {
            using (var pdf = OpenPdf(5))
            using (var document = Setup(new RecordingPrintDocument(pdf)))
            {
                document.XPrintSettings.PrintMode = XPrintMode.Invoice;
                // Five pages at two a sheet make three sheets (5 / 2 rounded up).
                Assert.Equal(3, document.MaxPrintNo);

                document.PrinterSettings.PrintRange = PrintRange.SomePages;
                // In invoice mode FromPage and ToPage count sheets, not document pages.
                document.PrinterSettings.FromPage = 2;
                document.PrinterSettings.ToPage = 3;
                var controller = new ImagePrintController();
                document.PrintController = controller;
                document.Print();

                // Sheet 2 holds pages 3 and 4, sheet 3 the last page alone.
                Assert.Equal(new[] { 3, 4, 5 }, document.DrawnPages);
                // Only the two sheets in range are printed, and each must carry text.
                Assert.Equal(2, controller.Sheets.Count);
                Assert.All(controller.Sheets, sheet => Assert.True(CountPixels(sheet, new Rectangle(0, 0, sheet.Width, sheet.Height), IsDark) > 200));
            }
        }

        [Fact]
        public void BulkPrintList_CountsFollowAddCheckRemoveAndClear()
        {
            var list = new XBulkPrintList();
            var first = new XBulkPrintListItem { FullFileName = "a.pdf", IsChecked = true };
            var second = new XBulkPrintListItem { FullFileName = "b.pdf", IsChecked = true };
            list.Add(first);
            // OnlyYou is true in each state here where the list holds one item, and false with
            // two.
            Assert.True(list.OnlyYou);
            list.Add(second);
            Assert.Equal(2, list.CheckedCount);
            Assert.False(list.OnlyYou);

            second.IsChecked = false;
            Assert.Equal(1, list.CheckedCount);
            // Unchecking an item changes the counts without any call on the list.
            Assert.False(list.AllChecked);

            list.Remove(second);
            Assert.True(list.AllChecked);
            Assert.True(list.OnlyYou);

            list.Clear();
            Assert.Equal(0, list.CheckedCount);
            // A cleared item no longer moves the counts.
            first.IsChecked = false;
            // The empty list reports AllChecked as true.
            Assert.True(list.AllChecked);
        }
        #endregion

        /// <summary>
        /// The PDF print document, noting which document pages it draws.
        /// </summary>
        private class RecordingPrintDocument : XPDFPrintDocument
        {
            public List<int> DrawnPages { get; } = new List<int>();

            public RecordingPrintDocument(PdfDocument pdfDoc) : base(pdfDoc)
            {
            }

            protected override void DrawPage(XPrintDrawPageArgs e)
            {
                // Recorded before the base draws, so DrawnPages lists every page requested, in
                // order.
                DrawnPages.Add(e.PageNo);
                base.DrawPage(e);
            }
        }

        /// <summary>
        /// Draws each sheet into an image of the page's size instead of spooling it to the queue, as a
        /// printer draws it: at 300 dpi, in page units of 1/100 inch.
        /// </summary>
        private class ImagePrintController : PrintController
        {
            private Graphics _graphics;

            public List<Bitmap> Sheets { get; } = new List<Bitmap>();

            public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
            {
                // PageBounds is in hundredths of an inch, so three pixels per unit gives 300 dpi.
                // A 400-wide sheet becomes 1200 pixels.
                var sheet = new Bitmap(e.PageBounds.Width * 3, e.PageBounds.Height * 3);
                sheet.SetResolution(300, 300);
                Sheets.Add(sheet);
                _graphics = Graphics.FromImage(sheet);
                // With the unit set to inches and the scale to 0.01, drawing in hundredths of an
                // inch lands at three pixels per unit, as on a 300 dpi printer.
                _graphics.PageUnit = GraphicsUnit.Inch;
                _graphics.PageScale = 0.01f;
                _graphics.Clear(Color.White);
                return _graphics;
            }

            public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
            {
                // Only the Graphics is disposed; the bitmap stays in Sheets for the assertions.
                _graphics.Dispose();
                base.OnEndPage(document, e);
            }
        }
    }
}
