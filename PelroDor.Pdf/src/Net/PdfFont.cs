using System;
using System.Collections.Generic;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.BasicTypes;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// A font of the document.
    /// </summary>
    public class PdfFont
    {
        public PdfFont(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        public FontTypes FontType => Pdfium.FPDFFont_GetFontType(Handle);

        /// <summary>
        /// The font's PDF dictionary. Reading it takes the vendor build's object API, which public
        /// pdfium lacks (see Pdfium.IsFullAPI).
        /// </summary>
        public IReadOnlyDictionary<string, PdfTypeBase> Dictionary
        {
            get { throw new NotSupportedException("Font dictionaries need the vendor pdfium API."); }
        }
    }
}
