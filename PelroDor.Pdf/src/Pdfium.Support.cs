using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Net.Exceptions;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Library state and the error helpers the wrappers share.
    /// </summary>
    public static partial class Pdfium
    {
        #region 字段

        private static bool _isInitialized;
        // The most recent inter-form of each form handle.
        private static readonly Dictionary<IntPtr, IntPtr> _interforms = new Dictionary<IntPtr, IntPtr>();
        private static PointerManagerItem<FPDF_SYSFONTINFO> _setfontStructure;

        #endregion

        #region 属性

        /// <summary>
        /// False: the library is public pdfium, without the vendor build's extra exports.
        /// </summary>
        public static bool IsFullAPI => false;

        internal static Encoding DefaultAnsiEncoding => PdfCommon.DefaultAnsiEncoding;

        #endregion

        #region 方法

        /// <summary>
        /// Initialises pdfium; the program's start calls it once before any document is opened.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDF_InitLibrary()
        {
            using (Lock.SyncMT)
            {
                try
                {
                    if (_isInitialized)
                        return;
                    FPDF_InitLibrary_native();
                    _isInitialized = true;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// The error code of the last failed load (FPDF_ERR_*).
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDF_GetLastError()
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return (int)FPDF_GetLastError_native();
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        private static void CheckForInit()
        {
            if (!_isInitialized)
                throw new InvalidOperationException("pdfium is not initialised: call Pdfium.FPDF_InitLibrary first.");
        }

        /// <summary>
        /// The exception for pdfium's last error: a wrong password, a file that is not a PDF, a
        /// missing file, or the error code as a message.
        /// </summary>
        public static Exception ProcessLastError()
        {
            var error = FPDF_GetLastError();
            switch (error)
            {
                case 2:
                    return new FileNotFoundException("The file was not found or could not be opened.");
                case 3:
                    return new BadFormatException();
                case 4:
                    return new InvalidPasswordException();
                case 5:
                    return new PdfiumException("The security scheme is not supported.");
                case 6:
                    return new PdfiumException("The page was not found or the content is wrong.");
                default:
                    return new PdfiumException("pdfium failed (error " + error + ").");
            }
        }

        /// <summary>
        /// Passes a result through, throwing the last error when the result is empty and pdfium
        /// reports one.
        /// </summary>
        private static T PLE<T>(T result)
        {
            if (EqualityComparer<T>.Default.Equals(result, default(T)))
                PLE();
            return result;
        }

        private static void PLE()
        {
            if (FPDF_GetLastError() != 0)
                throw ProcessLastError();
        }

        #endregion
    }
}
