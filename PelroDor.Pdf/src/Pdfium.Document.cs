/*
 * Exposes the public pdfium calls that the document model uses as static methods: documents,
 * pages, page objects, saving, bookmarks, destinations, text and annotations. Every wrapper has
 * the same shape: the native call runs inside the using scope of Lock.SyncMT, and an
 * AccessViolationException raised in native code is rethrown as FatalErrorException. Handles go in
 * and come out as raw IntPtr values with no ownership tracking, so callers pair each load or get
 * with its close and check results for zero. String results come from a size query followed by a
 * second call into a buffer of that size.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.Exceptions;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Wrappers over public pdfium for the document model: pages, bookmarks, text search,
    /// annotations and saving.
    /// </summary>
    public static partial class Pdfium
    {
        /// <summary>
        /// HandleProcessCorruptedStateExceptions is what lets the catch below receive an access
        /// violation at all on .NET Framework. Zero means failure; PdfDocument.CreateNew checks for
        /// it and throws through ProcessLastError.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDF_CreateNewDocument()
        {
            // The using scope ends on every path, the FatalErrorException rethrow included, so the
            // value from Lock.SyncMT is always disposed.
            using (Lock.SyncMT)
            {
                // Only AccessViolationException is converted; any other exception passes out
                // unchanged.
                try { return FPDF_CreateNewDocument_native(); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// The returned page handle is already loaded. PdfPageCollection.InsertPageAt keeps it as
        /// the new page's handle.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPage_New(IntPtr document, int page_index, double width, double height)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFPage_New_native(document, page_index, width, height); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// Nothing is returned to show whether the delete happened. Native indexes of the pages
        /// after page_index drop by one.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPage_Delete(IntPtr document, int page_index)
        {
            using (Lock.SyncMT)
            {
                try { FPDFPage_Delete_native(document, page_index); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static PageRotate FPDFPage_GetRotation(IntPtr page)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFPage_GetRotation_native(page); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPage_SetRotation(IntPtr page, PageRotate rotate)
        {
            using (Lock.SyncMT)
            {
                try { FPDFPage_SetRotation_native(page, rotate); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// Count and GetObject address the page's content objects by index. GetObject returns zero
        /// for an index outside 0 to count minus one, and PdfPageObjectCollection turns that into
        /// ArgumentOutOfRangeException.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFPage_CountObjects(IntPtr page)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFPage_CountObjects_native(page); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPage_GetObject(IntPtr page, int index)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFPage_GetObject_native(page, index); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFPageObj_GetMatrix(IntPtr page_object, out FS_MATRIX matrix)
        {
            using (Lock.SyncMT)
            {
                // The out parameter is assigned here because the native call takes matrix as a
                // plain argument, not as out.
                try { matrix = new FS_MATRIX(); return FPDFPageObj_GetMatrix_native(page_object, matrix); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// fileWrite's WriteBlock callback is invoked during this call, once per block of output,
        /// so it must stay reachable until the call returns. PdfDocument.Save does this with
        /// GC.KeepAlive.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDF_SaveAsCopy(IntPtr document, FPDF_FILEWRITE fileWrite, SaveFlags flags)
        {
            using (Lock.SyncMT)
            {
                try { return FPDF_SaveAsCopy_native(document, fileWrite, flags); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// fileVersion is passed as given. PdfDocument.Save calls this wrapper only for versions
        /// above zero and uses FPDF_SaveAsCopy otherwise.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDF_SaveWithVersion(IntPtr document, FPDF_FILEWRITE fileWrite, SaveFlags flags, int fileVersion)
        {
            using (Lock.SyncMT)
            {
                try { return FPDF_SaveWithVersion_native(document, fileWrite, flags, fileVersion); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// A zero bookmark asks for the first top-level item. A zero result means the level has no
        /// items.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFBookmark_GetFirstChild(IntPtr document, IntPtr bookmark)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFBookmark_GetFirstChild_native(document, bookmark); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// A zero result means the last sibling was reached. PdfBookmarkCollection also stops when
        /// a handle repeats.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFBookmark_GetNextSibling(IntPtr document, IntPtr bookmark)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFBookmark_GetNextSibling_native(document, bookmark); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// Returns zero when the item has no direct destination. PdfBookmark then tries the item's
        /// action through FPDFBookmark_GetAction and FPDFAction_GetDest.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFBookmark_GetDest(IntPtr document, IntPtr bookmark)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFBookmark_GetDest_native(document, bookmark); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFBookmark_GetAction(IntPtr bookmark)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFBookmark_GetAction_native(bookmark); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFAction_GetDest(IntPtr document, IntPtr action)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFAction_GetDest_native(document, action); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// This is evaluated against the current page tree each time, so the same dest can give a
        /// different index after pages move.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFDest_GetDestPageIndex(IntPtr document, IntPtr dest)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFDest_GetDestPageIndex_native(document, dest); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// x and y mean something only when hasX and hasY are true. On a false result,
        /// PdfDestination leaves Left and Top null.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFDest_GetLocationInPage(IntPtr dest, out bool hasX, out bool hasY, out bool hasZoom, out float x, out float y, out float zoom)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFDest_GetLocationInPage_native(dest, out hasX, out hasY, out hasZoom, out x, out y, out zoom); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// Every text page returned here must be closed with FPDFText_ClosePage. PdfPage.ReadText
        /// pairs the two calls in try/finally and treats zero as no text.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFText_LoadPage(IntPtr page)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFText_LoadPage_native(page); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFText_ClosePage(IntPtr text_page)
        {
            using (Lock.SyncMT)
            {
                try { FPDFText_ClosePage_native(text_page); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// CountRects computes the rectangles of the range, and GetRect reads them by index from
        /// that last computation. So GetRect must follow a CountRects call on the same text page,
        /// with rect_index below the count it returned.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFText_CountRects(IntPtr text_page, int start_index, int count)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFText_CountRects_native(text_page, start_index, count); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFText_GetRect(IntPtr text_page, int rect_index, out double left, out double top, out double right, out double bottom)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFText_GetRect_native(text_page, rect_index, out left, out top, out right, out bottom); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// The text of count characters from start_index of a text page.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static string FPDFText_GetText(IntPtr text_page, int start_index, int count)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The buffer holds count UTF-16 code units plus the terminating zero, two
                    // bytes each. A negative count still leaves room for the terminator.
                    var buffer = new byte[(Math.Max(0, count) + 1) * 2];
                    // written is the number of characters stored, including the terminator.
                    var written = FPDFText_GetText_native(text_page, start_index, count, buffer);
                    // Example: count 5 gives a 12-byte buffer. Five characters written return 6,
                    // and (6 - 1) * 2 = 10 bytes are decoded as UTF-16LE without the terminator. A
                    // result of 0 or 1 means nothing but the terminator was written.
                    return written <= 1 ? "" : System.Text.Encoding.Unicode.GetString(buffer, 0, (written - 1) * 2);
                }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// The index of the character at (x, y) in page space within the tolerances; -1 when none.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFText_GetCharIndexAtPos(IntPtr text_page, double x, double y, double xTolerance, double yTolerance)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFText_GetCharIndexAtPos_native(text_page, x, y, xTolerance, yTolerance); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// Copies the pages of src_doc named by pagerange ("1,3,5-7", 1-based; null for all) into
        /// dest_doc at index.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDF_ImportPages(IntPtr dest_doc, IntPtr src_doc, string pagerange, int index)
        {
            using (Lock.SyncMT)
            {
                // Returns false when pdfium rejects the import, and PdfPageCollection.ImportPages
                // then throws. The range string is passed unchanged.
                try { return FPDF_ImportPages_native(dest_doc, src_doc, pagerange, index); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// colorType selects which color of the annotation is read. r, g, b and a come back as
        /// channel values from 0 to 255.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFAnnot_GetColor(IntPtr annot, int colorType, out uint r, out uint g, out uint b, out uint a)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFAnnot_GetColor_native(annot, colorType, out r, out g, out b, out a); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// Annotations are addressed by index within the page. Later indexes shift down after
        /// FPDFPage_RemoveAnnot.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFPage_GetAnnotCount(IntPtr page)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFPage_GetAnnotCount_native(page); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// Each handle from GetAnnot or CreateAnnot is released with FPDFPage_CloseAnnot. Closing a
        /// handle does not remove the annotation from the page.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPage_GetAnnot(IntPtr page, int index)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFPage_GetAnnot_native(page, index); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// Zero when pdfium cannot create the subtype. Otherwise the annotation is added to the
        /// page and the returned handle must be closed.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPage_CreateAnnot(IntPtr page, AnnotationTypes subtype)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFPage_CreateAnnot_native(page, subtype); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFPage_RemoveAnnot(IntPtr page, int index)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFPage_RemoveAnnot_native(page, index); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPage_CloseAnnot(IntPtr annot)
        {
            using (Lock.SyncMT)
            {
                try { FPDFPage_CloseAnnot_native(annot); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static AnnotationTypes FPDFAnnot_GetSubtype(IntPtr annot)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFAnnot_GetSubtype_native(annot); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static AnnotationFlags FPDFAnnot_GetFlags(IntPtr annot)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFAnnot_GetFlags_native(annot); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFAnnot_SetFlags(IntPtr annot, AnnotationFlags flags)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFAnnot_SetFlags_native(annot, flags); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// rect comes back in page space. False when the annotation has no rectangle.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFAnnot_GetRect(IntPtr annot, out FS_RECTF rect)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFAnnot_GetRect_native(annot, out rect); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFAnnot_SetRect(IntPtr annot, FS_RECTF rect)
        {
            using (Lock.SyncMT)
            {
                // rect is passed by reference because pdfium takes the rectangle by address. It is
                // this method's own copy, so the caller's value never changes.
                try { return FPDFAnnot_SetRect_native(annot, ref rect); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFAnnot_SetColor(IntPtr annot, int colorType, uint r, uint g, uint b, uint a)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFAnnot_SetColor_native(annot, colorType, r, g, b, a); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static int FPDFAnnot_CountAttachmentPoints(IntPtr annot)
        {
            using (Lock.SyncMT)
            {
                // Attachment points are quadrilaterals of four corner points each. Valid indexes
                // run from 0 to this count minus one.
                try { return FPDFAnnot_CountAttachmentPoints_native(annot); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFAnnot_GetAttachmentPoints(IntPtr annot, int quad_index, out FS_QUADPOINTSF quad_points)
        {
            using (Lock.SyncMT)
            {
                // The index is converted to UIntPtr to match pdfium's size_t parameter.
                try { return FPDFAnnot_GetAttachmentPoints_native(annot, (UIntPtr)quad_index, out quad_points); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFAnnot_AppendAttachmentPoints(IntPtr annot, FS_QUADPOINTSF quad_points)
        {
            using (Lock.SyncMT)
            {
                // Adds one quadrilateral after the existing ones. It is passed by reference to
                // this method's copy of quad_points.
                try { return FPDFAnnot_AppendAttachmentPoints_native(annot, ref quad_points); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }
        /// <summary>
        /// Starts a search for text on a text page (FPDF_MATCHCASE 1, FPDF_MATCHWHOLEWORD 2).
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFText_FindStart(IntPtr text_page, string findwhat, int flags, int start_index)
        {
            using (Lock.SyncMT)
            {
                // findwhat is sent as a zero-terminated UTF-16LE string. A null findwhat
                // concatenates to just the terminator, an empty search. The returned handle is
                // stepped with FPDFText_FindNext and must be closed with FPDFText_FindClose.
                try { return FPDFText_FindStart_native(text_page, System.Text.Encoding.Unicode.GetBytes(findwhat + "\0"), flags, start_index); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// A document information entry ("Title", "Creator", "Producer", ...); "" when absent.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static string FPDF_GetMetaText(IntPtr document, string tag)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // A first call with no buffer returns the number of bytes the value needs,
                    // including its two-byte UTF-16 terminator.
                    var length = (int)FPDF_GetMetaText_native(document, tag, null, UIntPtr.Zero);
                    // Two bytes or fewer holds only the terminator, or nothing. So an absent entry
                    // and an empty entry both return "" without a second call.
                    if (length <= 2)
                        return "";
                    var buffer = new byte[length];
                    // Example: a five-character value reports 12 bytes, and this call fills a
                    // 12-byte buffer that Platform.GetUnicode then decodes.
                    FPDF_GetMetaText_native(document, tag, buffer, (UIntPtr)length);
                    return Platform.GetUnicode(buffer, true);
                }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static string FPDFBookmark_GetTitle(IntPtr bookmark)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // Uses the same two-step size query as FPDF_GetMetaText: UTF-16 bytes
                    // including the terminator, with an empty title giving "".
                    var length = (int)FPDFBookmark_GetTitle_native(bookmark, null, UIntPtr.Zero);
                    if (length <= 2)
                        return "";
                    var buffer = new byte[length];
                    FPDFBookmark_GetTitle_native(bookmark, buffer, (UIntPtr)length);
                    return Platform.GetUnicode(buffer, true);
                }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }
    }
}
