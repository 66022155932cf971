/*
 * Exposes a native text page object through properties and methods that call Pdfium with Handle.
 * Position, width and rectangle results go through the object's Matrix and then, when the object
 * has a Container whose Form is set, through that form's matrix as well; the Location setter
 * applies the inverse form matrix instead. The Unicode text, the ANSI text and the font wrapper
 * are cached in fields, and either text setter clears both text caches. Create assigns the font
 * before the text, because writing Unicode text reads Font to decide whether CID font maps need
 * new entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using PelroDor.Pdf.Net.Exceptions;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.BasicTypes;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// Class representing PDF text object
    /// </summary>
    public class PdfTextObject : PdfPageObject
    {
        /// <summary>
        /// Unicode text cache: null means not yet read, and TextUnicode's getter fills it from the
        /// native object.
        /// </summary>
        private string _textUnicode;
        /// <summary>
        /// ANSI text cache with the same null-means-unread rule, filled by TextAnsi's getter.
        /// </summary>
        private string _textAscii;
        /// <summary>
        /// Font wrapper, created on the first read of Font or stored by its setter, and kept until
        /// the setter replaces it.
        /// </summary>
        private PdfFont _font;

        /// <summary>
        /// Gets or sets char spacing in text object
        /// </summary>
        public float CharSpacing
        {
            get { return Pdfium.FPDFTextObj_GetCharSpacing(Handle); }
            set
            {
                Pdfium.FPDFTextObj_SetCharSpacing(Handle, value);
                // Positions are recalculated after the spacing change, as the WordSpacing and
                // FontSize setters also do; the RenderMode and Location setters do not
                // recalculate.
                RecalcPositionData();
            }
        }

        /// <summary>
        /// Gets or sets word spacing in text object
        /// </summary>
        public float WordSpacing
        {
            get { return Pdfium.FPDFTextObj_GetWordSpacing(Handle); }
            set
            {
                Pdfium.FPDFTextObj_SetWordSpacing(Handle, value);
                RecalcPositionData();
            }
        }

        /// <summary>
        /// Returns chars count in textobject
        /// </summary>
        public int CharsCount
        {
            get { return Pdfium.FPDFTextObj_CountChars(Handle); }
        }

        /// <summary>
        /// The native origin is transformed first by this object's Matrix and then by the form
        /// matrix; for example, a native origin (1,1) with an object translation (10,0) and a form
        /// translation (0,5) comes back as (11,6).
        /// </summary>
        public void GetItemInfo(int index, out int charCode, out float originX, out float originY)
        {
            Pdfium.FPDFTextObj_GetItemInfo(Handle, index, out charCode, out originX, out originY);

            // Transform coordinates
            Matrix.TransformPoint(ref originX, ref originY);

            // Without a container or form, the origin carries only the object matrix.
            if (Container == null || Container.Form == null)
                return;

            Container.Form.Matrix.TransformPoint(ref originX, ref originY);
        }

        /// <summary>
        /// Unlike the other overload, charCode and kerning are returned exactly as Pdfium gives
        /// them, with no matrix applied.
        /// </summary>
        public void GetCharInfo(int index, out int charCode, out float kerning ) => Pdfium.FPDFTextObj_GetCharInfo(Handle, index, out charCode, out kerning);

        /// <summary>
        /// Same transform order as GetItemInfo: object matrix, then form matrix when present.
        /// </summary>
        public void GetCharInfo(int index, out int charCode, out float originX, out float originY)
        {
            Pdfium.FPDFTextObj_GetCharInfo(Handle, index, out charCode, out originX, out originY);

            // Transform coordinates
            Matrix.TransformPoint(ref originX, ref originY);

            if (Container == null || Container.Form == null)
                return;

            Container.Form.Matrix.TransformPoint(ref originX, ref originY);
        }

        /// <summary>
        /// The width is transformed as a horizontal distance rather than as a point, through the
        /// object matrix and then the form matrix.
        /// </summary>
        public float GetCharWidth(int charCode)
        {
            float width;
            Pdfium.FPDFTextObj_GetCharWidth(Handle, charCode, out width);

            Matrix.TransformXDistance(ref width);
            if(Container != null && Container.Form != null)
                Container.Form.Matrix.TransformXDistance(ref width);
            return width;
        }

        /// <summary>
        /// Handles the space character's width the same way GetCharWidth handles a character's
        /// width.
        /// </summary>
        public float GetSpaceWidth()
        {
            float width;
            Pdfium.FPDFTextObj_GetSpaceCharWidth(Handle, out width);

            Matrix.TransformXDistance(ref width);
            if (Container != null && Container.Form != null)
                Container.Form.Matrix.TransformXDistance(ref width);
            return width;
        }

        public FS_RECTF GetCharRect(int index)
        {
            FS_RECTF rect = new FS_RECTF();
            // Matrix is passed to the native call, so only the form matrix is applied afterwards
            // in this method.
            Pdfium.FPDFTextObj_GetCharRect(Handle, index, out rect.left, out rect.bottom, out rect.right, out rect.top, Matrix);

            if (Container != null && Container.Form != null)
                Container.Form.Matrix.TransformRect(ref rect);

            return rect;
        }

        /// <summary>
        /// Only the caller's matrix is used; the form matrix is not applied, unlike the overload
        /// above.
        /// </summary>
        public FS_RECTF GetCharRect(int index, FS_MATRIX matrix)
        {
            FS_RECTF rect = new FS_RECTF();
            Pdfium.FPDFTextObj_GetCharRect(Handle, index, out rect.left, out rect.bottom, out rect.right, out rect.top, matrix);
            return rect;
        }

        public float[] CalcCharPos()
        {
            // Two floats per character, sized from CharsCount at call time; a text object with no
            // characters yields an empty array.
            float[] posArray = new float[CharsCount * 2];
            Pdfium.FPDFTextObj_CalcCharPos(Handle, posArray);
            for (int i = 0; i < posArray.Length; i++)
            {
                // Every entry, both values of each pair, is transformed as an X distance through
                // the object matrix and then the form matrix.
                Matrix.TransformXDistance(ref posArray[i]);
                if (Container != null && Container.Form != null)
                    Container.Form.Matrix.TransformXDistance(ref posArray[i]);
            }
            return posArray;
        }

        public void RecalcPositionData()
        {
            // Public so callers can force it; the CharSpacing, WordSpacing and FontSize setters
            // call it after their native updates.
            Pdfium.FPDFTextObj_RecalcPositionData(Handle);
        }
        /// <summary>
        /// Gets or sets the font used by this text object
        /// </summary>
        public PdfFont Font
        {
            get
            {
                // A zero native handle throws FontNotFoundException, so this getter never returns
                // null.
                if (_font == null)
                {
                    IntPtr fontHandle = Pdfium.FPDFTextObj_GetFont(Handle);
                    if (fontHandle == IntPtr.Zero) throw new FontNotFoundException();
                    _font = new PdfFont(fontHandle);
                }
                return _font;
            }
            set
            {
                // The equality check runs before the null check; assigning the font already cached
                // does nothing.
                if (_font == value) return;
                if (value == null) throw new ArgumentNullException();

                // The native font is set first, so the cache is only updated after that call
                // returns.
                Pdfium.FPDFTextObj_SetFont(Handle, value.Handle);

                _font = value;
            }
        }

        /// <summary>
        /// Gets or sets the font size
        /// </summary>
        public float FontSize
        {
            get
            {
                float size;
                Pdfium.FPDFTextObj_GetFontSize(Handle, out size);

                return size;
            }
            set
            {
                Pdfium.FPDFTextObj_SetFontSize(Handle, value);
                // Recalculates positions after the size change, matching the spacing setters.
                RecalcPositionData();
            }
        }

        /// <summary>
        /// Gets or sets the text rendering mode
        /// </summary>
        public TextRenderingModes RenderMode
        {
            get { return Pdfium.FPDFTextObj_GetRenderMode(Handle); }
            // Takes effect without a position recalculation.
            set { Pdfium.FPDFTextObj_SetRenderMode(Handle, value); }
        }

        /// <summary>
        /// Gets or sets location of the first character
        /// in this text object.
        /// </summary>
        public FS_POINTF Location
        {
            get
            {
                float x, y;
                Pdfium.FPDFTextObj_GetPos(Handle, out x, out y);
                // Only the form matrix is applied here; the object Matrix is not, which differs
                // from GetItemInfo.
                if(Container != null && Container.Form != null)
                    Container.Form.Matrix.TransformPoint(ref x, ref y);
                return new FS_POINTF(x,y);
            }
            set
            {
                var x = value.X;
                var y = value.Y;

                // The inverse form matrix lets the getter return the same point; with a form
                // translation (0,5), setting (3,8) stores (3,3), and reading Location gives (3,8)
                // again.
                if (Container != null && Container.Form != null)
                {
                    var matrix = new FS_MATRIX();
                    matrix.SetReverse(Container.Form.Matrix);
                    matrix.TransformPoint(ref x, ref y);
                }

                Pdfium.FPDFTextObj_SetPosition(Handle, x, y);
            }
        }
        /// <summary>
        /// Gets the text matrix for this text object.
        /// This property is obsolete. Use Matrix instead
        /// </summary>
        [Obsolete("This property is obsolete. Please use Matrix property instead.")]
        public FS_MATRIX TextMatrix
        {
            // Returns the same value as Matrix.
            get { return Matrix; }
        }

        /// <summary>
        /// Gets or sets text as a Unicode string
        /// </summary>
        public string TextUnicode
        {
            get
            {
                if (_textUnicode == null)
                {
                    _textUnicode = Pdfium.FPDFTextObj_GetTextUnicode(Handle);
                }
                return _textUnicode;
            }
            set
            {
                // The value is compared only with the cache, so while the text is unread,
                // assigning null counts as unchanged and leaves the native text as it is.
                if (_textUnicode == value)
                {
                    //value not changed, skip
                }
                else
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        // Null and empty strings both clear the native text.
                        Pdfium.FPDFTextObj_SetEmpty(Handle);
                    }
                    else
                    {
                        // AppendChars runs first, so any CID font map entries for the characters
                        // exist before the text is written natively.
                        AppendChars(value);
                        Pdfium.FPDFTextObj_SetTextUnicode(Handle, value);
                    }

                    // Clears the caches so the next read returns the text as stored natively, which
                    // may differ from the value assigned; the ANSI one held the old text too.
                    _textUnicode = null;
                    _textAscii = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets text in as a nullterminated ANSI string
        /// </summary>
        public string TextAnsi
        {
            get
            {
                if (_textAscii == null)
                    _textAscii = Pdfium.FPDFTextObj_GetText(Handle, PdfCommon.DefaultAnsiEncoding);
                return _textAscii;
            }
            set
            {
                // Same cache-only comparison as TextUnicode; this setter does not call
                // AppendChars, so font maps are not extended for ANSI text.
                if (_textAscii == value)
                    return;

                if (string.IsNullOrEmpty(value))
                    Pdfium.FPDFTextObj_SetEmpty(Handle);
                else
                    Pdfium.FPDFTextObj_SetText(Handle, value, PdfCommon.DefaultAnsiEncoding);
                // Both caches are cleared for the same reason as in TextUnicode.
                _textAscii = null;
                _textUnicode = null;
            }
        }

        /// <summary>
        /// Gets or sets text in as a nullterminated ASCII string
        /// Use TextAnsi with standard encoding instead.
        /// This property is obsolete.
        /// </summary>
        [Obsolete("This property is obsolete. Please use TextAnsi instead")]
        public string TextAscii
        {
            get { return TextAnsi; }
            // Forwards to TextAnsi in both directions.
            set { TextAnsi = value; }
        }

        /// <summary>
        /// Returns true if the text knockout flag IS set on the content stream.
        /// </summary>
        public bool TextKnockout
        {
            // Reads and writes the knockout flag through the page-object API rather than a
            // text-object call.
            get { return Pdfium.FPDFPageObj_GetTextKnockoutFlag(Handle); }
            set { Pdfium.FPDFPageObj_SetTextKnockoutFlag(Handle, value); }
        }

        internal PdfTextObject(IntPtr handle)
            : base(handle)
        { }

        /// <summary>
        /// Returns null when the native object cannot be created. The initializer order matters:
        /// Font is set before TextUnicode because AppendChars reads Font, and FontSize's setter
        /// recalculates positions before Location is assigned.
        /// </summary>
        public static PdfTextObject Create(string text, float x, float y, PdfFont font, float fontsize)
        {
            var tHandle = CreateObject(PageObjectTypes.PDFPAGE_TEXT);
            if (tHandle == IntPtr.Zero) return null;

            return new PdfTextObject(tHandle)
            {
                Font = font,
                FontSize = fontsize,
                Location = new FS_POINTF(x, y),
                TextUnicode = text
            };
        }

        private void AppendChars(string text)
        {
            // Runs only for a CID font with the full API available and a font dictionary Encoding
            // entry that is a name.
            if (Font != null
                && Font.FontType == FontTypes.PDFFONT_CIDFONT
                && Pdfium.IsFullAPI
                && Font.Dictionary.ContainsKey("Encoding")
                && Font.Dictionary["Encoding"].Is<PdfTypeName>())
            {
                var encoding = Font.Dictionary["Encoding"].As<PdfTypeName>(true).Value;
                // Any other encoding name leaves the font unchanged.
                if (encoding == "Identity-V" || encoding == "Identity-H")
                {
                    foreach (var utf16 in text)
                    {
                        // Each UTF-16 code unit is passed on its own; a character outside the
                        // basic plane arrives as two surrogate values, while 'A' becomes 0x41.
                        var unicode = (uint)utf16;
                        var charCode = Pdfium.FPDFFont_AddToCMap(Font.Handle, unicode);
                        // A returned code of zero is treated as not added, so no width entry is
                        // created for it.
                        if (charCode > 0)
                            Pdfium.FPDFFont_AddToWidths(Font.Handle, charCode);
                    }
                }
            }
        }
    }
}
