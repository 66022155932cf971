/*
 * These tests cover the pdfium-backed PdfDocument: loading with passwords, page sizes and the
 * current page, rendering, bookmarks, metadata, page insertion, deletion, rotation and import,
 * highlight annotations, and text search. Test PDFs come from Data/ through PdfiumLibrary.Data,
 * whose static constructor initialises pdfium first. SaveAndReopen saves a document to a temporary
 * file, disposes the original and loads the bytes back from memory. This lets a test check what
 * survives serialisation. DarkPixels counts dark pixels in a band of rows, so rendering tests can
 * assert where text landed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using PelroDor.Pdf;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Net.Annotations;
using PelroDor.Pdf.Net.Exceptions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// pdfium initialised once for every test that opens a PDF, and the test PDFs of Data/.
    /// </summary>
    internal static class PdfiumLibrary
    {
        /// <summary>
        /// Runs before the first call to Data, so a test that takes its file path from Data has
        /// pdfium initialised before it loads anything.
        /// </summary>
        static PdfiumLibrary()
        {
            Pdfium.FPDF_InitLibrary();
        }

        /// <summary>
        /// The path of a test PDF, with pdfium initialised.
        /// </summary>
        public static string Data(string name)
        {
            // Data/ is resolved against the test assembly's base directory, not the working
            // directory.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
        }
    }

    public class PdfDocumentTests
    {
        private static PdfDocument Open(string name)
        {
            // The null argument is the password, so files opened here must not be encrypted.
            return PdfDocument.Load(File.OpenRead(PdfiumLibrary.Data(name)), new PdfForms(), null, true);
        }

        private static PdfDocument SaveAndReopen(PdfDocument doc)
        {
            // GetTempFileName creates an empty file that Save then overwrites.
            var path = Path.GetTempFileName();
            doc.Save(path, SaveFlags.NoOriginal | SaveFlags.All_Options, 0);
            // The original is disposed here, so callers must not touch doc after this call; they
            // use the returned document instead.
            doc.Dispose();
            var bytes = File.ReadAllBytes(path);
            File.Delete(path);
            // The bytes are read into memory and the file deleted first, so the reopened document
            // holds no handle on a file on disk.
            return PdfDocument.Load(new MemoryStream(bytes), new PdfForms(), null, true);
        }

        private static int DarkPixels(Bitmap image, int top, int bottom)
        {
            int dark = 0;
            for (int y = top; y < bottom; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    var c = image.GetPixel(x, y);
                    // A pixel is dark when its channel sum is below 384, an average below 128. For
                    // example, mid-grey (128,128,128) sums to exactly 384 and is not counted.
                    if (c.R + c.G + c.B < 3 * 128)
                        dark++;
                }
            return dark;
        }

        [Fact]
        public void Load_RetriesOnTheSameStreamAfterAWrongPassword()
        {
            // As the PDF tab's open helper does: the file copied into one stream, the password asked for again.
            var stream = new MemoryStream();
            using (var file = File.OpenRead(PdfiumLibrary.Data("secret.pdf")))
                file.CopyTo(stream);
            // The same stream is reused after each failure, so Load must be able to read it again
            // from the start. Both a missing password and a wrong one throw
            // InvalidPasswordException.
            Assert.Throws<InvalidPasswordException>(() => PdfDocument.Load(stream, new PdfForms(), null, true));
            Assert.Throws<InvalidPasswordException>(() => PdfDocument.Load(stream, new PdfForms(), "wrong", true));
            using (var doc = PdfDocument.Load(stream, new PdfForms(), "secret", true))
                Assert.Equal(1, doc.Pages.Count);
            // Four arbitrary bytes are rejected as a bad format, distinct from a password failure.
            Assert.Throws<BadFormatException>(() => PdfDocument.Load(new MemoryStream(new byte[] { 1, 2, 3, 4 }), new PdfForms(), null, true));
        }

        [Fact]
        public void Pages_GiveSizesAndFollowTheCurrentIndex()
        {
            using (var doc = Open("text.pdf"))
            {
                // Sizes are in points: the first page is 612 x 792 and the second 400 x 300.
                Assert.Equal(new[] { 612f, 400f }, doc.Pages.Select(p => p.Width));
                Assert.Equal(new[] { 792f, 300f }, doc.Pages.Select(p => p.Height));
                int raised = 0;
                doc.Pages.CurrentPageChanged += (s, e) => raised++;
                doc.Pages.CurrentIndex = 1;
                // Setting CurrentIndex raises CurrentPageChanged exactly once.
                Assert.Equal(1, raised);
                Assert.Same(doc.Pages[1], doc.Pages.CurrentPage);
            }
        }

        [Fact]
        public void Render_DrawsTheTextIntoABitmapAndAGraphics()
        {
            using (var doc = Open("text.pdf"))
            using (var page = doc.Pages[0])
            {
                using (var bitmap = new PdfBitmap(612, 792, BitmapFormats.FXDIB_Argb))
                {
                    // The bitmap is the page's own size in points, so rendering is one pixel per
                    // point.
                    page.Render(bitmap, 0, 0, 612, 792, PageRotate.Normal, RenderFlags.FPDF_ANNOT | RenderFlags.FPDF_PRINTING);
                    var image = (Bitmap)bitmap.Image;
                    // Text lies in rows 100 to 150, while rows 300 to the bottom stay blank.
                    Assert.True(DarkPixels(image, 100, 150) > 500);
                    Assert.Equal(0, DarkPixels(image, 300, 792));
                }
                using (var image = new Bitmap(712, 892))
                using (var graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(Color.White);
                    // Drawing at offset 100,100 on a 712 x 892 image shifts the text band from
                    // rows 100–150 to 200–250. The top 200 rows stay white.
                    page.Render(graphics, 100, 100, 612, 792, PageRotate.Normal, RenderFlags.FPDF_ANNOT | RenderFlags.FPDF_PRINTING);
                    Assert.True(DarkPixels(image, 200, 250) > 500);
                    Assert.Equal(0, DarkPixels(image, 0, 200));
                }
            }
        }

        [Fact]
        public void Bookmarks_GiveTitlesChildrenAndDestinations()
        {
            using (var doc = Open("text.pdf"))
            {
                Assert.Equal(new[] { "Chapter One", "Chapter Two" }, doc.Bookmarks.Select(b => b.Title));
                var child = Assert.Single(doc.Bookmarks[0].Childs);
                Assert.Equal("Section 1.1", child.Title);
                Assert.Equal(0, child.Destination.PageIndex);
                // The child's destination carries a Top of 400. The second chapter has a page but
                // no Top, which reads as null.
                Assert.Equal(400f, child.Destination.Top);
                Assert.Equal(1, doc.Bookmarks[1].Destination.PageIndex);
                Assert.Null(doc.Bookmarks[1].Destination.Top);
            }
        }

        [Fact]
        public void Bookmarks_AnItemGoingNowhereHasNoPageAndPageIndexesFollowInsertedPages()
        {
            using (var doc = Open("report.pdf"))
            {
                var website = doc.Bookmarks[2];
                Assert.Equal("Website", website.Title);
                // A bookmark without a page destination reports PageIndex -1 and a null Top.
                Assert.Equal(-1, website.Destination.PageIndex);
                Assert.Null(website.Destination.Top);
                doc.Pages.InsertPageAt(0, 612, 792);
                // After a page is inserted at 0, the first two bookmarks report 1 and 2, so their
                // indexes follow the current page order rather than the order at load.
                Assert.Equal(new[] { 1, 2 }, doc.Bookmarks.Take(2).Select(b => b.Destination.PageIndex));
            }
        }

        [Fact]
        public void Save_KeepsCreatorAndProducer()
        {
            var doc = Open("text.pdf");
            Assert.Equal("Maker", doc.Creator);
            doc.Creator = "Camory";
            doc.Producer = "Camory 测试";
            using (var saved = SaveAndReopen(doc))
            {
                Assert.Equal("Camory", saved.Creator);
                Assert.Equal("Camory 测试", saved.Producer);
                // Title is read through the raw pdfium call on the reopened handle, which shows
                // that untouched metadata survives. Producer's non-ASCII text must round-trip too.
                Assert.Equal("Sample", Pdfium.FPDF_GetMetaText(saved.Handle, "Title"));
            }
        }

        [Fact]
        public void InsertDeleteAndRotatePages_HoldAfterSave()
        {
            var doc = Open("text.pdf");
            // The inserted page takes index 0, and the former first page moves to 1.
            var inserted = doc.Pages.InsertPageAt(0, 200, 300);
            Assert.Equal(0, inserted.PageIndex);
            Assert.Equal(1, doc.Pages[1].PageIndex);
            // There are three pages now. Index 2 is the original 400 x 300 page, so the saved file
            // keeps the 200 x 300 page and the original 612 x 792 page.
            doc.Pages.DeleteAt(2);
            doc.Pages[1].Rotation = PageRotate.Rotate270;
            using (var saved = SaveAndReopen(doc))
            {
                Assert.Equal(2, saved.Pages.Count);
                Assert.Equal(200f, saved.Pages[0].Width);
                Assert.Equal(300f, saved.Pages[0].Height);
                Assert.Equal(PageRotate.Rotate270, saved.Pages[1].Rotation);
                // After Rotate270 the page reports a width of 792, its original height, so Width
                // reflects the rotation.
                Assert.Equal(792f, saved.Pages[1].Width);
            }
        }

        [Fact]
        public void Annotations_AddHighlightSetPrintAndDelete()
        {
            var doc = Open("text.pdf");
            var page = doc.Pages[0];
            var rects = page.FindText("World", false, false).Single().Rects;
            var added = page.Annots.AddTextMarkup(AnnotationTypes.Highlight, rects, Color.Yellow);
            // Flags are cleared and then Print is added through the collection's indexer. The
            // saved flags equal Print alone only if Annots[0] is the annotation just added.
            added.Flags = AnnotationFlags.None;
            Assert.Equal(0, page.Annots.IndexOf(added));
            page.Annots[0].Flags = page.Annots[0].Flags | AnnotationFlags.Print;
            using (var saved = SaveAndReopen(doc))
            {
                var annots = saved.Pages[0].Annots;
                var markup = Assert.IsType<PdfTextMarkupAnnotation>(Assert.Single(annots));
                Assert.Equal(AnnotationFlags.Print, markup.Flags);
                // Each rectangle found becomes one quad, and its x1 matches the rectangle's left
                // edge to one decimal place.
                Assert.Equal(rects.Length, markup.QuadPoints.Count);
                Assert.Equal(rects[0].left, markup.QuadPoints[0].x1, 1);
                Assert.Equal(Color.Yellow.ToArgb(), markup.Color.ToArgb());
                annots.RemoveAt(0);
                Assert.Equal(0, annots.Count);
                // The removal also reaches the native page: pdfium's own annotation count is 0.
                Assert.Equal(0, Pdfium.FPDFPage_GetAnnotCount(saved.Pages[0].Handle));
            }
        }

        [Fact]
        public void FindText_GivesOccurrencesAndRectangles()
        {
            using (var doc = Open("text.pdf"))
            {
                var found = Assert.Single(doc.Pages[0].FindText("hello", false, false));
                var rect = Assert.Single(found.Rects);
                // Coordinates are PDF points with the origin at the bottom left, so a bottom of
                // 630–660 is near the top of the 792-high page.
                Assert.InRange(rect.left, 70, 80);
                Assert.InRange(rect.bottom, 630, 660);
                // With the second argument true, the same search finds nothing.
                Assert.Empty(doc.Pages[0].FindText("hello", true, false));
                Assert.Single(doc.Pages[1].FindText("again", false, false));
            }
        }

        [Fact]
        public void ImportPages_PutsADeletedPageBack()
        {
            var doc = Open("text.pdf");
            var copy = PdfDocument.CreateNew(null);
            // The page range string "2" is one-based, while the insertion index 0 is zero-based.
            // The original second page is copied into the empty document.
            copy.Pages.ImportPages(doc, "2", 0);
            doc.Pages.DeleteAt(1);
            doc.Pages.ImportPages(copy, "1", 1);
            // The source is disposed before saving, so the imported page must not depend on it
            // staying open.
            copy.Dispose();
            using (var saved = SaveAndReopen(doc))
            {
                Assert.Equal(new[] { 612f, 400f }, saved.Pages.Select(p => p.Width));
                Assert.Single(saved.Pages[1].FindText("again", false, false));
            }
        }

        [Fact]
        public void PageText_ByCharRangeAndAtAPoint()
        {
            using (var doc = Open("text.pdf"))
            {
                var page = doc.Pages[0];
                var found = page.FindText("World", false, false).Single();
                Assert.Equal("World", page.GetText(found.CharIndex, found.CharsCount));
                var rect = Assert.Single(page.GetTextRects(found.CharIndex, found.CharsCount));
                Assert.Equal(found.Rects[0].left, rect.left);
                // The point is one point inside the left edge at mid-height, with a tolerance of 2
                // x 2. A point at 5,5, far from any text, gives -1.
                var index = page.GetCharIndexAtPos(rect.left + 1, (rect.top + rect.bottom) / 2, 2, 2);
                Assert.Equal(found.CharIndex, index);
                Assert.Equal(-1, page.GetCharIndexAtPos(5, 5, 1, 1));
            }
        }
    }
}
