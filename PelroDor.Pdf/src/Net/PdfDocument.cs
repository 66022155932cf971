using System;
using System.IO;
using System.Runtime.InteropServices;
using PelroDor.Pdf.Enums;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// A PDF document opened in pdfium.
    /// </summary>
    public class PdfDocument : IDisposable
    {
        #region 字段

        // pdfium reads a memory document from its buffer for as long as it is open.
        private GCHandle _data;
        private PdfBookmarkCollection _bookmarks;
        private string _creator;
        private string _producer;

        #endregion

        #region 属性

        public IntPtr Handle { get; private set; }

        public PdfPageCollection Pages { get; }

        /// <summary>
        /// The outline, read once.
        /// </summary>
        public PdfBookmarkCollection Bookmarks => _bookmarks ?? (_bookmarks = PdfBookmarkCollection.Load(this, IntPtr.Zero));

        /// <summary>
        /// The Creator entry of the document information; a value set is written by Save.
        /// </summary>
        public string Creator
        {
            get { return _creator ?? Pdfium.FPDF_GetMetaText(Handle, "Creator"); }
            set { _creator = value; }
        }

        /// <summary>
        /// The Producer entry of the document information; a value set is written by Save.
        /// </summary>
        public string Producer
        {
            get { return _producer ?? Pdfium.FPDF_GetMetaText(Handle, "Producer"); }
            set { _producer = value; }
        }

        #endregion

        #region 构造方法

        private PdfDocument(IntPtr handle, GCHandle data)
        {
            Handle = handle;
            _data = data;
            Pages = new PdfPageCollection(this);
        }

        #endregion

        #region 方法

        /// <summary>
        /// Opens a document from a stream, read from its start. A wrong or missing password throws
        /// InvalidPasswordException, a stream that is not a PDF BadFormatException; either way the
        /// stream stays open for another try, and isDisposeStream disposes it once a document opens.
        /// </summary>
        public static PdfDocument Load(Stream stream, PdfForms forms, string password = null, bool isDisposeStream = false)
        {
            byte[] bytes;
            using (var memory = new MemoryStream())
            {
                if (stream.CanSeek)
                    stream.Position = 0;
                stream.CopyTo(memory);
                bytes = memory.ToArray();
            }

            var data = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            var handle = Pdfium.FPDF_LoadMemDocument(bytes, bytes.Length, password);
            if (handle == IntPtr.Zero)
            {
                data.Free();
                throw Pdfium.ProcessLastError();
            }
            if (isDisposeStream)
                stream.Dispose();
            return new PdfDocument(handle, data);
        }

        /// <summary>
        /// A new document without pages.
        /// </summary>
        public static PdfDocument CreateNew(PdfForms forms)
        {
            var handle = Pdfium.FPDF_CreateNewDocument();
            if (handle == IntPtr.Zero)
                throw Pdfium.ProcessLastError();
            return new PdfDocument(handle, default(GCHandle));
        }

        /// <summary>
        /// Writes the document to a file; version is the PDF version times ten (14 for 1.4), or 0
        /// to keep the document's.
        /// </summary>
        public void Save(string path, SaveFlags flags, int version)
        {
            var memory = new MemoryStream();
            var buffer = new byte[0];
            var fileWrite = new FPDF_FILEWRITE
            {
                WriteBlock = (pThis, pData, size) =>
                {
                    var count = (int)size.ToUInt64();
                    if (buffer.Length < count)
                        buffer = new byte[count];
                    Marshal.Copy(pData, buffer, 0, count);
                    memory.Write(buffer, 0, count);
                    return 1;
                },
            };
            var saved = version > 0
                ? Pdfium.FPDF_SaveWithVersion(Handle, fileWrite, flags, version)
                : Pdfium.FPDF_SaveAsCopy(Handle, fileWrite, flags);
            GC.KeepAlive(fileWrite);
            if (!saved)
                throw new IOException("pdfium could not save the document.");

            var bytes = memory.ToArray();
            using (var stream = File.Create(path))
            {
                stream.Write(bytes, 0, bytes.Length);
                if (_creator != null || _producer != null)
                    PdfInfoWriter.Append(stream, bytes, this);
            }
        }

        public void Dispose()
        {
            if (Handle == IntPtr.Zero)
                return;
            Pages.CloseAll();
            Pdfium.FPDF_CloseDocument(Handle);
            Handle = IntPtr.Zero;
            if (_data.IsAllocated)
                _data.Free();
        }

        #endregion
    }
}
