using System;
using System.IO;
using System.Runtime.InteropServices;
using PelroDor.Pdf;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.Exceptions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// pdfium initialised once for every test that opens a PDF, and the test PDFs of Data/.
    /// </summary>
    internal static class PdfiumLibrary
    {
        static PdfiumLibrary()
        {
            Pdfium.FPDF_InitLibrary();
        }

        /// <summary>
        /// The path of a test PDF, with pdfium initialised.
        /// </summary>
        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }

        /// <summary>
        /// Counts pixels darker than mid-grey in a BGRA buffer's row band.
        /// </summary>
        public static int DarkPixels(byte[] bgra, int stride, int width, int top, int bottom)
        {
            int dark = 0;
            for (int y = top; y < bottom; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = y * stride + x * 4;
                    if (bgra[i] + bgra[i + 1] + bgra[i + 2] < 3 * 128)
                        dark++;
                }
            return dark;
        }
    }

    public class PdfiumTests
    {
        [Fact]
        public void LoadDocument_ReadsPagesSizesAndRotation()
        {
            var doc = Pdfium.FPDF_LoadDocument(PdfiumLibrary.Data("text.pdf"), null);
            Assert.NotEqual(IntPtr.Zero, doc);
            try
            {
                Assert.Equal(2, Pdfium.FPDF_GetPageCount(doc));
                Assert.True(Pdfium.FPDF_GetPageSizeByIndex(doc, 0, out var width, out var height));
                Assert.Equal(612, width);
                Assert.Equal(792, height);

                var page = Pdfium.FPDF_LoadPage(doc, 1);
                // The second page is 300 x 400 turned a quarter: it shows 400 wide.
                Assert.Equal(400, Pdfium.FPDF_GetPageWidth(page));
                Assert.Equal(300, Pdfium.FPDF_GetPageHeight(page));
                Assert.Equal(PageRotate.Rotate90, Pdfium.FPDFPage_GetRotation(page));
                Pdfium.FPDF_ClosePage(page);
            }
            finally
            {
                Pdfium.FPDF_CloseDocument(doc);
            }
        }

        [Fact]
        public void RenderPageBitmap_DrawsTheTextDark()
        {
            var bytes = File.ReadAllBytes(PdfiumLibrary.Data("text.pdf"));
            // pdfium reads a memory document from its buffer while it is open.
            var pin = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            var doc = Pdfium.FPDF_LoadMemDocument(bytes, bytes.Length, null);
            Assert.NotEqual(IntPtr.Zero, doc);
            var page = Pdfium.FPDF_LoadPage(doc, 0);
            var bitmap = Pdfium.FPDFBitmap_CreateEx(612, 792, FXDIBFormats.BGRA, IntPtr.Zero, 0);
            try
            {
                Pdfium.FPDFBitmap_FillRect(bitmap, 0, 0, 612, 792, unchecked((int)0xFFFFFFFF));
                Pdfium.FPDF_RenderPageBitmap(bitmap, page, 0, 0, 612, 792, PageRotate.Normal, RenderFlags.FPDF_ANNOT);
                var stride = Pdfium.FPDFBitmap_GetStride(bitmap);
                var pixels = new byte[stride * 792];
                Marshal.Copy(Pdfium.FPDFBitmap_GetBuffer(bitmap), pixels, 0, pixels.Length);

                // "Hello World" stands on y = 650 in 48 pt: rows 792 - 650 - 48 .. 792 - 650.
                Assert.True(PdfiumLibrary.DarkPixels(pixels, stride, 612, 100, 150) > 500);
                Assert.Equal(0, PdfiumLibrary.DarkPixels(pixels, stride, 612, 300, 792));
            }
            finally
            {
                Pdfium.FPDFBitmap_Destroy(bitmap);
                Pdfium.FPDF_ClosePage(page);
                Pdfium.FPDF_CloseDocument(doc);
                pin.Free();
            }
        }

        [Fact]
        public void ProcessLastError_MapsPasswordAndFormatErrors()
        {
            Assert.Equal(IntPtr.Zero, Pdfium.FPDF_LoadDocument(PdfiumLibrary.Data("secret.pdf"), "wrong"));
            Assert.IsType<InvalidPasswordException>(Pdfium.ProcessLastError());

            var notPdf = Path.GetTempFileName();
            File.WriteAllText(notPdf, "plain text, not a PDF");
            Assert.Equal(IntPtr.Zero, Pdfium.FPDF_LoadDocument(notPdf, null));
            Assert.IsType<BadFormatException>(Pdfium.ProcessLastError());
            File.Delete(notPdf);

            Assert.Equal(IntPtr.Zero, Pdfium.FPDF_LoadDocument(notPdf, null));
            Assert.IsType<FileNotFoundException>(Pdfium.ProcessLastError());

            var doc = Pdfium.FPDF_LoadDocument(PdfiumLibrary.Data("secret.pdf"), "secret");
            Assert.NotEqual(IntPtr.Zero, doc);
            Pdfium.FPDF_CloseDocument(doc);
        }
    }
}
