using System;
using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// JavaScript platform callbacks (public pdfium's IPDF_JSPLATFORM layout).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class IPDF_JSPLATFORM
    {
        public int version;
        public IntPtr app_alert;
        public IntPtr app_beep;
        public IntPtr app_response;
        public IntPtr Doc_getFilePath;
        public IntPtr Doc_mail;
        public IntPtr Doc_print;
        public IntPtr Doc_submitForm;
        public IntPtr Doc_gotoPage;
        public IntPtr Field_browse;
        /// <summary>
        /// These three follow the callbacks in the native order; m_v8EmbedderSlot is uint to match
        /// the C unsigned int.
        /// </summary>
        public IntPtr m_pFormfillinfo;
        public IntPtr m_isolate;
        public uint m_v8EmbedderSlot;
    }
}
