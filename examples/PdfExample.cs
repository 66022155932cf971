/*
 * Opens the PDF named by the first argument with PDFium and prints the page count, each page's
 * size and rotation, and the bookmark tree. When a second argument is given, it also lists the
 * pages that contain that word. It then renders page 1 into a PNG beside the file. Exit codes are
 * 2 for a usage error, 1 for a wrong password or a file that isn't a PDF, and 0 otherwise.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PelroDor.Pdf;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Net.Exceptions;

namespace Examples
{
    /// <summary>
    /// pdf FILE [WORD] [PASSWORD]: page count, page sizes, bookmarks, the pages holding WORD, and
    /// page 1 written as FILE.page1.png.
    /// </summary>
    internal static class PdfExample
    {
        public static int Run(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("usage: Examples.exe pdf FILE [WORD] [PASSWORD]");
                return 2;
            }
            // The library is initialised before the first Load, which needs it.
            Pdfium.FPDF_InitLibrary();
            PdfDocument doc;
            try
            {
                // The password is passed only when a third argument exists; with one or two
                // arguments it is null.
                doc = PdfDocument.Load(File.OpenRead(args[0]), new PdfForms(), args.Length > 2 ? args[2] : null, true);
            }
            catch (InvalidPasswordException)
            {
                Console.WriteLine("wrong or missing password");
                return 1;
            }
            catch (BadFormatException)
            {
                Console.WriteLine("not a PDF");
                return 1;
            }

            using (doc)
            {
                Console.WriteLine("pages: " + doc.Pages.Count);
                foreach (var page in doc.Pages)
                    Console.WriteLine($"  page {page.PageIndex + 1}: {page.Width} x {page.Height} pt, {page.Rotation}");

                Console.WriteLine("bookmarks:");
                PrintBookmarks(doc.Bookmarks, "  ");

                if (args.Length > 1)
                {
                    // A page is listed when its search returns at least one hit. When no page
                    // matches, the line ends empty after "on pages: ".
                    var pages = doc.Pages.Where(p => p.FindText(args[1], false, false).Count > 0).Select(p => p.PageIndex + 1);
                    Console.WriteLine($"\"{args[1]}\" on pages: " + string.Join(", ", pages));
                }

                if (doc.Pages.Count > 0)
                {
                    var first = doc.Pages[0];
                    // The point sizes are truncated to whole pixels, one pixel per point: an A4
                    // page of 595.28 x 841.89 pt becomes a 595 x 841 bitmap.
                    int width = (int)first.Width, height = (int)first.Height;
                    // ChangeExtension replaces only the last extension, so "docs/report.pdf"
                    // becomes "docs/report.page1.png".
                    var png = Path.ChangeExtension(args[0], ".page1.png");
                    using (var bitmap = new PdfBitmap(width, height, BitmapFormats.FXDIB_Argb))
                    {
                        // The page fills the whole bitmap from its top-left corner, unrotated,
                        // with annotations drawn.
                        first.Render(bitmap, 0, 0, width, height, PageRotate.Normal, RenderFlags.FPDF_ANNOT);
                        bitmap.Image.Save(png, ImageFormat.Png);
                    }
                    Console.WriteLine("page 1 written to " + png);
                }
            }
            return 0;
        }

        private static void PrintBookmarks(PdfBookmarkCollection bookmarks, string indent)
        {
            foreach (var bookmark in bookmarks)
            {
                // A negative destination index means the bookmark points at no page, so only its
                // title is printed.
                var target = bookmark.Destination.PageIndex < 0 ? "" : " -> page " + (bookmark.Destination.PageIndex + 1);
                Console.WriteLine(indent + bookmark.Title + target);
                // Each nesting level adds two spaces of indent, which prints the bookmark tree as
                // an outline.
                PrintBookmarks(bookmark.Childs, indent + "  ");
            }
        }
    }
}
