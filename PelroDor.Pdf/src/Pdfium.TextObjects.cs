/*
 * Exposes text-object and font calls of the native pdfium library as static methods, each a thin
 * wrapper around a matching _native import. Every wrapper takes the same path: it enters the scope
 * returned by Lock.SyncMT, makes exactly one native call with its arguments unchanged, and turns
 * an AccessViolationException into FatalErrorException. Handles such as textObject and font are
 * raw IntPtr values owned by the caller, and the wrappers neither validate nor free them. Results
 * and out values come straight from native code, with no last-error check.
 */
using System;
using System.Runtime.ExceptionServices;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.Exceptions;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Text object and font wrappers that PdfTextObject and the text readers call.
    /// </summary>
    public static partial class Pdfium
    {
        /// <summary>
        /// HandleProcessCorruptedStateExceptions is what lets the catch below see an access
        /// violation on .NET Framework; without it that corrupted-state exception would pass the
        /// catch and end the process.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float FPDFTextObj_GetCharSpacing(IntPtr textObject)
        {
            // The using block disposes the Lock.SyncMT scope whether the native call returns or
            // throws, so the scope ends even when pdfium faults.
            using (Lock.SyncMT)
            {
                // An access violation means native memory may be damaged; rethrowing it as
                // FatalErrorException, with the original exception passed in, keeps it apart from
                // ordinary pdfium load errors.
                try { return FPDFTextObj_GetCharSpacing_native(textObject); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// The spacing is forwarded as given; no range is checked, so a negative or NaN value
        /// reaches pdfium unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_SetCharSpacing(IntPtr textObject, float charSpacing)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_SetCharSpacing_native(textObject, charSpacing); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static float FPDFTextObj_GetWordSpacing(IntPtr textObject)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFTextObj_GetWordSpacing_native(textObject); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// Word spacing is set the same way as character spacing, by value and without checks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_SetWordSpacing(IntPtr textObject, float wordSpacing)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_SetWordSpacing_native(textObject, wordSpacing); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// The out parameter is assigned by the native import; if that import throws, the exception
        /// leaves the method and the caller never reads width.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_GetCharWidth(IntPtr textObject, int charCode, out float width)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_GetCharWidth_native(textObject, charCode, out width); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_GetSpaceCharWidth(IntPtr textObject, out float width)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_GetSpaceCharWidth_native(textObject, out width); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// The four out floats give the rectangle edges in the order left, bottom, right, top, and
        /// matrix is handed to the native call as given.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_GetCharRect(IntPtr textObject, int index, out float left, out float bottom, out float right, out float top, FS_MATRIX matrix)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_GetCharRect_native(textObject, index, out left, out bottom, out right, out top, matrix); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// posArray belongs to the caller, who sets its length; the wrapper passes the reference on
        /// without checking it, so a null or short array goes straight to native code.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_CalcCharPos(IntPtr textObject, float[] posArray)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_CalcCharPos_native(textObject, posArray); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_RecalcPositionData(IntPtr textObject)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_RecalcPositionData_native(textObject); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// The returned handle can be passed to FPDFFont_GetFontType or FPDFTextObj_SetFont;
        /// IntPtr.Zero is returned as is and is not turned into an exception.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFTextObj_GetFont(IntPtr textObject)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFTextObj_GetFont_native(textObject); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_SetFont(IntPtr textObject, IntPtr font)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_SetFont_native(textObject, font); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// Unlike the setter below, the size comes back through an out parameter rather than as a
        /// return value.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_GetFontSize(IntPtr textObject, out float size)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_GetFontSize_native(textObject, out size); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_SetFontSize(IntPtr textObject, float size)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_SetFontSize_native(textObject, size); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// The native value arrives typed as TextRenderingModes; a number with no named member
        /// still passes through as that enum.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static TextRenderingModes FPDFTextObj_GetRenderMode(IntPtr textObject)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFTextObj_GetRenderMode_native(textObject); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_SetRenderMode(IntPtr textObject, TextRenderingModes mode)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_SetRenderMode_native(textObject, mode); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// The getter is named GetPos and the setter SetPosition; both take x before y.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_GetPos(IntPtr textObject, out float x, out float y)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_GetPos_native(textObject, out x, out y); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFTextObj_SetPosition(IntPtr textObject, float x, float y)
        {
            using (Lock.SyncMT)
            {
                try { FPDFTextObj_SetPosition_native(textObject, x, y); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static FontTypes FPDFFont_GetFontType(IntPtr font)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFFont_GetFontType_native(font); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// unicode is a uint, so values above U+FFFF fit in it; the int result is returned without
        /// interpretation.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFFont_AddToCMap(IntPtr font, uint unicode)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFFont_AddToCMap_native(font, unicode); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFFont_AddToWidths(IntPtr font, int charCode)
        {
            using (Lock.SyncMT)
            {
                try { FPDFFont_AddToWidths_native(font, charCode); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }

        /// <summary>
        /// The result is a single UTF-16 char, so a code point above U+FFFF, such as U+1F600,
        /// cannot come back whole from this call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static char FPDFFont_UnicodeFromCharCode(IntPtr font, int charCode)
        {
            using (Lock.SyncMT)
            {
                try { return FPDFFont_UnicodeFromCharCode_native(font, charCode); }
                catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
            }
        }
    }
}
