/*
 * Writes the print preview of one sheet of a PDF to a PNG. The PDF is wrapped in
 * XPDFPrintDocument, the page settings are forced to A4 with no margins, a tiled watermark is set
 * up, and RenderPreviewImage draws the sheet. The arguments are the file, the sheet number, the
 * watermark text and an optional output path, which defaults to preview.png.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using PdfPrint;
using PelroDor.Pdf;
using PelroDor.Pdf.Net;

namespace Examples
{
    /// <summary>
    /// print-preview: the print preview of one sheet of a PDF (A4 without margins, the page and a
    /// tiled watermark with the print window's defaults) written as a PNG.
    /// </summary>
    internal static class PrintPreviewExample
    {
        public static int Run(string[] args)
        {
            // Both a third argument and a numeric sheet number are required; otherwise the usage
            // text is printed with exit code 2.
            if (args.Length < 3 || !int.TryParse(args[1], out var pageNo))
            {
                Console.WriteLine("usage: Examples.exe print-preview <file.pdf> <page> <watermark text> [out.png]");
                return 2;
            }
            var output = args.Length > 3 ? args[3] : "preview.png";
            Pdfium.FPDF_InitLibrary();

            using (var stream = File.OpenRead(args[0]))
            using (var pdf = PdfDocument.Load(stream, new PdfForms(), null, true))
            using (var document = new XPDFPrintDocument(pdf))
            {
                // Sheet numbers must lie in the document's own MinPrintNo..MaxPrintNo range;
                // anything outside it exits with 1 before any rendering.
                if (pageNo < document.MinPrintNo || pageNo > document.MaxPrintNo)
                {
                    Console.WriteLine($"sheet {pageNo} doesn't exist: the document has sheets {document.MinPrintNo} to {document.MaxPrintNo}");
                    return 1;
                }
                // PaperSize takes hundredths of an inch: 827 x 1169 is 8.27 x 11.69 in, which is
                // A4 (210 x 297 mm).
                document.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
                document.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                // Copies the page area set just above into the printer cache, so both describe the
                // same margin-free sheet.
                document.PrinterSettingsCache.Bounds = document.DefaultPageSettings.Bounds;
                document.WatermarkSettings.Text = args[2];
                document.WatermarkSettings.Font = new Font(FontFamily.GenericSansSerif, 32);
                // An alpha of 127 out of 255 makes the red watermark about half transparent.
                document.WatermarkSettings.Brush = new SolidBrush(Color.FromArgb(127, 255, 0, 0));
                document.WatermarkSettings.Angle = 45;
                document.WatermarkSettings.HGap = 40;
                document.WatermarkSettings.VGap = 40;
                document.WatermarkSettings.Dock = XWatermarkDock.Tile;

                // The preview image is disposed once it has been saved.
                using (var image = document.RenderPreviewImage(pageNo))
                {
                    image.Save(output, ImageFormat.Png);
                    Console.WriteLine($"sheet {pageNo} of {document.MaxPrintNo}: {image.Width} x {image.Height} written to {output}");
                }
            }
            return 0;
        }
    }
}
