using System;
using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Form field change callbacks of the form engine.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FPDF_FORMFILLNOTIFY
    {
        /// <summary>
        /// The order must match the native layout; each callback is a raw function pointer and
        /// stays zero when no callback is set.
        /// </summary>
        public int version;
        public IntPtr BeforeValueChange;
        public IntPtr AfterValueChange;
        public IntPtr BeforeSelectionChange;
        public IntPtr AfterSelectionChange;
        public IntPtr AfterCheckedStatusChange;
        public IntPtr BeforeFormReset;
        public IntPtr AfterFormReset;
        public IntPtr BeforeFormImportData;
        public IntPtr AfterFormImportData;
    }
}
