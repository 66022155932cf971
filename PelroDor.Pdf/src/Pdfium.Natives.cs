/*
 * Binds the native library named "pdfium" through cdecl P/Invoke declarations and puts small
 * managed adapters in front of exports whose public signature differs from the shape the rest of
 * the Pdfium class calls. Each adapter calls its *_export binding and then reshapes the call: it
 * widens or narrows a length, reorders or packs out parameters, turns a number into a PDF name, or
 * fills a struct field before the call. The only mutable state is _dashBuffer, an unmanaged block
 * that FPDFPageObj_GetDashArray_native frees and replaces whenever the dash count is positive, so
 * a pointer it returned earlier is no longer valid after the next such call. Every member declared
 * here is private, so only code inside the partial Pdfium class reaches these entry points.
 * DllImport resolves each export on its first call, so a name missing from the loaded library
 * fails at that call and not when the class loads.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using PelroDor.Pdf.Enums;

namespace PelroDor.Pdf
{
    /// <summary>
    /// The native entry points of libpdfium behind the wrappers. Exports of public pdfium are
    /// bound with their public signatures; where a wrapper calls one in another form, a small
    /// private adapter over the public export stands in its place. The remaining names belong to
    /// a vendor build of pdfium: they are declared as the wrappers call them and throw
    /// EntryPointNotFoundException on public pdfium.
    /// </summary>
    public static partial class Pdfium
    {
        #region Adapters over public exports

        /// <summary>
        /// Bound under the _native suffix that the rest of the class calls. pdfium needs its
        /// library initialised before documents are loaded or rendered, so this call comes before
        /// any of the others.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_InitLibrary")]
        private static extern void FPDF_InitLibrary_native();

        /// <summary>
        /// Returns, as an unsigned 32-bit code, the reason for the last failure pdfium recorded.
        /// Read it right after a call that failed, such as a load that returned IntPtr.Zero,
        /// because a later call can replace it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetLastError")]
        private static extern uint FPDF_GetLastError_native();

        /// <summary>
        /// The public export returns the width directly as a double. The adapter below turns that
        /// return value into the out-parameter form.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetPageWidth")]
        private static extern double FPDF_GetPageWidth_export(IntPtr page);

        /// <summary>
        /// Copies the export's return value into the out parameter. The value is not checked, so
        /// the caller gets exactly what the export gave for this page.
        /// </summary>
        private static void FPDF_GetPageWidth_native(IntPtr page, out double width) => width = FPDF_GetPageWidth_export(page);

        /// <summary>
        /// Same shape as the width export: the height is the double return value.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetPageHeight")]
        private static extern double FPDF_GetPageHeight_export(IntPtr page);

        /// <summary>
        /// Out-parameter form of the height, built the same way as the width adapter.
        /// </summary>
        private static void FPDF_GetPageHeight_native(IntPtr page, out double height) => height = FPDF_GetPageHeight_export(page);

        // BitmapFormats values are public pdfium's FPDFBitmap_* codes.
        private static IntPtr FPDFBitmap_CreateEx2_native(int width, int height, BitmapFormats format, IntPtr first_scan, int stride)
            => FPDFBitmap_CreateEx_native(width, height, (int)format, first_scan, stride);

        /// <summary>
        /// The buffer length goes by reference to a 64-bit long. On input it carries the buffer's
        /// size in bytes, and pdfium can rewrite it during the call. A null buffer array is
        /// marshalled as a null pointer.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetNamedDest")]
        private static extern IntPtr FPDF_GetNamedDest_export(IntPtr document, int index, byte[] buffer, ref long buflen);

        // The public length is a C long (8 bytes here), in bytes.
        private static IntPtr FPDF_GetNamedDest_native(IntPtr document, int index, byte[] buffer, ref int bufferSize)
        {
            // Widens the caller's int into a local long, so the ref passes a pointer to a full
            // long and not to a 4-byte int.
            long length = bufferSize;
            // The export may rewrite length. The name buffer is passed as a pointer to its first
            // byte, which pdfium fills in place.
            var dest = FPDF_GetNamedDest_export(document, index, buffer, ref length);
            // Narrowing back to int keeps the low 32 bits, so any value that fits in int reaches
            // the caller unchanged. For example, 64 written by the export comes back as 64.
            bufferSize = (int)length;
            // The destination handle is returned as the export gave it. IntPtr.Zero means no
            // destination was found at that index.
            return dest;
        }

        /// <summary>
        /// Public two-argument form of the export. The JavaScript platform travels inside the
        /// FPDF_FORMFILLINFO block and is not a separate argument.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFDOC_InitFormFillEnvironment")]
        private static extern IntPtr FPDFDOC_InitFormFillEnvironment_export(IntPtr document, IntPtr formInfo);

        // Public pdfium reads the JavaScript platform from the form info's m_pJsPlatform.
        private static IntPtr FPDFDOC_InitFormFillEnvironment_native(IntPtr document, IntPtr formInfo, IntPtr jsPlatform)
        {
            // A null formInfo skips the write. The export is still called and receives the null
            // pointer unchanged.
            if (formInfo != IntPtr.Zero)
                Marshal.WriteIntPtr(formInfo, Marshal.OffsetOf(typeof(FPDF_FORMFILLINFO), nameof(FPDF_FORMFILLINFO.m_pJsPlatform)).ToInt32(), jsPlatform);
            // The write comes first so that the platform pointer is already in the block when the
            // export receives formInfo.
            return FPDFDOC_InitFormFillEnvironment_export(document, formInfo);
        }

        /// <summary>
        /// The public export returns the line join as a plain int.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetLineJoin")]
        private static extern int FPDFPageObj_GetLineJoin_export(IntPtr page_object);

        /// <summary>
        /// Casts the int straight to LineJoin without a range check. Any code the export returns,
        /// including one outside the enum's declared members, passes through unchanged.
        /// </summary>
        private static void FPDFPageObj_GetLineJoin_native(IntPtr page_obj, out LineJoin lineJoin) => lineJoin = (LineJoin)FPDFPageObj_GetLineJoin_export(page_obj);

        /// <summary>
        /// The public export returns the line cap as a plain int.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetLineCap")]
        private static extern int FPDFPageObj_GetLineCap_export(IntPtr page_object);

        /// <summary>
        /// Same unchecked cast as the line-join adapter, this time into LineCap.
        /// </summary>
        private static void FPDFPageObj_GetLineCap_native(IntPtr page_obj, out LineCap lineCap) => lineCap = (LineCap)FPDFPageObj_GetLineCap_export(page_obj);

        /// <summary>
        /// Number of dash entries on the object. The array adapter reads it first so it can size
        /// its buffer.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetDashCount")]
        private static extern int FPDFPageObj_GetDashCount_export(IntPtr page_object);

        /// <summary>
        /// Fills dash_count floats at dash_array. The pointer is already unmanaged memory, so the
        /// marshaller hands it over without copying.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetDashArray")]
        private static extern bool FPDFPageObj_GetDashArray_export(IntPtr page_object, IntPtr dash_array, UIntPtr dash_count);

        /// <summary>
        /// Sets the whole dash array and the phase in one call. The managed float[] is pinned and
        /// passed as a pointer to its first element.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetDashArray")]
        private static extern bool FPDFPageObj_SetDashArray_export(IntPtr page_object, float[] dash_array, UIntPtr dash_count, float phase);

        /// <summary>
        /// Reads the object's current dash phase as a float. It returns a bool, unlike the void
        /// binding of the same export further down.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetDashPhase")]
        private static extern bool FPDFPageObj_GetDashPhase_export(IntPtr page_object, out float phase);

        // The dash values are copied into one buffer the wrapper reads under the lock.
        private static IntPtr _dashBuffer;

        /// <summary>
        /// Returns false with ptr set to zero when the object has no dashes. Otherwise ptr points
        /// at count floats inside _dashBuffer, and that block stays allocated until a later call
        /// with dashes frees it.
        /// </summary>
        private static bool FPDFPageObj_GetDashArray_native(IntPtr page_obj, out int count, out IntPtr ptr)
        {
            // The count sets the size of the allocation, so it is read before any memory is
            // touched.
            count = FPDFPageObj_GetDashCount_export(page_obj);
            ptr = IntPtr.Zero;
            // A count of zero or less means there are no dashes. The earlier buffer is left as it
            // is and no pointer is returned.
            if (count <= 0)
                return false;
            // Frees the block from the previous call, so repeated calls do not pile up unmanaged
            // memory. Any pointer kept from that earlier call stops being valid here.
            if (_dashBuffer != IntPtr.Zero)
                Marshal.FreeHGlobal(_dashBuffer);
            // Allocates four bytes per float, so three dashes take 12 bytes and five take 20.
            _dashBuffer = Marshal.AllocHGlobal(count * sizeof(float));
            // ptr points into the shared block. The caller reads through it but does not own it,
            // so the caller must not free it; the next call that finds dashes frees it.
            ptr = _dashBuffer;
            // The same count is passed as the buffer's capacity, converted to the pointer-sized
            // UIntPtr the export expects. The export's bool result becomes this method's result.
            return FPDFPageObj_GetDashArray_export(page_obj, ptr, (UIntPtr)count);
        }

        // The public call sets the phase too: the object's own phase is kept.
        private static void FPDFPageObj_SetDashArray_native(IntPtr page_obj, int count, float[] dash)
        {
            // The phase has to be read before the set call, because that call replaces the array
            // and the phase together. Once it has run, the old phase can no longer be read.
            FPDFPageObj_GetDashPhase_export(page_obj, out var phase);
            // count is the number of floats read from dash, so it must not be larger than
            // dash.Length. The adapter returns nothing, so the export's bool result goes unused.
            FPDFPageObj_SetDashArray_export(page_obj, dash, (UIntPtr)count, phase);
        }

        /// <summary>
        /// Takes the blend mode as a narrow C string that holds its PDF name.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetBlendMode")]
        private static extern void FPDFPageObj_SetBlendMode_export(IntPtr page_object, string blend_mode);

        /// <summary>
        /// Indexed by blend-mode number: 0 is Normal, 1 is Multiply, and 11 is Exclusion, the last
        /// of twelve names.
        /// </summary>
        private static readonly string[] _blendModeNames =
        {
            "Normal", "Multiply", "Screen", "Overlay", "Darken", "Lighten", "ColorDodge", "ColorBurn", "HardLight", "SoftLight", "Difference", "Exclusion",
        };

        // Public pdfium takes the blend mode by its PDF name.
        private static void FPDFPageObj_SetBlendMode_native(IntPtr page_obj, int blendMode)
        {
            // Exactly one name is chosen before the call, so the export always receives a string.
            string name;
            // The four named modes are matched by their BlendTypes values before the table is
            // used. They therefore take priority even if their numbers fall inside the table's
            // range.
            switch ((BlendTypes)blendMode)
            {
                case BlendTypes.FXDIB_BLEND_HUE: name = "Hue"; break;
                case BlendTypes.FXDIB_BLEND_SATURATION: name = "Saturation"; break;
                case BlendTypes.FXDIB_BLEND_COLOR: name = "Color"; break;
                case BlendTypes.FXDIB_BLEND_LUMINOSITY: name = "Luminosity"; break;
                // Any other number indexes the table when it lies between 0 and 11; for example, 4
                // gives Darken. Negative numbers and values past the end fall back to Normal
                // instead of throwing IndexOutOfRangeException.
                default: name = blendMode >= 0 && blendMode < _blendModeNames.Length ? _blendModeNames[blendMode] : "Normal"; break;
            }
            // The native side receives the name and never the number.
            FPDFPageObj_SetBlendMode_export(page_obj, name);
        }

        /// <summary>
        /// The colour parameter is bound as a pointer-sized unsigned value.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_SetFormFieldHighlightColor")]
        private static extern void FPDF_SetFormFieldHighlightColor_export(IntPtr form_handle, int fieldType, UIntPtr color);

        /// <summary>
        /// Reinterprets the ARGB int as uint before widening it, so all 32 bits are kept and
        /// zero-extended. For example, -16776961 arrives as 0xFF0000FF and not as a sign-extended
        /// value.
        /// </summary>
        private static void FPDF_SetFormFieldHighlightColor_native(IntPtr form_handle, int fieldType, int color)
            => FPDF_SetFormFieldHighlightColor_export(form_handle, fieldType, (UIntPtr)(uint)color);

        /// <summary>
        /// Returns a pointer to pdfium's FPDF_SYSFONTINFO, or IntPtr.Zero when the platform has no
        /// default.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetDefaultSystemFontInfo")]
        private static extern IntPtr FPDF_GetDefaultSystemFontInfo_export();

        private static FPDF_SYSFONTINFO FPDF_GetDefaultSystemFontInfo_native()
        {
            // The raw pointer is only used inside this method; it is not stored.
            var p = FPDF_GetDefaultSystemFontInfo_export();
            // PtrToStructure copies the native fields into a new managed object, so later changes
            // made on either side are not seen by the other. A zero pointer gives null instead of
            // a copy.
            return p == IntPtr.Zero ? null : Marshal.PtrToStructure<FPDF_SYSFONTINFO>(p);
        }

        // Public FORM_GetFocusedText needs the page, FPDFTextObj_GetText a text page, and public
        // FORM_GetSelectedText gives the text rather than its range: these forms have no export.
        private static int FORM_GetFocusedText_native(IntPtr form_handle, byte[] buffer, int textLen)
            => throw new EntryPointNotFoundException("FORM_GetFocusedText without a page is not in public pdfium.");

        /// <summary>
        /// Throws on every call, so callers see the same exception type here as they would from a
        /// vendor-only export that is missing.
        /// </summary>
        private static int FPDFTextObj_GetText_native(IntPtr textObject, byte[] buffer, int nText)
            => throw new EntryPointNotFoundException("FPDFTextObj_GetText without a text page is not in public pdfium.");

        /// <summary>
        /// Throws before touching its out parameters, so callers receive neither startIndex nor
        /// len.
        /// </summary>
        private static void FORM_GetSelectedText_native(IntPtr form_handle, out int startIndex, out int len)
            => throw new EntryPointNotFoundException("FORM_GetSelectedText as a range is not in public pdfium.");

        // Public pdfium chooses the image's compression itself.
        private static bool FPDFImageObj_SetBitmap_native(IntPtr pages, int nCount, IntPtr image_object, IntPtr bitmap, ImageCompression compress)
            => FPDFImageObj_SetBitmap_native(pages, nCount, image_object, bitmap);

        /// <summary>
        /// The public export returns the bounds as left, bottom, right, top, in that order, through
        /// out floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetBounds")]
        private static extern bool FPDFPageObj_GetBounds_export(IntPtr page_object, out float left, out float bottom, out float right, out float top);

        // The bounds in page space, mapped through pMatrix when one is given.
        private static void FPDFPageObj_GetBoundingBox_native(IntPtr page_obj, FS_MATRIX pMatrix, out float left, out float top, out float right, out float bottom)
        {
            // Matches the outputs by name: the export's bottom and top go straight into this
            // method's bottom and top, whatever their position in the parameter list.
            FPDFPageObj_GetBounds_export(page_obj, out left, out bottom, out right, out top);
            // Without a matrix, the raw page-space bounds are returned exactly as read.
            if (pMatrix == null)
                return;
            // FS_RECTF's constructor takes left, top, right, bottom, the same order as this
            // method's parameters.
            var rect = new FS_RECTF(left, top, right, bottom);
            // TransformRect updates rect in place through ref. The four fields are then copied
            // back out to the caller.
            pMatrix.TransformRect(ref rect);
            left = rect.left;
            top = rect.top;
            right = rect.right;
            bottom = rect.bottom;
        }

        /// <summary>
        /// Integer overload. It rounds the float bounds outward, so in PDF's y-up space the integer
        /// box covers the whole float box.
        /// </summary>
        private static void FPDFPageObj_GetBoundingBox_native(IntPtr page_obj, FS_MATRIX pMatrix, out int left, out int top, out int right, out int bottom)
        {
            // Reuses the float overload, so the matrix handling is the same in both.
            FPDFPageObj_GetBoundingBox_native(page_obj, pMatrix, out float l, out float t, out float r, out float b);
            // left is floored and right is ceiled: 10.3 and 20.1 become 10 and 21.
            left = (int)Math.Floor(l);
            // top is ceiled and bottom is floored: 50.2 and 5.7 become 51 and 5, which keeps the
            // top edge above the bottom edge.
            top = (int)Math.Ceiling(t);
            right = (int)Math.Ceiling(r);
            bottom = (int)Math.Floor(b);
        }

        /// <summary>
        /// Each colour component comes back as its own unsigned int in the range 0 to 255.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetFillColor")]
        private static extern bool FPDFPageObj_GetFillColor_export(IntPtr page_object, out uint r, out uint g, out uint b, out uint a);

        /// <summary>
        /// Same component form as the fill getter, for the stroke colour.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetStrokeColor")]
        private static extern bool FPDFPageObj_GetStrokeColor_export(IntPtr page_object, out uint r, out uint g, out uint b, out uint a);

        /// <summary>
        /// Takes the fill colour as four separate unsigned components.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetFillColor")]
        private static extern bool FPDFPageObj_SetFillColor_export(IntPtr page_object, uint r, uint g, uint b, uint a);

        /// <summary>
        /// Takes the stroke colour as four separate unsigned components.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetStrokeColor")]
        private static extern bool FPDFPageObj_SetStrokeColor_export(IntPtr page_object, uint r, uint g, uint b, uint a);

        // The wrappers pass colours packed as ARGB; public pdfium takes the four components.
        private static int FPDFPageObj_GetFillColor_native(IntPtr page_obj)
        {
            // Packs the components as a << 24 | r << 16 | g << 8 | b. For example, r 0x12, g 0x34,
            // b 0x56 and a 0xFF pack to 0xFF123456, which the int cast turns into -15584170.
            FPDFPageObj_GetFillColor_export(page_obj, out var r, out var g, out var b, out var a);
            return (int)((a << 24) | (r << 16) | (g << 8) | b);
        }

        private static int FPDFPageObj_GetStrokeColor_native(IntPtr page_obj)
        {
            // Same packing as the fill colour, for the stroke colour.
            FPDFPageObj_GetStrokeColor_export(page_obj, out var r, out var g, out var b, out var a);
            return (int)((a << 24) | (r << 16) | (g << 8) | b);
        }

        /// <summary>
        /// Unpacks ARGB: bits 16 to 23 are red, 8 to 15 green, 0 to 7 blue, and 24 to 31 alpha.
        /// Masking with 0xFF after each shift removes the sign extension of negative ints, so
        /// -15584170 gives r 0x12, g 0x34, b 0x56 and a 0xFF.
        /// </summary>
        private static void FPDFPageObj_SetFillColor_native(IntPtr page_obj, int argb)
            => FPDFPageObj_SetFillColor_export(page_obj, (uint)(argb >> 16) & 0xFF, (uint)(argb >> 8) & 0xFF, (uint)argb & 0xFF, (uint)(argb >> 24) & 0xFF);

        /// <summary>
        /// Same unpacking for the stroke colour. The adapter returns void, so the export's bool
        /// result goes unused.
        /// </summary>
        private static void FPDFPageObj_SetStrokeColor_native(IntPtr page_obj, int argb)
            => FPDFPageObj_SetStrokeColor_export(page_obj, (uint)(argb >> 16) & 0xFF, (uint)(argb >> 8) & 0xFF, (uint)argb & 0xFF, (uint)(argb >> 24) & 0xFF);

        /// <summary>
        /// The public export adds the mark by name and returns a handle to the new mark, which the
        /// adapter below does not keep.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_AddMark")]
        private static extern IntPtr FPDFPageObj_AddMark_export(IntPtr page_object, string name);

        // Public pdfium adds the mark by name; its parameters are set through the mark it returns.
        private static void FPDFPageObj_AddMark_native(IntPtr page_object, string tag, IntPtr dictionary, bool bDirect)
            => FPDFPageObj_AddMark_export(page_object, tag);

        /// <summary>
        /// Returns the font handle of a text object, or IntPtr.Zero when it cannot give one.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetFont")]
        private static extern IntPtr FPDFTextObj_GetFont_native(IntPtr text);

        /// <summary>
        /// The size comes back through the out float, and the bool result says whether it was read.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetFontSize")]
        private static extern bool FPDFTextObj_GetFontSize_native(IntPtr text, out float size);

        /// <summary>
        /// The bool result reports whether pdfium accepted the new size.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_SetFontSize")]
        private static extern bool FPDFTextObj_SetFontSize_native(IntPtr text, float size);

        /// <summary>
        /// The managed name leaves out "Text" from the export's name. The int the export returns is
        /// read as TextRenderingModes without validation.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetTextRenderMode")]
        private static extern TextRenderingModes FPDFTextObj_GetRenderMode_native(IntPtr text);

        /// <summary>
        /// The enum is marshalled as its underlying integer, so only its numeric value matters to
        /// pdfium.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_SetTextRenderMode")]
        private static extern bool FPDFTextObj_SetRenderMode_native(IntPtr text, TextRenderingModes render_mode);

        #endregion

        #region Public pdfium

        /// <summary>
        /// findwhat must hold the search text as UTF-16LE bytes ending in two zero bytes, for
        /// example Encoding.Unicode.GetBytes(text + "\0"). flags and start_index are passed as
        /// plain ints.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_FindStart")]
        private static extern IntPtr FPDFText_FindStart_native(IntPtr text_page, byte[] findwhat, int flags, int start_index);

        /// <summary>
        /// Returns the number of bytes the value needs, including the terminator, and fills the
        /// buffer with UTF-16LE text. When buflen is smaller than that, pdfium leaves the buffer
        /// untouched, so callers first ask for the size with a null buffer.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetMetaText")]
        private static extern UIntPtr FPDF_GetMetaText_native(IntPtr document, string tag, byte[] buffer, UIntPtr buflen);

        /// <summary>
        /// Same length rule as FPDF_GetMetaText: UTF-16LE bytes, with the size needed in bytes as
        /// the result.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBookmark_GetTitle")]
        private static extern UIntPtr FPDFBookmark_GetTitle_native(IntPtr bookmark, byte[] buffer, UIntPtr buflen);

        /// <summary>
        /// Creates an empty document. The handle still has to be closed with FPDF_CloseDocument.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_CreateNewDocument")]
        private static extern IntPtr FPDF_CreateNewDocument_native();

        /// <summary>
        /// page_index is zero-based, and width and height are in PDF points of 1/72 inch; for
        /// example, 612 by 792 gives a US Letter page.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPage_New")]
        private static extern IntPtr FPDFPage_New_native(IntPtr document, int page_index, double width, double height);

        /// <summary>
        /// Removes the page at page_index, so every later page moves down one index.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPage_Delete")]
        private static extern void FPDFPage_Delete_native(IntPtr document, int page_index);

        /// <summary>
        /// Reads the int the export returns as PageRotate, without validation.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPage_GetRotation")]
        private static extern PageRotate FPDFPage_GetRotation_native(IntPtr page);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPage_SetRotation")]
        private static extern void FPDFPage_SetRotation_native(IntPtr page, PageRotate rotate);

        /// <summary>
        /// Object count for the page. Indices for FPDFPage_GetObject run from 0 to this count minus
        /// one.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPage_CountObjects")]
        private static extern int FPDFPage_CountObjects_native(IntPtr page);

        /// <summary>
        /// The returned object stays owned by the page, so it becomes unusable once the page is
        /// closed.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPage_GetObject")]
        private static extern IntPtr FPDFPage_GetObject_native(IntPtr page, int index);

        /// <summary>
        /// [In, Out] makes the marshaller copy the matrix values pdfium writes back into the
        /// managed FS_MATRIX after the call.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetMatrix")]
        private static extern bool FPDFPageObj_GetMatrix_native(IntPtr page_object, [In, Out] FS_MATRIX matrix);

        /// <summary>
        /// fileWrite is marshalled as a pointer to its fields, and pdfium calls back through it
        /// while the save runs.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_SaveAsCopy")]
        private static extern bool FPDF_SaveAsCopy_native(IntPtr document, FPDF_FILEWRITE fileWrite, SaveFlags flags);

        /// <summary>
        /// Works like SaveAsCopy and also writes a version number into the header; for example, 17
        /// produces a PDF 1.7 header.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_SaveWithVersion")]
        private static extern bool FPDF_SaveWithVersion_native(IntPtr document, FPDF_FILEWRITE fileWrite, SaveFlags flags, int fileVersion);

        /// <summary>
        /// Passing IntPtr.Zero as bookmark returns the first top-level bookmark. A zero result
        /// means there is no child.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBookmark_GetFirstChild")]
        private static extern IntPtr FPDFBookmark_GetFirstChild_native(IntPtr document, IntPtr bookmark);

        /// <summary>
        /// Together with GetFirstChild, this walks the outline tree one sibling chain at a time
        /// until it returns IntPtr.Zero.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBookmark_GetNextSibling")]
        private static extern IntPtr FPDFBookmark_GetNextSibling_native(IntPtr document, IntPtr bookmark);

        /// <summary>
        /// Returns IntPtr.Zero when the bookmark has no direct destination. In that case its
        /// action, read through FPDFBookmark_GetAction, may hold one.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBookmark_GetDest")]
        private static extern IntPtr FPDFBookmark_GetDest_native(IntPtr document, IntPtr bookmark);

        /// <summary>
        /// Returns the bookmark's action handle, which FPDFAction_GetDest can turn into a
        /// destination.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBookmark_GetAction")]
        private static extern IntPtr FPDFBookmark_GetAction_native(IntPtr bookmark);

        /// <summary>
        /// Resolves a go-to action into a destination handle in the given document.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAction_GetDest")]
        private static extern IntPtr FPDFAction_GetDest_native(IntPtr document, IntPtr action);

        /// <summary>
        /// Returns the destination's zero-based page index, or -1 when it cannot be resolved.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFDest_GetDestPageIndex")]
        private static extern int FPDFDest_GetDestPageIndex_native(IntPtr document, IntPtr dest);

        /// <summary>
        /// Each has* flag says whether the matching coordinate or zoom is present. The bool outs
        /// and the result use the default 4-byte marshalling, which matches pdfium's int-sized
        /// booleans.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFDest_GetLocationInPage")]
        private static extern bool FPDFDest_GetLocationInPage_native(IntPtr dest, out bool hasX, out bool hasY, out bool hasZoom, out float x, out float y, out float zoom);

        /// <summary>
        /// Builds a text page from a loaded page. Its handle is released with FPDFText_ClosePage.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_LoadPage")]
        private static extern IntPtr FPDFText_LoadPage_native(IntPtr page);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_ClosePage")]
        private static extern void FPDFText_ClosePage_native(IntPtr text_page);

        /// <summary>
        /// Counts the rectangles that cover count characters starting at start_index.
        /// FPDFText_GetRect then indexes these rectangles.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_CountRects")]
        private static extern int FPDFText_CountRects_native(IntPtr text_page, int start_index, int count);

        /// <summary>
        /// rect_index runs over the rectangles produced by the last FPDFText_CountRects call on
        /// this text page.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_GetRect")]
        private static extern bool FPDFText_GetRect_native(IntPtr text_page, int rect_index, out double left, out double top, out double right, out double bottom);

        /// <summary>
        /// Writes count characters plus a terminator into result as UTF-16LE, so the array needs 2
        /// × (count + 1) bytes; 10 characters need 22 bytes.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_GetText")]
        private static extern int FPDFText_GetText_native(IntPtr text_page, int start_index, int count, byte[] result);

        /// <summary>
        /// Returns a zero-based character index, or a negative value when no character lies within
        /// the tolerances around the point.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_GetCharIndexAtPos")]
        private static extern int FPDFText_GetCharIndexAtPos_native(IntPtr text_page, double x, double y, double xTolerance, double yTolerance);

        /// <summary>
        /// pagerange is a one-based list such as "1,3,5-7", and null imports every page. The
        /// imported pages are inserted at the zero-based index in dest_doc.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_ImportPages")]
        private static extern bool FPDF_ImportPages_native(IntPtr dest_doc, IntPtr src_doc, string pagerange, int index);

        /// <summary>
        /// colorType selects which colour is read. The components come back as unsigned values from
        /// 0 to 255.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAnnot_GetColor")]
        private static extern bool FPDFAnnot_GetColor_native(IntPtr annot, int colorType, out uint r, out uint g, out uint b, out uint a);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPage_GetAnnotCount")]
        private static extern int FPDFPage_GetAnnotCount_native(IntPtr page);

        /// <summary>
        /// The returned annotation handle must be released with FPDFPage_CloseAnnot.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPage_GetAnnot")]
        private static extern IntPtr FPDFPage_GetAnnot_native(IntPtr page, int index);

        /// <summary>
        /// Creates an annotation and returns an open handle, which is also released with
        /// FPDFPage_CloseAnnot.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPage_CreateAnnot")]
        private static extern IntPtr FPDFPage_CreateAnnot_native(IntPtr page, AnnotationTypes subtype);

        /// <summary>
        /// Removing by index shifts every later annotation down one index, so a loop that removes
        /// items should walk from the end.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPage_RemoveAnnot")]
        private static extern bool FPDFPage_RemoveAnnot_native(IntPtr page, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPage_CloseAnnot")]
        private static extern void FPDFPage_CloseAnnot_native(IntPtr annot);

        /// <summary>
        /// The subtype int is read as AnnotationTypes without validation.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAnnot_GetSubtype")]
        private static extern AnnotationTypes FPDFAnnot_GetSubtype_native(IntPtr annot);

        /// <summary>
        /// The flags come back as a bit mask typed as AnnotationFlags.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAnnot_GetFlags")]
        private static extern AnnotationFlags FPDFAnnot_GetFlags_native(IntPtr annot);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAnnot_SetFlags")]
        private static extern bool FPDFAnnot_SetFlags_native(IntPtr annot, AnnotationFlags flags);

        /// <summary>
        /// The rectangle is returned by value into the out FS_RECTF.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAnnot_GetRect")]
        private static extern bool FPDFAnnot_GetRect_native(IntPtr annot, out FS_RECTF rect);

        /// <summary>
        /// Passed by ref, which hands pdfium a pointer to the caller's rectangle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAnnot_SetRect")]
        private static extern bool FPDFAnnot_SetRect_native(IntPtr annot, ref FS_RECTF rect);

        /// <summary>
        /// Components are unsigned values from 0 to 255, for the colour that colorType selects.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAnnot_SetColor")]
        private static extern bool FPDFAnnot_SetColor_native(IntPtr annot, int colorType, uint r, uint g, uint b, uint a);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAnnot_CountAttachmentPoints")]
        private static extern int FPDFAnnot_CountAttachmentPoints_native(IntPtr annot);

        /// <summary>
        /// quad_index is pointer-sized and must be below the count from
        /// FPDFAnnot_CountAttachmentPoints.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAnnot_GetAttachmentPoints")]
        private static extern bool FPDFAnnot_GetAttachmentPoints_native(IntPtr annot, UIntPtr quad_index, out FS_QUADPOINTSF quad_points);

        /// <summary>
        /// Appends one quadrilateral after the existing ones, so it takes the next free index.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAnnot_AppendAttachmentPoints")]
        private static extern bool FPDFAnnot_AppendAttachmentPoints_native(IntPtr annot, ref FS_QUADPOINTSF quad_points);

        /// <summary>
        /// Advances the search. A nonzero result means a match was found, and GetSchResultIndex and
        /// GetSchCount then describe that match.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_FindNext")]
        private static extern int FPDFText_FindNext_native(IntPtr search_handle);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_FindPrev")]
        private static extern int FPDFText_FindPrev_native(IntPtr search_handle);

        /// <summary>
        /// Character index at which the current match starts.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_GetSchResultIndex")]
        private static extern int FPDFText_GetSchResultIndex_native(IntPtr search_handle);

        /// <summary>
        /// Number of characters in the current match.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_GetSchCount")]
        private static extern int FPDFText_GetSchCount_native(IntPtr search_handle);

        /// <summary>
        /// Releases the search handle created by FPDFText_FindStart.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFText_FindClose")]
        private static extern void FPDFText_FindClose_native(IntPtr search_handle);

        /// <summary>
        /// Creates a web-link handle over a text page. It is released with FPDFLink_CloseWebLinks.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFLink_LoadWebLinks")]
        private static extern IntPtr FPDFLink_LoadWebLinks_native(IntPtr text_page);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFLink_CountWebLinks")]
        private static extern int FPDFLink_CountWebLinks_native(IntPtr link_page);

        /// <summary>
        /// length counts UTF-16 units, so the byte array must be at least twice that long. With a
        /// null buffer or a length of zero, the call returns the number of units needed.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFLink_GetURL")]
        private static extern int FPDFLink_GetURL_native(IntPtr link_page, int link_index, byte[] bBuffer, int length);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFLink_CountRects")]
        private static extern int FPDFLink_CountRects_native(IntPtr link_page, int link_index);

        /// <summary>
        /// The rectangle's edges come back as doubles in page coordinates.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFLink_GetRect")]
        private static extern void FPDFLink_GetRect_native(IntPtr link_page, int link_index, int rect_index, out double left, out double top, out double right, out double bottom);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFLink_CloseWebLinks")]
        private static extern void FPDFLink_CloseWebLinks_native(IntPtr link_page);

        /// <summary>
        /// file_path is marshalled as a narrow C string, and password may be null for unencrypted
        /// files. A zero result means the load failed, and FPDF_GetLastError then gives the reason.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_LoadDocument")]
        private static extern IntPtr FPDF_LoadDocument_native(string file_path, string password);

        /// <summary>
        /// content_size is the number of bytes to read from file_content, usually
        /// file_content.Length.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_LoadMemDocument")]
        private static extern IntPtr FPDF_LoadMemDocument_native(byte[] file_content, int content_size, string password);

        /// <summary>
        /// pFileAccess is marshalled as a pointer to its fields.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_LoadCustomDocument")]
        private static extern IntPtr FPDF_LoadCustomDocument_native(FPDF_FILEACCESS pFileAccess, string password);

        /// <summary>
        /// The version comes back through fileVersion, for example 14 for PDF 1.4. The int result
        /// is nonzero on success.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetFileVersion")]
        private static extern int FPDF_GetFileVersion_native(IntPtr doc, out int fileVersion);

        /// <summary>
        /// Returns the permission bits from the encryption dictionary as an unsigned 32-bit mask.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetDocPermissions")]
        private static extern uint FPDF_GetDocPermissions_native(IntPtr document);

        /// <summary>
        /// Returns the revision of the standard security handler, or -1 when the document has none.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetSecurityHandlerRevision")]
        private static extern int FPDF_GetSecurityHandlerRevision_native(IntPtr document);

        /// <summary>
        /// Frees the document handle that a load or create call returned.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_CloseDocument")]
        private static extern void FPDF_CloseDocument_native(IntPtr document);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetPageCount")]
        private static extern int FPDF_GetPageCount_native(IntPtr document);

        /// <summary>
        /// page_index is zero-based. The page handle has to be released with FPDF_ClosePage.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_LoadPage")]
        private static extern IntPtr FPDF_LoadPage_native(IntPtr document, int page_index);

        /// <summary>
        /// Reads a page's size in points without loading the page.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetPageSizeByIndex")]
        private static extern bool FPDF_GetPageSizeByIndex_native(IntPtr document, int page_index, out double width, out double height);

        /// <summary>
        /// Draws the page into the bitmap inside the device rectangle given by start_x, start_y,
        /// size_x and size_y.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_RenderPageBitmap")]
        private static extern void FPDF_RenderPageBitmap_native(IntPtr bitmap, IntPtr page, int start_x, int start_y, int size_x, int size_y, int arg6, int arg7);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_ClosePage")]
        private static extern void FPDF_ClosePage_native(IntPtr page);

        /// <summary>
        /// Converts a device pixel in the given rectangle to page coordinates. The rectangle should
        /// match the one used to render, or the point lands somewhere else.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_DeviceToPage")]
        private static extern void FPDF_DeviceToPage_native(IntPtr page, int start_x, int start_y, int size_x, int size_y, int arg5, int device_x, int device_y, out double page_x, out double page_y);

        /// <summary>
        /// The reverse mapping, from page coordinates to device pixels. It takes the same rectangle
        /// arguments.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_PageToDevice")]
        private static extern void FPDF_PageToDevice_native(IntPtr page, int start_x, int start_y, int size_x, int size_y, int arg5, double page_x, double page_y, out int device_x, out int device_y);

        /// <summary>
        /// width and height are in pixels. The third value is passed through unchanged.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_Create")]
        private static extern IntPtr FPDFBitmap_Create_native(int width, int height, int arg2);

        /// <summary>
        /// With first_scan set to zero, pdfium allocates the pixels itself. Otherwise it uses the
        /// caller's buffer with the given stride, and that buffer must stay valid for as long as
        /// the bitmap exists.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_CreateEx")]
        private static extern IntPtr FPDFBitmap_CreateEx_native(int width, int height, int arg2, IntPtr first_scan, int stride);

        /// <summary>
        /// color is a 32-bit ARGB value passed as int, so opaque white 0xFFFFFFFF must be written
        /// as -1 or as unchecked((int)0xFFFFFFFF).
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_FillRect")]
        private static extern void FPDFBitmap_FillRect_native(IntPtr bitmap, int left, int top, int width, int height, int color);

        /// <summary>
        /// Returns a pointer to the first scan line, valid until FPDFBitmap_Destroy.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_GetBuffer")]
        private static extern IntPtr FPDFBitmap_GetBuffer_native(IntPtr bitmap);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_GetWidth")]
        private static extern int FPDFBitmap_GetWidth_native(IntPtr bitmap);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_GetHeight")]
        private static extern int FPDFBitmap_GetHeight_native(IntPtr bitmap);

        /// <summary>
        /// Bytes per row, which can exceed width × bytes per pixel. Row y starts at the buffer
        /// pointer plus y × stride.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_GetStride")]
        private static extern int FPDFBitmap_GetStride_native(IntPtr bitmap);

        /// <summary>
        /// Frees the bitmap. Any pointer obtained from FPDFBitmap_GetBuffer is invalid afterwards.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_Destroy")]
        private static extern void FPDFBitmap_Destroy_native(IntPtr bitmap);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_VIEWERREF_GetPrintScaling")]
        private static extern int FPDF_VIEWERREF_GetPrintScaling_native(IntPtr document);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_VIEWERREF_GetNumCopies")]
        private static extern int FPDF_VIEWERREF_GetNumCopies_native(IntPtr document);

        /// <summary>
        /// Returns the print page range as a raw handle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_VIEWERREF_GetPrintPageRange")]
        private static extern IntPtr FPDF_VIEWERREF_GetPrintPageRange_native(IntPtr document);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_VIEWERREF_GetDuplex")]
        private static extern int FPDF_VIEWERREF_GetDuplex_native(IntPtr document);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_CountNamedDests")]
        private static extern int FPDF_CountNamedDests_native(IntPtr document);

        /// <summary>
        /// name is marshalled as a narrow C string. The result is IntPtr.Zero when no destination
        /// has that name.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetNamedDestByName")]
        private static extern IntPtr FPDF_GetNamedDestByName_native(IntPtr document, string name);

        /// <summary>
        /// enable is marshalled as a 4-byte boolean. The first argument is passed through
        /// unchanged.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_SetSandBoxPolicy")]
        private static extern void FPDF_SetSandBoxPolicy_native(int arg0, bool enable);

        /// <summary>
        /// Both arguments are passed through as raw pointers.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAvail_Create")]
        private static extern IntPtr FPDFAvail_Create_native(IntPtr arg0, IntPtr arg1);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAvail_Destroy")]
        private static extern void FPDFAvail_Destroy_native(IntPtr avail);

        /// <summary>
        /// hints is marshalled as a pointer to its fields. The result turns true once the document
        /// data is available.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAvail_IsDocAvail")]
        private static extern bool FPDFAvail_IsDocAvail_native(IntPtr avail, FX_DOWNLOADHINTS hints);

        /// <summary>
        /// password is marshalled as a narrow C string and may be null.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAvail_GetDocument")]
        private static extern IntPtr FPDFAvail_GetDocument_native(IntPtr avail, string password);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAvail_GetFirstPageNum")]
        private static extern int FPDFAvail_GetFirstPageNum_native(IntPtr document);

        /// <summary>
        /// Returns an int and not a bool, so a caller can tell apart a negative error, zero for not
        /// yet available, and a positive value for available.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAvail_IsPageAvail")]
        private static extern int FPDFAvail_IsPageAvail_native(IntPtr avail, int page_index, FX_DOWNLOADHINTS hints);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAvail_IsFormAvail")]
        private static extern int FPDFAvail_IsFormAvail_native(IntPtr avail, FX_DOWNLOADHINTS hints);

        /// <summary>
        /// Same three-way int result: negative for unknown, zero for not linearized, positive for
        /// linearized.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFAvail_IsLinearized")]
        private static extern int FPDFAvail_IsLinearized_native(IntPtr avail);

        /// <summary>
        /// Ends the form environment created by FPDFDOC_InitFormFillEnvironment.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFDOC_ExitFormFillEnvironment")]
        private static extern void FPDFDOC_ExitFormFillEnvironment_native(IntPtr form_handle);

        /// <summary>
        /// Call after loading a page that takes part in form handling.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_OnAfterLoadPage")]
        private static extern void FORM_OnAfterLoadPage_native(IntPtr page, IntPtr form_handle);

        /// <summary>
        /// Call before FPDF_ClosePage for a page that took part in form handling.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_OnBeforeClosePage")]
        private static extern void FORM_OnBeforeClosePage_native(IntPtr page, IntPtr form_handle);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_DoDocumentJSAction")]
        private static extern void FORM_DoDocumentJSAction_native(IntPtr form_handle);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_DoDocumentOpenAction")]
        private static extern void FORM_DoDocumentOpenAction_native(IntPtr form_handle);

        /// <summary>
        /// Second binding of the dash-phase export, here without a result. The dash adapters above
        /// use the bool-returning form.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetDashPhase")]
        private static extern void FPDFPageObj_GetDashPhase_native(IntPtr page_obj, out float width);

        /// <summary>
        /// The phase is passed as a single float.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetDashPhase")]
        private static extern void FPDFPageObj_SetDashPhase_native(IntPtr page_obj, float dashPhase);

        /// <summary>
        /// The LineJoin enum is marshalled as its underlying int.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetLineJoin")]
        private static extern void FPDFPageObj_SetLineJoin_native(IntPtr page_obj, LineJoin lineJoin);

        /// <summary>
        /// The LineCap enum is marshalled as its underlying int.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetLineCap")]
        private static extern void FPDFPageObj_SetLineCap_native(IntPtr page_obj, LineCap lineCap);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_DoDocumentAAction")]
        private static extern void FORM_DoDocumentAAction_native(IntPtr form_handle, int arg1);

        /// <summary>
        /// Takes the page and form handles in that order, the reverse of the mouse and key calls
        /// below.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_DoPageAAction")]
        private static extern void FORM_DoPageAAction_native(IntPtr page, IntPtr form_handle, int arg2);

        /// <summary>
        /// page_x and page_y are page coordinates, not device pixels. modifier is passed as an int.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_OnMouseMove")]
        private static extern bool FORM_OnMouseMove_native(IntPtr form_handle, IntPtr page, int modifier, double page_x, double page_y);

        /// <summary>
        /// Same argument shape as FORM_OnMouseMove.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_OnLButtonDown")]
        private static extern bool FORM_OnLButtonDown_native(IntPtr form_handle, IntPtr page, int modifier, double page_x, double page_y);

        /// <summary>
        /// Same argument shape as FORM_OnMouseMove.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_OnLButtonUp")]
        private static extern bool FORM_OnLButtonUp_native(IntPtr form_handle, IntPtr page, int modifier, double page_x, double page_y);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_OnKeyDown")]
        private static extern bool FORM_OnKeyDown_native(IntPtr form_handle, IntPtr page, int arg2, int arg3);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_OnKeyUp")]
        private static extern bool FORM_OnKeyUp_native(IntPtr form_handle, IntPtr page, int arg2, int arg3);

        /// <summary>
        /// nChar is passed as an int character code.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_OnChar")]
        private static extern bool FORM_OnChar_native(IntPtr form_handle, IntPtr page, int nChar, int arg3);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_ForceToKillFocus")]
        private static extern bool FORM_ForceToKillFocus_native(IntPtr form_handle);

        /// <summary>
        /// The alpha value is a single byte from 0 to 255.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_SetFormFieldHighlightAlpha")]
        private static extern void FPDF_SetFormFieldHighlightAlpha_native(IntPtr form_handle, byte alpha);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_RemoveFormFieldHighlight")]
        private static extern void FPDF_RemoveFormFieldHighlight_native(IntPtr form_handle);

        /// <summary>
        /// Draws form fields over a bitmap that already holds the rendered page, inside the given
        /// device rectangle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_FFLDraw")]
        private static extern void FPDF_FFLDraw_native(IntPtr form_handle, IntPtr bitmap, IntPtr page, int start_x, int start_y, int size_x, int size_y, int arg7, int arg8);

        /// <summary>
        /// face is marshalled as a narrow C string, and charset as its integer value.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_AddInstalledFont")]
        private static extern void FPDF_AddInstalledFont_native(IntPtr mapper, string face, CharacterSetTypes charset);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_SetSystemFontInfo")]
        private static extern void FPDF_SetSystemFontInfo_native(IntPtr arg0);

        /// <summary>
        /// Public four-argument form. The five-argument adapter above forwards its first four
        /// arguments here through overload resolution.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_SetBitmap")]
        private static extern bool FPDFImageObj_SetBitmap_native(IntPtr pages, int nCount, IntPtr image_object, IntPtr bitmap);

        /// <summary>
        /// The format int is read as BitmapFormats without validation.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_GetFormat")]
        private static extern BitmapFormats FPDFBitmap_GetFormat_native(IntPtr bitmap);

        /// <summary>
        /// Returns the object's type as a raw int.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetType")]
        private static extern int FPDFPageObj_GetType_native(IntPtr page_object);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_CountMarks")]
        private static extern int FPDFPageObj_CountMarks_native(IntPtr page_object);

        /// <summary>
        /// The six values are passed as doubles.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_SetMatrix")]
        private static extern void FPDFImageObj_SetMatrix_native(IntPtr image_object, double a, double b, double c, double d, double e, double f);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_LoadJpegFile")]
        private static extern bool FPDFImageObj_LoadJpegFile_native(IntPtr pages, int nCount, IntPtr image_object, IntPtr arg3);

        #endregion

        #region Vendor build only

        /// <summary>
        /// Bindings from here on are resolved only when first called, so a program that never calls
        /// one runs without it. startIndex and len are passed as plain ints.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_SetSelectedText")]
        private static extern bool FORM_SetSelectedText_native(IntPtr form_handle, int startIndex, int len);

        /// <summary>
        /// dict_handle is a raw pointer, and the result is an int page index.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_GetPageIndexByAnnotDict")]
        private static extern int FORM_GetPageIndexByAnnotDict_native(IntPtr form_handle, IntPtr dict_handle);

        /// <summary>
        /// Returns the handle that the FPDFInterForm_* calls below take as interForm.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_GetInterForm")]
        private static extern IntPtr FORM_GetInterForm_native(IntPtr form_handle);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetFormNotify")]
        private static extern IntPtr FPDFInterForm_GetFormNotify_native(IntPtr interForm);

        /// <summary>
        /// pNotify is passed through as a raw pointer.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_SetFormNotify")]
        private static extern void FPDFInterForm_SetFormNotify_native(IntPtr interForm, IntPtr pNotify);

        /// <summary>
        /// csFieldName is marshalled as a narrow C string, and a null string is passed as a null
        /// pointer.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_CountFields")]
        private static extern int FPDFInterForm_CountFields_native(IntPtr interForm, string csFieldName);

        /// <summary>
        /// Pairs with the count call above: the same csFieldName together with an index below that
        /// count picks one field.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetField")]
        private static extern IntPtr FPDFInterForm_GetField_native(IntPtr interForm, int index, string csFieldName);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_IsValidFormField")]
        private static extern bool FPDFInterForm_IsValidFormField_native(IntPtr interForm, IntPtr field);

        /// <summary>
        /// csFieldName is marshalled the same way as in FPDFInterForm_CountFields.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_CountControls")]
        private static extern int FPDFInterForm_CountControls_native(IntPtr interForm, string csFieldName);

        /// <summary>
        /// An index below the count from FPDFInterForm_CountControls, given with the same
        /// csFieldName, picks one control.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetControl")]
        private static extern IntPtr FPDFInterForm_GetControl_native(IntPtr interForm, int index, string csFieldName);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_IsValidFormControl")]
        private static extern bool FPDFInterForm_IsValidFormControl_native(IntPtr interForm, IntPtr control);

        /// <summary>
        /// Counts the controls on one page handle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_CountPageControls")]
        private static extern int FPDFInterForm_CountPageControls_native(IntPtr interForm, IntPtr page);

        /// <summary>
        /// An index below FPDFInterForm_CountPageControls for the same page picks one control.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetPageControl")]
        private static extern IntPtr FPDFInterForm_GetPageControl_native(IntPtr interForm, IntPtr page, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_CountFieldsInCalculationOrder")]
        private static extern int FPDFInterForm_CountFieldsInCalculationOrder_native(IntPtr interForm);

        /// <summary>
        /// An index below the count from FPDFInterForm_CountFieldsInCalculationOrder picks one
        /// field.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetFieldInCalculationOrder")]
        private static extern IntPtr FPDFInterForm_GetFieldInCalculationOrder_native(IntPtr interForm, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_FindFieldInCalculationOrder")]
        private static extern int FPDFInterForm_FindFieldInCalculationOrder_native(IntPtr interForm, IntPtr field);

        /// <summary>
        /// bNotify is marshalled as a 4-byte boolean, like every bool parameter in this file.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_ResetForm")]
        private static extern bool FPDFInterForm_ResetForm_native(IntPtr interForm, bool bNotify);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_ReloadForm")]
        private static extern void FPDFInterForm_ReloadForm_native(IntPtr interForm);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_HasXFAForm")]
        private static extern bool FPDFInterForm_HasXFAForm_native(IntPtr interForm);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_FixPageFields")]
        private static extern void FPDFInterForm_FixPageFields_native(IntPtr interForm, IntPtr page);

        /// <summary>
        /// pdf_path is marshalled as a narrow C string. The result is a raw handle that this class
        /// does not release on its own.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_ExportToFDF")]
        private static extern IntPtr FPDFInterForm_ExportToFDF_native(IntPtr interForm, string pdf_path, bool bSimpleFileSpec);

        /// <summary>
        /// Doc is passed through as a raw pointer.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_ImportFromFDF")]
        private static extern bool FPDFInterForm_ImportFromFDF_native(IntPtr interForm, IntPtr Doc, bool bNotify);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetDefaultFormFont")]
        private static extern IntPtr FPDFInterForm_GetDefaultFormFont_native(IntPtr interForm);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetDefaultAppearance")]
        private static extern IntPtr FPDFInterForm_GetDefaultAppearance_native(IntPtr interForm);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetFormDict")]
        private static extern IntPtr FPDFInterForm_GetFormDict_native(IntPtr interForm);

        /// <summary>
        /// Returns the control handle and also writes zOrder through the out int.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetControlAtPoint")]
        private static extern IntPtr FPDFInterForm_GetControlAtPoint_native(IntPtr interForm, IntPtr page, float x, float y, out int zOrder);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetControlByDict")]
        private static extern IntPtr FPDFInterForm_GetControlByDict_native(IntPtr interForm, IntPtr dictionary);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetFieldByDict")]
        private static extern IntPtr FPDFInterForm_GetFieldByDict_native(IntPtr interForm, IntPtr dictionary);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetDocument")]
        private static extern IntPtr FPDFInterForm_GetDocument_native(IntPtr interForm);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_CountFormFonts")]
        private static extern int FPDFInterForm_CountFormFonts_native(IntPtr interForm);

        /// <summary>
        /// name receives bytes up to buflen. buflen goes by ref so that the native side can rewrite
        /// it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetFormFont")]
        private static extern IntPtr FPDFInterForm_GetFormFont_native(IntPtr interForm, uint arg1, byte[] name, ref int buflen);

        /// <summary>
        /// Second binding of the same export, taking a tag name. C# overload resolution on the
        /// argument types decides which declaration a call uses.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_GetFormFont")]
        private static extern IntPtr FPDFInterForm_GetFormFont_native(IntPtr interForm, string tagName);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_InitEmptyFormDict")]
        private static extern void FPDFInterForm_InitEmptyFormDict_native(IntPtr interForm);

        /// <summary>
        /// bytes goes as a pointer to its first element, with tagLength passed next to it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_AddFormFont")]
        private static extern int FPDFInterForm_AddFormFont_native(IntPtr interForm, IntPtr font, byte[] bytes, int tagLength);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_RemoveFormFont")]
        private static extern void FPDFInterForm_RemoveFormFont_native(IntPtr interForm, IntPtr font);

        /// <summary>
        /// tagName is marshalled as a narrow C string.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_RemoveFormFontEx")]
        private static extern void FPDFInterForm_RemoveFormFontEx_native(IntPtr interForm, string tagName);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFInterForm_LoadField")]
        private static extern void FPDFInterForm_LoadField_native(IntPtr interForm, IntPtr dict);

        /// <summary>
        /// The int result is read as FormFieldTypesEx without validation.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetType")]
        private static extern FormFieldTypesEx FPDFFormControl_GetType_native(IntPtr frmControl);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetField")]
        private static extern IntPtr FPDFFormControl_GetField_native(IntPtr frmControl);

        /// <summary>
        /// The rectangle comes back in left, bottom, right, top order, which differs from the left,
        /// top, right, bottom order of the bounding-box adapters.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetRect")]
        private static extern void FPDFFormControl_GetRect_native(IntPtr frmControl, out float left, out float bottom, out float right, out float top);

        /// <summary>
        /// buffer goes as a pointer to its first byte, or as null, with len passed next to it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetExportValue")]
        private static extern int FPDFFormControl_GetExportValue_native(IntPtr frmControl, byte[] buffer, int len);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_IsChecked")]
        private static extern bool FPDFFormControl_IsChecked_native(IntPtr frmControl);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_IsDefaultChecked")]
        private static extern bool FPDFFormControl_IsDefaultChecked_native(IntPtr frmControl);

        /// <summary>
        /// The int result is read as FormHighlightingMode without validation.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetHighlightingMode")]
        private static extern FormHighlightingMode FPDFFormControl_GetHighlightingMode_native(IntPtr frmControl);

        /// <summary>
        /// csEntry is marshalled as a narrow C string.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_HasMKEntry")]
        private static extern bool FPDFFormControl_HasMKEntry_native(IntPtr frmControl, string csEntry);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetRotation")]
        private static extern int FPDFFormControl_GetRotation_native(IntPtr frmControl);

        /// <summary>
        /// Returns the colour as an int and reports its colour type through iColorType.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetBorderColor")]
        private static extern int FPDFFormControl_GetBorderColor_native(IntPtr frmControl, out ColorTypes iColorType);

        /// <summary>
        /// index selects one value, which comes back through a single out float.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetOriginalBorderColor")]
        private static extern void FPDFFormControl_GetOriginalBorderColor_native(IntPtr frmControl, int index, out float pColor);

        /// <summary>
        /// colors is allocated by the caller and pinned for the call. Its length has to fit the
        /// colour type reported in iColorType, because no length is passed.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetOriginalBorderColorEx")]
        private static extern void FPDFFormControl_GetOriginalBorderColorEx_native(IntPtr frmControl, out ColorTypes iColorType, float[] colors);

        /// <summary>
        /// Same shape as the border-colour getter: an int colour plus an out colour type.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetBackgroundColor")]
        private static extern int FPDFFormControl_GetBackgroundColor_native(IntPtr frmControl, out ColorTypes iColorType);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetOriginalBackgroundColor")]
        private static extern void FPDFFormControl_GetOriginalBackgroundColor_native(IntPtr frmControl, int index, out float pColor);

        /// <summary>
        /// colors is allocated by the caller with the same rule as for the border colour.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetOriginalBackgroundColorEx")]
        private static extern void FPDFFormControl_GetOriginalBackgroundColorEx_native(IntPtr frmControl, out ColorTypes iColorType, float[] colors);

        /// <summary>
        /// Same buffer-and-length shape as the other text getters in this region.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetNormalCaption")]
        private static extern int FPDFFormControl_GetNormalCaption_native(IntPtr frmControl, byte[] buffer, int len);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetRolloverCaption")]
        private static extern int FPDFFormControl_GetRolloverCaption_native(IntPtr frmControl, byte[] buffer, int len);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetDownCaption")]
        private static extern int FPDFFormControl_GetDownCaption_native(IntPtr frmControl, byte[] buffer, int len);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetTextPosition")]
        private static extern TextPositions FPDFFormControl_GetTextPosition_native(IntPtr frmControl);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetControlAlignment")]
        private static extern JustifyTypes FPDFFormControl_GetControlAlignment_native(IntPtr frmControl);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetWidget")]
        private static extern IntPtr FPDFFormControl_GetWidget_native(IntPtr frmControl);

        /// <summary>
        /// Same buffer-and-length shape as the caption getters.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetCheckedAPState")]
        private static extern int FPDFFormControl_GetCheckedAPState_native(IntPtr frmControl, byte[] buffer, int len);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetNormalIcon")]
        private static extern IntPtr FPDFFormControl_GetNormalIcon_native(IntPtr frmControl);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetRolloverIcon")]
        private static extern IntPtr FPDFFormControl_GetRolloverIcon_native(IntPtr frmControl);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetDownIcon")]
        private static extern IntPtr FPDFFormControl_GetDownIcon_native(IntPtr frmControl);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetDefaultControlFont")]
        private static extern IntPtr FPDFFormControl_GetDefaultControlFont_native(IntPtr frmControl);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetDefaultAppearance")]
        private static extern IntPtr FPDFFormControl_GetDefaultAppearance_native(IntPtr frmControl);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormControl_GetIconFit")]
        private static extern IntPtr FPDFFormControl_GetIconFit_native(IntPtr frmControl);

        /// <summary>
        /// needed is passed with the buffer. The int result is the value the native side returns.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetFullName")]
        private static extern int FPDFFormField_GetFullName_native(IntPtr frmField, byte[] buffer, int needed);

        /// <summary>
        /// Returns FormFieldTypesEx, while FPDFFormField_GetFieldType below reads its result as
        /// FormFieldTypes.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetType")]
        private static extern FormFieldTypesEx FPDFFormField_GetType_native(IntPtr frmField);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_ResetField")]
        private static extern bool FPDFFormField_ResetField_native(IntPtr frmField, bool bNotify);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_CountControls")]
        private static extern int FPDFFormField_CountControls_native(IntPtr frmField);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetControl")]
        private static extern IntPtr FPDFFormField_GetControl_native(IntPtr frmField, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetControlIndex")]
        private static extern int FPDFFormField_GetControlIndex_native(IntPtr frmField, IntPtr pControl);

        /// <summary>
        /// The int result is read as FormFieldTypes.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetFieldType")]
        private static extern FormFieldTypes FPDFFormField_GetFieldType_native(IntPtr frmField);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetAlternateName")]
        private static extern int FPDFFormField_GetAlternateName_native(IntPtr frmField, byte[] buffer, int needed);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetMappingName")]
        private static extern int FPDFFormField_GetMappingName_native(IntPtr frmField, byte[] buffer, int needed);

        /// <summary>
        /// Returns the flags as FieldFlagsEx, while FPDFFormField_GetFlags below reads them as
        /// FieldFlags.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetFieldFlags")]
        private static extern FieldFlagsEx FPDFFormField_GetFieldFlags_native(IntPtr frmField);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetDefaultStyle")]
        private static extern int FPDFFormField_GetDefaultStyle_native(IntPtr frmField, byte[] buffer, int needed);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetRichTextString")]
        private static extern int FPDFFormField_GetRichTextString_native(IntPtr frmField, byte[] buffer, int needed);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetValue")]
        private static extern int FPDFFormField_GetValue_native(IntPtr frmField, byte[] buffer, int needed);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetDefaultValue")]
        private static extern int FPDFFormField_GetDefaultValue_native(IntPtr frmField, byte[] buffer, int needed);

        /// <summary>
        /// value is marshalled as a narrow C string. bNotify is a 4-byte boolean.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_SetValue")]
        private static extern bool FPDFFormField_SetValue_native(IntPtr frmField, string value, bool bNotify);

        /// <summary>
        /// Same marshalling as FPDFFormField_SetValue.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_SetDefaultValue")]
        private static extern bool FPDFFormField_SetDefaultValue_native(IntPtr frmField, string value, bool bNotify);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetMaxLen")]
        private static extern int FPDFFormField_GetMaxLen_native(IntPtr frmField);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_CountSelectedItems")]
        private static extern int FPDFFormField_CountSelectedItems_native(IntPtr frmField);

        /// <summary>
        /// index is below the count from FPDFFormField_CountSelectedItems.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetSelectedIndex")]
        private static extern int FPDFFormField_GetSelectedIndex_native(IntPtr frmField, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_ClearSelection")]
        private static extern bool FPDFFormField_ClearSelection_native(IntPtr frmField, bool bNotify);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_IsItemSelected")]
        private static extern bool FPDFFormField_IsItemSelected_native(IntPtr frmField, int index);

        /// <summary>
        /// bSelected and bNotify are each marshalled as 4-byte booleans.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_SetItemSelection")]
        private static extern bool FPDFFormField_SetItemSelection_native(IntPtr frmField, int index, bool bSelected, bool bNotify);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_IsItemDefaultSelected")]
        private static extern bool FPDFFormField_IsItemDefaultSelected_native(IntPtr frmField, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetDefaultSelectedItem")]
        private static extern int FPDFFormField_GetDefaultSelectedItem_native(IntPtr frmField);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_CountOptions")]
        private static extern int FPDFFormField_CountOptions_native(IntPtr frmField);

        /// <summary>
        /// Text getter with an option index in front of the buffer and its length.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetOptionLabel")]
        private static extern int FPDFFormField_GetOptionLabel_native(IntPtr frmField, int index, byte[] buffer, int needed);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetOptionValue")]
        private static extern int FPDFFormField_GetOptionValue_native(IntPtr frmField, int index, byte[] buffer, int needed);

        /// <summary>
        /// csOptLabel is marshalled as a narrow C string.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_FindOption")]
        private static extern int FPDFFormField_FindOption_native(IntPtr frmField, string csOptLabel);

        /// <summary>
        /// csOptValue is marshalled as a narrow C string.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_FindOptionValue")]
        private static extern int FPDFFormField_FindOptionValue_native(IntPtr frmField, string csOptValue);

        /// <summary>
        /// iControlIndex is below the count from FPDFFormField_CountControls.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_CheckControl")]
        private static extern bool FPDFFormField_CheckControl_native(IntPtr frmField, int iControlIndex, bool bChecked, bool bNotify);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetTopVisibleIndex")]
        private static extern int FPDFFormField_GetTopVisibleIndex_native(IntPtr frmField);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_CountSelectedOptions")]
        private static extern int FPDFFormField_CountSelectedOptions_native(IntPtr frmField);

        /// <summary>
        /// index is below the count from FPDFFormField_CountSelectedOptions.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetSelectedOptionIndex")]
        private static extern int FPDFFormField_GetSelectedOptionIndex_native(IntPtr frmField, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_IsOptionSelected")]
        private static extern bool FPDFFormField_IsOptionSelected_native(IntPtr frmField, int iOptIndex);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_SelectOption")]
        private static extern bool FPDFFormField_SelectOption_native(IntPtr frmField, int iOptIndex, bool bSelected, bool bNotify);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_ClearSelectedOptions")]
        private static extern bool FPDFFormField_ClearSelectedOptions_native(IntPtr frmField, bool bNotify);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetFlags")]
        private static extern FieldFlags FPDFFormField_GetFlags_native(IntPtr frmField);

        /// <summary>
        /// Returns the field dictionary as a raw pointer.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_GetFieldDict")]
        private static extern IntPtr FPDFFormField_GetFieldDict_native(IntPtr frmField);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormField_SetFieldDict")]
        private static extern void FPDFFormField_SetFieldDict_native(IntPtr frmField, IntPtr dictionary);

        /// <summary>
        /// dict is passed raw, together with an int object number.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetPageIndexByDict")]
        private static extern int FPDF_GetPageIndexByDict_native(IntPtr document, IntPtr dict, int objNumber);

        /// <summary>
        /// buffer is a float array that the caller sizes. arg2 is passed through unchanged.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetPageSizes")]
        private static extern bool FPDF_GetPageSizes_native(IntPtr document, float[] buffer, int arg2);

        /// <summary>
        /// The rotation comes back through an out int, with no page handle involved.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetPageRotationByIndex")]
        private static extern bool FPDF_GetPageRotationByIndex_native(IntPtr document, int page_index, out int rot);

        /// <summary>
        /// hdc is passed through as a raw handle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_RenderPage")]
        private static extern void FPDF_RenderPage_native(IntPtr hdc, IntPtr page, int start_x, int start_y, int size_x, int size_y, int arg6, int arg7);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormContent_GetDocument")]
        private static extern IntPtr FPDFFormContent_GetDocument_native(IntPtr contentObject);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormContent_Parse")]
        private static extern bool FPDFFormContent_Parse_native(IntPtr contentObject);

        /// <summary>
        /// All four arguments are passed through as raw pointers.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormContent_Create")]
        private static extern IntPtr FPDFFormContent_Create_native(IntPtr doc, IntPtr stream, IntPtr pageRes, IntPtr parentRes);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormContent_Delete")]
        private static extern void FPDFFormContent_Delete_native(IntPtr contentObject);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFormContent_GetStream")]
        private static extern IntPtr FPDFFormContent_GetStream_native(IntPtr contentObject);

        /// <summary>
        /// index is an int into the list handle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObjectList_GetObject")]
        private static extern IntPtr FPDFPageObjectList_GetObject_native(IntPtr list, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObjectList_CountObject")]
        private static extern int FPDFPageObjectList_CountObject_native(IntPtr list);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObjectList_RemoveObject")]
        private static extern void FPDFPageObjectList_RemoveObject_native(IntPtr list, int index);

        /// <summary>
        /// Inserts page_object at index in the list.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObjectList_InsertObject")]
        private static extern void FPDFPageObjectList_InsertObject_native(IntPtr list, IntPtr page_object, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPathObj_CalcBoundingBox")]
        private static extern void FPDFPathObj_CalcBoundingBox_native(IntPtr path_obj);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPathObj_GetPath")]
        private static extern IntPtr FPDFPathObj_GetPath_native(IntPtr path_obj);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPathObj_GetFillType")]
        private static extern FillModes FPDFPathObj_GetFillType_native(IntPtr path_obj);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPathObj_SetFillType")]
        private static extern void FPDFPathObj_SetFillType_native(IntPtr path_obj, FillModes fillMode);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPathObj_GetIsStroke")]
        private static extern bool FPDFPathObj_GetIsStroke_native(IntPtr path_obj);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPathObj_SetIsStroke")]
        private static extern void FPDFPathObj_SetIsStroke_native(IntPtr path_obj, bool isStroke);

        /// <summary>
        /// The six values come back through out floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPathObj_GetMatrix")]
        private static extern void FPDFPathObj_GetMatrix_native(IntPtr path_obj, out float a, out float b, out float c, out float d, out float e, out float f);

        /// <summary>
        /// The six values are passed as floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPathObj_SetMatrix")]
        private static extern void FPDFPathObj_SetMatrix_native(IntPtr path_obj, float a, float b, float c, float d, float e, float f);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_Create")]
        private static extern IntPtr FPDFPath_Create_native();

        /// <summary>
        /// Releases a path handle from FPDFPath_Create.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_Delete")]
        private static extern void FPDFPath_Delete_native(IntPtr path);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_GetPointCount")]
        private static extern int FPDFPath_GetPointCount_native(IntPtr path);

        /// <summary>
        /// The flag int at index is read as PathPointFlags without validation.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_GetFlag")]
        private static extern PathPointFlags FPDFPath_GetFlag_native(IntPtr path, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_GetPointX")]
        private static extern void FPDFPath_GetPointX_native(IntPtr path, int index, out float x);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_GetPointY")]
        private static extern void FPDFPath_GetPointY_native(IntPtr path, int index, out float y);

        /// <summary>
        /// Returns a raw pointer. Nothing here marshals what it points to.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_GetPoints")]
        private static extern IntPtr FPDFPath_GetPoints_native(IntPtr path);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_GetBoundingBox")]
        private static extern void FPDFPath_GetBoundingBox_native(IntPtr path, out float left, out float top, out float right, out float bottom);

        /// <summary>
        /// Works like FPDFPath_GetBoundingBox but also takes line_width and miter_limit.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_GetBoundingBoxEx")]
        private static extern void FPDFPath_GetBoundingBoxEx_native(IntPtr path, float line_width, float miter_limit, out float left, out float top, out float right, out float bottom);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_IsRect")]
        private static extern bool FPDFPath_IsRect_native(IntPtr path);

        /// <summary>
        /// src and the six float arguments are passed through unchanged.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_AppendEx")]
        private static extern void FPDFPath_AppendEx_native(IntPtr path, IntPtr src, float arg2, float arg3, float arg4, float arg5, float arg6, float arg7);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_Append")]
        private static extern void FPDFPath_Append_native(IntPtr path, IntPtr src);

        /// <summary>
        /// The four float arguments are passed through unchanged.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_AppendRect")]
        private static extern void FPDFPath_AppendRect_native(IntPtr path, float arg1, float arg2, float arg3, float arg4);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_Copy")]
        private static extern void FPDFPath_Copy_native(IntPtr path, IntPtr src);

        /// <summary>
        /// index selects the point. The flag is marshalled as the int value of PathPointFlags.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_SetPoint")]
        private static extern void FPDFPath_SetPoint_native(IntPtr path, int index, float arg2, float arg3, PathPointFlags arg4);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_SetPointCount")]
        private static extern void FPDFPath_SetPointCount_native(IntPtr path, int count);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_AllocPointCount")]
        private static extern void FPDFPath_AllocPointCount_native(IntPtr path, int count);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_AddPointCount")]
        private static extern void FPDFPath_AddPointCount_native(IntPtr path, int count);

        /// <summary>
        /// count is passed as an int.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_TrimPoints")]
        private static extern void FPDFPath_TrimPoints_native(IntPtr path, int count);

        /// <summary>
        /// The six values are passed as floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPath_Transform")]
        private static extern void FPDFPath_Transform_native(IntPtr path, float a, float b, float c, float d, float e, float f);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetLineWidth")]
        private static extern void FPDFPageObj_GetLineWidth_native(IntPtr page_obj, out float width);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetLineWidth")]
        private static extern void FPDFPageObj_SetLineWidth_native(IntPtr page_obj, float width);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetMiterLimit")]
        private static extern void FPDFPageObj_GetMiterLimit_native(IntPtr page_obj, out float width);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetMiterLimit")]
        private static extern void FPDFPageObj_SetMiterLimit_native(IntPtr page_obj, float miterLimit);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetFlatness")]
        private static extern void FPDFPageObj_GetFlatness_native(IntPtr page_obj, out float width);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetFlatness")]
        private static extern void FPDFPageObj_SetFlatness_native(IntPtr page_obj, float flatness);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetSmoothness")]
        private static extern void FPDFPageObj_GetSmoothness_native(IntPtr page_obj, out float width);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetSmoothness")]
        private static extern void FPDFPageObj_SetSmoothness_native(IntPtr page_obj, float smoothness);

        /// <summary>
        /// Reads the mode as a raw int. The setter adapter above takes the same int type and turns
        /// it into a name.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetBlendMode")]
        private static extern void FPDFPageObj_GetBlendMode_native(IntPtr page_obj, out int blendmode);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetRenderIntent")]
        private static extern void FPDFPageObj_GetRenderIntent_native(IntPtr page_obj, out int intent);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetRenderIntent")]
        private static extern void FPDFPageObj_SetRenderIntent_native(IntPtr page_obj, int arg1);

        /// <summary>
        /// The overprint value comes back as OverprintModes without validation.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetOverprintMode")]
        private static extern void FPDFPageObj_GetOverprintMode_native(IntPtr page_obj, out OverprintModes overprintMode);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetOverprintMode")]
        private static extern void FPDFPageObj_SetOverprintMode_native(IntPtr page_obj, OverprintModes mode);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetAlphaIsShapeFlag")]
        private static extern void FPDFPageObj_GetAlphaIsShapeFlag_native(IntPtr page_obj, out bool flag);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetAlphaIsShapeFlag")]
        private static extern void FPDFPageObj_SetAlphaIsShapeFlag_native(IntPtr page_obj, bool flag);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetTextKnockoutFlag")]
        private static extern void FPDFPageObj_GetTextKnockoutFlag_native(IntPtr page_obj, out bool flag);

        /// <summary>
        /// Returns a raw dictionary pointer for the document.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetRoot")]
        private static extern IntPtr FPDF_GetRoot_native(IntPtr document);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetInfo")]
        private static extern IntPtr FPDF_GetInfo_native(IntPtr document);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetTrailer")]
        private static extern IntPtr FPDF_GetTrailer_native(IntPtr document);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetEncryptDictionary")]
        private static extern IntPtr FPDF_GetEncryptDictionary_native(IntPtr document);

        /// <summary>
        /// index is an int page index.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_GetPageDictionary")]
        private static extern IntPtr FPDF_GetPageDictionary_native(IntPtr document, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_ClearPageCaches")]
        private static extern void FPDF_ClearPageCaches_native(IntPtr document, IntPtr pageDictionary);

        /// <summary>
        /// The int result is read as IndirectObjectTypes without validation.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_GetType")]
        private static extern IndirectObjectTypes FPDFOBJ_GetType_native(IntPtr obj_handle);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_GetObjNum")]
        private static extern int FPDFOBJ_GetObjNum_native(IntPtr obj_handle);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_GetGenNum")]
        private static extern int FPDFOBJ_GetGenNum_native(IntPtr obj_handle);

        /// <summary>
        /// bDirect is marshalled as a 4-byte boolean. The clone comes back as a raw handle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_Clone")]
        private static extern IntPtr FPDFOBJ_Clone_native(IntPtr obj_handle, bool bDirect);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_GetDirect")]
        private static extern IntPtr FPDFOBJ_GetDirect_native(IntPtr obj_handle);

        /// <summary>
        /// Releases an object handle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_Release")]
        private static extern void FPDFOBJ_Release_native(IntPtr obj_handle);

        /// <summary>
        /// Same buffer-and-needed shape as the form-field text getters.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_GetString")]
        private static extern int FPDFOBJ_GetString_native(IntPtr obj_handle, byte[] buffer, int needed);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_GetUnicodeText")]
        private static extern int FPDFOBJ_GetUnicodeText_native(IntPtr obj_handle, byte[] buffer, int needed);

        /// <summary>
        /// The number comes back through an out float.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_GetNumber")]
        private static extern void FPDFOBJ_GetNumber_native(IntPtr obj_handle, out float number);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_GetInteger")]
        private static extern int FPDFOBJ_GetInteger_native(IntPtr obj_handle);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_GetDict")]
        private static extern IntPtr FPDFOBJ_GetDict_native(IntPtr obj_handle);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_GetArray")]
        private static extern IntPtr FPDFOBJ_GetArray_native(IntPtr obj_handle);

        /// <summary>
        /// arg1 goes as a pointer to its first byte, or as null, with no length passed.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_SetString")]
        private static extern void FPDFOBJ_SetString_native(IntPtr obj_handle, byte[] arg1);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFOBJ_IsModified")]
        private static extern bool FPDFOBJ_IsModified_native(IntPtr obj_handle);

        /// <summary>
        /// page_x and page_y are passed as doubles. The result is a raw int.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDPage_HasFormFieldAtPoint")]
        private static extern int FPDPage_HasFormFieldAtPoint_native(IntPtr form_handle, IntPtr page, double page_x, double page_y);

        /// <summary>
        /// pageRange is marshalled as a narrow C string. The paper and printable-area values are
        /// ints, and the scaling mode is passed as its enum value.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPRINT_Open")]
        private static extern IntPtr FPDFPRINT_Open_native(IntPtr document, string pageRange, int paperWidth, int paperHeight, int printableAreaLeft, int printableAreaTop, int printableAreaRight, int printableAreaBottom, PrintScallingMode ScallingMode);

        /// <summary>
        /// Returns a pointer to size bytes, which Marshal.Copy can copy into a managed array.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPRINT_GetData")]
        private static extern IntPtr FPDFPRINT_GetData_native(IntPtr printHandle, out int size);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPRINT_GetDocument")]
        private static extern IntPtr FPDFPRINT_GetDocument_native(IntPtr printHandle);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPRINT_Close")]
        private static extern void FPDFPRINT_Close_native(IntPtr printHandle);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFDF_CreateNew")]
        private static extern IntPtr FFDF_CreateNew_native();

        /// <summary>
        /// path is marshalled as a narrow C string.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFDF_LoadDocument")]
        private static extern IntPtr FFDF_LoadDocument_native(string path);

        /// <summary>
        /// buffer goes as a pointer to its first byte, with arg1 passed next to it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFDF_LoadMemDocument")]
        private static extern IntPtr FFDF_LoadMemDocument_native(byte[] buffer, int arg1);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFDF_CloseDocument")]
        private static extern void FFDF_CloseDocument_native(IntPtr fdfDoc);

        /// <summary>
        /// Same buffer-and-length shape as the other byte getters.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFDF_GetDocumentContent")]
        private static extern int FFDF_GetDocumentContent_native(IntPtr fdfDoc, byte[] buff, int arg2);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFDF_GetRoot")]
        private static extern IntPtr FFDF_GetRoot_native(IntPtr fdfDoc);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFDF_GetPath")]
        private static extern int FFDF_GetPath_native(IntPtr fdfDoc, byte[] buff, int ret);

        /// <summary>
        /// path is marshalled as a narrow C string. The result is a raw handle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_OpenFile")]
        private static extern IntPtr FPDF_OpenFile_native(string path);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_CloseFile")]
        private static extern void FPDF_CloseFile_native(IntPtr handle);

        /// <summary>
        /// dst is an FS_MATRIX class instance and is marshalled as a pointer to its fields.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_SetIdentity")]
        private static extern void FPDFMatrix_SetIdentity_native(FS_MATRIX dst);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_SetReverse")]
        private static extern void FPDFMatrix_SetReverse_native(FS_MATRIX dst, FS_MATRIX src);

        /// <summary>
        /// bPrepended is marshalled as a 4-byte boolean, as in the other matrix calls.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_Concat")]
        private static extern void FPDFMatrix_Concat_native(FS_MATRIX dst, FS_MATRIX src, bool bPrepended);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_ConcatInverse")]
        private static extern void FPDFMatrix_ConcatInverse_native(FS_MATRIX dst, FS_MATRIX src, bool bPrepended);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_Rotate")]
        private static extern void FPDFMatrix_Rotate_native(FS_MATRIX dst, float angle, bool bPrepended);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_RotateAt")]
        private static extern void FPDFMatrix_RotateAt_native(FS_MATRIX dst, float angle, float x, float y, bool bPrepended);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_Scale")]
        private static extern void FPDFMatrix_Scale_native(FS_MATRIX dst, float sx, float sy, bool bPrepended);

        /// <summary>
        /// Float overload of the translation.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_Translate")]
        private static extern void FPDFMatrix_Translate_native(FS_MATRIX dst, float x, float y, bool bPrepended);

        /// <summary>
        /// Same export as the float overload above. C# picks this one for int arguments, so a call
        /// with int literals such as (m, 1, 2, false) binds here.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_Translate")]
        private static extern void FPDFMatrix_Translate_native(FS_MATRIX dst, int x, int y, bool bPrepended);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_Shear")]
        private static extern void FPDFMatrix_Shear_native(FS_MATRIX dst, float shearX, float shearY, bool bPrepended);

        /// <summary>
        /// Float overload: x and y go by ref, so the native side can overwrite them in place.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_TransformPoint")]
        private static extern void FPDFMatrix_TransformPoint_native(FS_MATRIX matrix, ref float x, ref float y);

        /// <summary>
        /// Int overload of the same export. It is chosen when the caller's variables are ints.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_TransformPoint")]
        private static extern void FPDFMatrix_TransformPoint_native(FS_MATRIX matrix, ref int x, ref int y);

        /// <summary>
        /// First of three bindings of this export, with the result in an out float.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_TransformDistance")]
        private static extern void FPDFMatrix_TransformDistance_native(FS_MATRIX matrix, out float ret, float dx, float dy);

        /// <summary>
        /// Int form of the same export.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_TransformDistance")]
        private static extern void FPDFMatrix_TransformDistance_native(FS_MATRIX matrix, out int ret, int dx, int dy);

        /// <summary>
        /// Single ref float form of the same export.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_TransformDistance")]
        private static extern void FPDFMatrix_TransformDistance_native(FS_MATRIX matrix, ref float distance);

        /// <summary>
        /// rect goes by ref, which hands pdfium a pointer to the caller's rectangle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_TransformRect")]
        private static extern void FPDFMatrix_TransformRect_native(FS_MATRIX matrix, ref FS_RECTF rect);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_TransformVector")]
        private static extern void FPDFMatrix_TransformVector_native(FS_MATRIX matrix, ref float vx, ref float vy);

        /// <summary>
        /// Float overload.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_TransformXDistance")]
        private static extern void FPDFMatrix_TransformXDistance_native(FS_MATRIX matrix, ref float dx);

        /// <summary>
        /// Int overload of the same export.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_TransformXDistance")]
        private static extern void FPDFMatrix_TransformXDistance_native(FS_MATRIX matrix, ref int dx);

        /// <summary>
        /// Float overload.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_TransformYDistance")]
        private static extern void FPDFMatrix_TransformYDistance_native(FS_MATRIX matrix, ref float dy);

        /// <summary>
        /// Int overload of the same export.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_TransformYDistance")]
        private static extern void FPDFMatrix_TransformYDistance_native(FS_MATRIX matrix, ref int dy);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_GetUnitArea")]
        private static extern void FPDFMatrix_GetUnitArea_native(FS_MATRIX matrix, out float ret);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_GetXUnit")]
        private static extern void FPDFMatrix_GetXUnit_native(FS_MATRIX matrix, out float ret);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_GetYUnit")]
        private static extern void FPDFMatrix_GetYUnit_native(FS_MATRIX matrix, out float ret);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_Is90Rotated")]
        private static extern bool FPDFMatrix_Is90Rotated_native(FS_MATRIX matrix);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_IsIdentity")]
        private static extern bool FPDFMatrix_IsIdentity_native(FS_MATRIX matrix);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_IsInvertible")]
        private static extern bool FPDFMatrix_IsInvertible_native(FS_MATRIX matrix);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFMatrix_IsScaled")]
        private static extern bool FPDFMatrix_IsScaled_native(FS_MATRIX matrix);

        /// <summary>
        /// page_index is zero-based. The handle is used with FPDF_ContinueLoadPage.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_StartLoadPage")]
        private static extern IntPtr FPDF_StartLoadPage_native(IntPtr document, int page_index);

        /// <summary>
        /// pause is marshalled as a pointer to its fields. The int result is returned unchanged.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_ContinueLoadPage")]
        private static extern int FPDF_ContinueLoadPage_native(IntPtr page, IFSDK_PAUSE pause);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDF_IsOwnerPasswordIsUsed")]
        private static extern bool FPDF_IsOwnerPasswordIsUsed_native(IntPtr document);

        /// <summary>
        /// The arrays are pinned and passed without lengths, so their sizes must agree with the
        /// counts. Under PDF's rule for function dictionaries, domain holds a minimum and a maximum
        /// per input, so two inputs need four floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_CreateSampled")]
        private static extern IntPtr FPDFFunction_CreateSampled_native(int numOfInputs, int numOfOutputs, float[] domain, float[] range, int[] numOfSamples, int bitsPerSample, float[] encode, float[] decode, byte[] sampleTable, int order);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetCharSpacing")]
        private static extern float FPDFTextObj_GetCharSpacing_native(IntPtr textObject);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_SetCharSpacing")]
        private static extern void FPDFTextObj_SetCharSpacing_native(IntPtr textObject, float charSpacing);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetWordSpacing")]
        private static extern float FPDFTextObj_GetWordSpacing_native(IntPtr textObject);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_SetWordSpacing")]
        private static extern void FPDFTextObj_SetWordSpacing_native(IntPtr textObject, float wordSpacing);

        /// <summary>
        /// charCode selects the character, and the width comes back through the out float.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetCharWidth")]
        private static extern void FPDFTextObj_GetCharWidth_native(IntPtr textObject, int charCode, out float width);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetSpaceCharWidth")]
        private static extern void FPDFTextObj_GetSpaceCharWidth_native(IntPtr textObject, out float width);

        /// <summary>
        /// The matrix comes last and is passed as a pointer. A null FS_MATRIX is passed as a null
        /// pointer.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetCharRect")]
        private static extern void FPDFTextObj_GetCharRect_native(IntPtr textObject, int index, out float left, out float bottom, out float right, out float top, FS_MATRIX matrix);

        /// <summary>
        /// posArray is pinned and passed without a length, so the caller must size it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_CalcCharPos")]
        private static extern void FPDFTextObj_CalcCharPos_native(IntPtr textObject, float[] posArray);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_RecalcPositionData")]
        private static extern void FPDFTextObj_RecalcPositionData_native(IntPtr textObject);

        /// <summary>
        /// font is passed through as a raw handle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_SetFont")]
        private static extern void FPDFTextObj_SetFont_native(IntPtr textObject, IntPtr font);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetPos")]
        private static extern void FPDFTextObj_GetPos_native(IntPtr textObject, out float x, out float y);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_SetPosition")]
        private static extern void FPDFTextObj_SetPosition_native(IntPtr textObject, float x, float y);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFont_GetFontType")]
        private static extern FontTypes FPDFFont_GetFontType_native(IntPtr font);

        /// <summary>
        /// unicode is an unsigned value. The int result is returned unchanged.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFont_AddToCMap")]
        private static extern int FPDFFont_AddToCMap_native(IntPtr font, uint unicode);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFont_AddToWidths")]
        private static extern void FPDFFont_AddToWidths_native(IntPtr font, int charCode);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFont_UnicodeFromCharCode")]
        private static extern char FPDFFont_UnicodeFromCharCode_native(IntPtr font, int charCode);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetTextKnockoutFlag")]
        private static extern void FPDFPageObj_SetTextKnockoutFlag_native(IntPtr page_obj, bool flag);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetStrokeOverprintFlag")]
        private static extern void FPDFPageObj_GetStrokeOverprintFlag_native(IntPtr page_obj, out bool value);

        /// <summary>
        /// flag is marshalled as a 4-byte boolean.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetStrokeOverprintFlag")]
        private static extern void FPDFPageObj_SetStrokeOverprintFlag_native(IntPtr page_obj, bool flag);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetFillOverprintFlag")]
        private static extern void FPDFPageObj_GetFillOverprintFlag_native(IntPtr page_obj, out bool value);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetFillOverprintFlag")]
        private static extern void FPDFPageObj_SetFillOverprintFlag_native(IntPtr page_obj, bool flag);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetSoftMask")]
        private static extern IntPtr FPDFPageObj_GetSoftMask_native(IntPtr page_obj);

        /// <summary>
        /// softMask is passed through as a raw handle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetSoftMask")]
        private static extern void FPDFPageObj_SetSoftMask_native(IntPtr page_obj, IntPtr softMask);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPattern_SetForceClear")]
        private static extern void FPDFPattern_SetForceClear_native(IntPtr pattern, bool bForceClear);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPattern_GetPatternType")]
        private static extern PatternTypes FPDFPattern_GetPatternType_native(IntPtr pattern);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPattern_GetPatternObj")]
        private static extern IntPtr FPDFPattern_GetPatternObj_native(IntPtr pattern);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPattern_GetDocument")]
        private static extern IntPtr FPDFPattern_GetDocument_native(IntPtr pattern);

        /// <summary>
        /// The six values come back through out floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPattern_GetParentMatrix")]
        private static extern void FPDFPattern_GetParentMatrix_native(IntPtr pattern, out float a, out float b, out float c, out float d, out float e, out float f);

        /// <summary>
        /// Same six out floats as the parent-matrix getter.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPattern_GetPattern2FormMatrix")]
        private static extern void FPDFPattern_GetPattern2FormMatrix_native(IntPtr pattern, out float a, out float b, out float c, out float d, out float e, out float f);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingObj_CalcBoundingBox")]
        private static extern void FPDFShadingObj_CalcBoundingBox_native(IntPtr shadingObject);

        /// <summary>
        /// The six values come back through out floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingObj_GetMatrix")]
        private static extern void FPDFShadingObj_GetMatrix_native(IntPtr shading_obj, out float a, out float b, out float c, out float d, out float e, out float f);

        /// <summary>
        /// The six values are passed as floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingObj_SetMatrix")]
        private static extern void FPDFShadingObj_SetMatrix_native(IntPtr shading_obj, float a, float b, float c, float d, float e, float f);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingObj_GetShaddingPattern")]
        private static extern IntPtr FPDFShadingObj_GetShaddingPattern_native(IntPtr shading_obj);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingObj_SetShaddingPattern")]
        private static extern void FPDFShadingObj_SetShaddingPattern_native(IntPtr shading_obj, IntPtr shading_pattern);

        /// <summary>
        /// pMatrix may be null, which is passed as a null pointer. The shading type is passed as
        /// its enum value.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_Create")]
        private static extern IntPtr FPDFShadingPattern_Create_native(IntPtr document, ShadingTypes shadingType, FS_MATRIX pMatrix);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_Delete")]
        private static extern void FPDFShadingPattern_Delete_native(IntPtr shadding_pattern);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetShadingType")]
        private static extern ShadingTypes FPDFShadingPattern_GetShadingType_native(IntPtr shadding_pattern);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetShadingObj")]
        private static extern IntPtr FPDFShadingPattern_GetShadingObj_native(IntPtr shadding_pattern);

        /// <summary>
        /// Returns the colour space as a raw int, while the setter below takes ColorTypes.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetColorSpace")]
        private static extern int FPDFShadingPattern_GetColorSpace_native(IntPtr shadding_pattern);

        /// <summary>
        /// colorSpace is marshalled as its underlying int.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_SetColorSpace")]
        private static extern int FPDFShadingPattern_SetColorSpace_native(IntPtr shadding_pattern, ColorTypes colorSpace);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetBackground")]
        private static extern int FPDFShadingPattern_GetBackground_native(IntPtr shadding_pattern);

        /// <summary>
        /// argb is a packed int, so colours with alpha 0x80 or higher are negative, as with the
        /// page-object colour adapters.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_SetBackground")]
        private static extern void FPDFShadingPattern_SetBackground_native(IntPtr shadding_pattern, int argb);

        /// <summary>
        /// The bounds come back in left, top, right, bottom order.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetBoundingBox")]
        private static extern void FPDFShadingPattern_GetBoundingBox_native(IntPtr shadding_pattern, out float left, out float top, out float right, out float bottom);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_SetBoundingBox")]
        private static extern bool FPDFShadingPattern_SetBoundingBox_native(IntPtr shadding_pattern, float left, float top, float right, float bottom);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetAntiAlias")]
        private static extern bool FPDFShadingPattern_GetAntiAlias_native(IntPtr shadding_pattern);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_SetAntiAlias")]
        private static extern bool FPDFShadingPattern_SetAntiAlias_native(IntPtr shadding_pattern, bool bAntiAlias);

        /// <summary>
        /// count is the number of slots in values, which the caller allocates.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetDomain")]
        private static extern int FPDFShadingPattern_GetDomain_native(IntPtr shadding_pattern, int count, float[] values);

        /// <summary>
        /// domain is pinned, with arg1 passed next to it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_SetDomain")]
        private static extern bool FPDFShadingPattern_SetDomain_native(IntPtr shadding_pattern, int arg1, float[] domain);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetMatrix")]
        private static extern void FPDFShadingPattern_GetMatrix_native(IntPtr shadding_pattern, out float a, out float b, out float c, out float d, out float e, out float f);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_SetMatrix")]
        private static extern bool FPDFShadingPattern_SetMatrix_native(IntPtr shadding_pattern, float a, float b, float c, float d, float e, float f);

        /// <summary>
        /// The two axis endpoints come back through four out floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetAxisCoords")]
        private static extern bool FPDFShadingPattern_GetAxisCoords_native(IntPtr shadding_pattern, out float x0, out float y0, out float x1, out float y1);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_SetAxisCoords")]
        private static extern bool FPDFShadingPattern_SetAxisCoords_native(IntPtr shadding_pattern, float x0, float y0, float x1, float y1);

        /// <summary>
        /// Two centres and their radii come back through six out floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetRadialCoords")]
        private static extern bool FPDFShadingPattern_GetRadialCoords_native(IntPtr shadding_pattern, out float x0, out float y0, out float r0, out float x1, out float y1, out float r1);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_SetRadialCoords")]
        private static extern bool FPDFShadingPattern_SetRadialCoords_native(IntPtr shadding_pattern, float x0, float y0, float r0, float x1, float y1, float r1);

        /// <summary>
        /// Both extend flags come back as 4-byte booleans.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetExtend")]
        private static extern void FPDFShadingPattern_GetExtend_native(IntPtr shadding_pattern, out bool isExtendAtStart, out bool isExtendAtEnd);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_SetExtend")]
        private static extern bool FPDFShadingPattern_SetExtend_native(IntPtr shadding_pattern, bool isExtendAtStart, bool isExtendAtEnd);

        /// <summary>
        /// functions is an IntPtr array with count slots that the caller allocates. The native side
        /// writes handles into it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_GetFunctions")]
        private static extern int FPDFShadingPattern_GetFunctions_native(IntPtr shadding_pattern, int count, IntPtr[] functions);

        /// <summary>
        /// functions is pinned and passed with arg1 next to it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFShadingPattern_SetFunctions")]
        private static extern bool FPDFShadingPattern_SetFunctions_native(IntPtr shadding_pattern, int arg1, IntPtr[] functions);

        /// <summary>
        /// The IntPtr buffers must be unmanaged memory allocated by the caller. fontNameLen goes by
        /// ref so the native side can rewrite it, and each has_* flag comes back as a 4-byte
        /// boolean.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTOOLS_ParseDefaultAppearance")]
        private static extern bool FPDFTOOLS_ParseDefaultAppearance_native(string defaultAppearance, out bool has_strokeColor, out int strokeColorLength, IntPtr pStrokeColor, out bool has_fillColor, out int fillColorLength, IntPtr pFillColor, out bool has_font, IntPtr fontNamePtr, ref int fontNameLen, out float fontSize, out bool has_textMatrix, IntPtr pMatrix);

        /// <summary>
        /// Both byte arrays are pinned. format, chanels, rate and bps come back through out
        /// parameters.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTOOLS_GetWaveData")]
        private static extern int FPDFTOOLS_GetWaveData_native(int arg0, byte[] waveData, int retSize, byte[] pcmData, out SoundEncodingFormats format, out int chanels, out int rate, out int bps);

        /// <summary>
        /// ret goes by ref, so the native side can store a pointer in it. references is pinned.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTOOLS_GetAnnotsWithoutAP")]
        private static extern int FPDFTOOLS_GetAnnotsWithoutAP_native(IntPtr page, ref IntPtr ret, uint[] references);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_GetFocusAnnot")]
        private static extern IntPtr FORM_GetFocusAnnot_native(IntPtr form_handle);

        /// <summary>
        /// flags is passed as an int, after the page and annotation handles.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FORM_SetFocusAnnot")]
        private static extern void FORM_SetFocusAnnot_native(IntPtr form_handle, IntPtr page, IntPtr annot, int flags);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_GetInlineDict")]
        private static extern IntPtr FPDFImageObj_GetInlineDict_native(IntPtr image_obj);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_IsInline")]
        private static extern bool FPDFImageObj_IsInline_native(IntPtr image_obj);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_LoadFromStream")]
        private static extern bool FPDFImageObj_LoadFromStream_native(IntPtr image_obj, IntPtr stream, bool bInline);

        /// <summary>
        /// imageData is pinned and passed with arg2 next to it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_SetJpegImage")]
        private static extern bool FPDFImageObj_SetJpegImage_native(IntPtr image_obj, byte[] imageData, int arg2);

        /// <summary>
        /// The pixel width and height come back through out ints.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_GetPixelSize")]
        private static extern bool FPDFImageObj_GetPixelSize_native(IntPtr image_obj, out int width, out int height);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_GetPaletteSize")]
        private static extern int FFPDFBitmap_GetPaletteSize_native(IntPtr bitmap);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_GetPalette")]
        private static extern IntPtr FFPDFBitmap_GetPalette_native(IntPtr bitmap);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_GetBPP")]
        private static extern int FFPDFBitmap_GetBPP_native(IntPtr bitmap);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_IsAlphaMask")]
        private static extern bool FFPDFBitmap_IsAlphaMask_native(IntPtr bitmap);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_HasAlpha")]
        private static extern bool FFPDFBitmap_HasAlpha_native(IntPtr bitmap);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_IsOpaqueImage")]
        private static extern bool FFPDFBitmap_IsOpaqueImage_native(IntPtr bitmap);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_IsCmykImage")]
        private static extern bool FFPDFBitmap_IsCmykImage_native(IntPtr bitmap);

        /// <summary>
        /// index selects the palette entry, which is returned as an int.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_GetPaletteEntry")]
        private static extern int FFPDFBitmap_GetPaletteEntry_native(IntPtr bitmap, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_SetPaletteEntry")]
        private static extern void FFPDFBitmap_SetPaletteEntry_native(IntPtr bitmap, int index, int color);

        /// <summary>
        /// palette is pinned, with arg2 passed next to it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_CopyPalette")]
        private static extern void FFPDFBitmap_CopyPalette_native(IntPtr bitmap, int[] palette, int arg2);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_Clone")]
        private static extern IntPtr FFPDFBitmap_Clone_native(IntPtr bitmap, FX_RECT clip);

        /// <summary>
        /// The format is passed as its BitmapFormats value.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_CloneConvert")]
        private static extern IntPtr FFPDFBitmap_CloneConvert_native(IntPtr bitmap, BitmapFormats format);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_StretchTo")]
        private static extern IntPtr FFPDFBitmap_StretchTo_native(IntPtr bitmap, int width, int height, ImageInterpolation flags, FX_RECT clip);

        /// <summary>
        /// left and top go by ref, so the native side can rewrite them. The matrix is marshalled as
        /// a pointer to its fields.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_TransformTo")]
        private static extern IntPtr FFPDFBitmap_TransformTo_native(IntPtr bitmap, FS_MATRIX matrix, ref int left, ref int top, ImageInterpolation flags, FX_RECT pClip);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_GetAlphaMask")]
        private static extern IntPtr FFPDFBitmap_GetAlphaMask_native(IntPtr bitmap, FX_RECT pClip);

        /// <summary>
        /// bXFlip and bYFlip are each marshalled as 4-byte booleans.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_SwapXY")]
        private static extern IntPtr FFPDFBitmap_SwapXY_native(IntPtr bitmap, bool bXFlip, bool bYFlip, FX_RECT pClip);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_FlipImage")]
        private static extern IntPtr FFPDFBitmap_FlipImage_native(IntPtr bitmap, bool bXFlip, bool bYFlip);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FFPDFBitmap_CopyAlphaMask")]
        private static extern bool FFPDFBitmap_CopyAlphaMask_native(IntPtr bitmap, IntPtr mask, FX_RECT pClip);

        /// <summary>
        /// The target format is passed as its BitmapFormats value.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_ConvertFormat")]
        private static extern bool FPDFBitmap_ConvertFormat_native(IntPtr bitmap, BitmapFormats format);

        /// <summary>
        /// color is an unsigned 32-bit value, so 0xFFFFFFFF fits without a cast, unlike the int
        /// colour of FPDFBitmap_FillRect.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_Clear")]
        private static extern void FPDFBitmap_Clear_native(IntPtr bitmap, uint color);

        /// <summary>
        /// Returns the pixel as an unsigned 32-bit value.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_GetPixel")]
        private static extern uint FPDFBitmap_GetPixel_native(IntPtr bitmap, int x, int y);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_SetPixel")]
        private static extern void FPDFBitmap_SetPixel_native(IntPtr bitmap, int x, int y, uint color);

        /// <summary>
        /// Channel-copy form: it takes a second bitmap and a source channel.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_LoadChannel")]
        private static extern bool FPDFBitmap_LoadChannel_native(IntPtr dstBitmap, BitmapChannels dstChannel, IntPtr srcBitmap, BitmapChannels srcChannel);

        /// <summary>
        /// Same export bound with a constant int in place of the source bitmap. Overload resolution
        /// on the third argument's type picks between the two.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_LoadChannel")]
        private static extern bool FPDFBitmap_LoadChannel_native(IntPtr bitmap, BitmapChannels channel, int value);

        /// <summary>
        /// Int multiplier form.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_MultiplyAlpha")]
        private static extern bool FPDFBitmap_MultiplyAlpha_native(IntPtr bitmap, int multiplier);

        /// <summary>
        /// Same export bound with an alpha-mask handle. Passing an IntPtr selects this overload.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_MultiplyAlpha")]
        private static extern bool FPDFBitmap_MultiplyAlpha_native(IntPtr bitmap, IntPtr alphaMask);

        /// <summary>
        /// Copies a width by height area from pSrcBitmap at src_left, src_top into this bitmap at
        /// dest_left, dest_top.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_TransferBitmap")]
        private static extern bool FPDFBitmap_TransferBitmap_native(IntPtr bitmap, int dest_left, int dest_top, int width, int height, IntPtr pSrcBitmap, int src_left, int src_top);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_TransferMask")]
        private static extern bool FPDFBitmap_TransferMask_native(IntPtr bitmap, int dest_left, int dest_top, int width, int height, IntPtr pBitmapMask, uint color, int src_left, int src_top, int alpha_flag);

        /// <summary>
        /// blend_type is marshalled as its BlendTypes value. bRgbByteOrder is a 4-byte boolean.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_CompositeBitmap")]
        private static extern bool FPDFBitmap_CompositeBitmap_native(IntPtr bitmap, int dest_left, int dest_top, int width, int height, IntPtr pSrcBitmap, int src_left, int src_top, BlendTypes blend_type, FX_RECT pClipRgn, bool bRgbByteOrder);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_CompositeMask")]
        private static extern bool FPDFBitmap_CompositeMask_native(IntPtr bitmap, int dest_left, int dest_top, int width, int height, IntPtr pMaskBitmap, uint color, int src_left, int src_top, BlendTypes blend_type, FX_RECT pClipRgn, bool bRgbByteOrder, int alpha_flag);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_CompositeRect")]
        private static extern bool FPDFBitmap_CompositeRect_native(IntPtr bitmap, int dest_left, int dest_top, int width, int height, uint color, int alpha_flag);

        /// <summary>
        /// Both colours are unsigned 32-bit values.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_ConvertColorScale")]
        private static extern bool FPDFBitmap_ConvertColorScale_native(IntPtr bitmap, uint forecolor, uint backcolor);

        /// <summary>
        /// pPalette is pinned, with arg2 passed next to it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFBitmap_DitherFS")]
        private static extern bool FPDFBitmap_DitherFS_native(IntPtr bitmap, uint[] pPalette, int arg2, FX_RECT pRect);

        /// <summary>
        /// Byte-array form. data goes as a pointer to its first element, with no length.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_SetText")]
        private static extern void FPDFTextObj_SetText_native(IntPtr textObject, byte[] data);

        /// <summary>
        /// Same export bound with a character count, a code array and kernings. The argument types
        /// decide which overload is used.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_SetText")]
        private static extern void FPDFTextObj_SetText_native(IntPtr textObject, int countChars, int[] chars, float[] kernings);

        /// <summary>
        /// text is marshalled as a narrow C string.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_SetTextUnicode")]
        private static extern void FPDFTextObj_SetTextUnicode_native(IntPtr textObject, string text);

        /// <summary>
        /// Same buffer-and-length shape as the other text getters.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetTextUnicode")]
        private static extern int FPDFTextObj_GetTextUnicode_native(IntPtr textObject, byte[] buffer, int nText);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_CountItems")]
        private static extern int FPDFTextObj_CountItems_native(IntPtr textObject);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_CountChars")]
        private static extern int FPDFTextObj_CountChars_native(IntPtr textObject);

        /// <summary>
        /// The char code and its origin come back through out parameters.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetItemInfo")]
        private static extern void FPDFTextObj_GetItemInfo_native(IntPtr textObject, int index, out int charCode, out float originX, out float originY);

        /// <summary>
        /// Form that returns the kerning.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetCharInfo")]
        private static extern void FPDFTextObj_GetCharInfo_native(IntPtr textObject, int index, out int charCode, out float kerning);

        /// <summary>
        /// Same export bound with origin outputs. A call with three out floats after charCode binds
        /// here.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetCharInfo")]
        private static extern void FPDFTextObj_GetCharInfo_native(IntPtr textObject, int index, out int charCode, out float originX, out float originY);

        /// <summary>
        /// The six values come back through out floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_GetTextMatrix")]
        private static extern void FPDFTextObj_GetTextMatrix_native(IntPtr textObject, out float a, out float b, out float c, out float d, out float e, out float f);

        /// <summary>
        /// The six values are passed as floats.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_SetTextMatrix")]
        private static extern void FPDFTextObj_SetTextMatrix_native(IntPtr textObject, float a, float b, float c, float d, float e, float f);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFTextObj_SetEmpty")]
        private static extern void FPDFTextObj_SetEmpty_native(IntPtr textObject);

        /// <summary>
        /// valuesAt0 and valuesAt1 are pinned without lengths. Under PDF's function rules, each
        /// holds one value per output.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_CreateExp")]
        private static extern IntPtr FPDFFunction_CreateExp_native(int numOfInputs, int numOfOutputs, float[] domain, float[] range, float[] valuesAt0, float[] valuesAt1, float exponent);

        /// <summary>
        /// functions is pinned as an array of handles. encode and bounds are pinned without
        /// lengths.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_CreateStitch")]
        private static extern IntPtr FPDFFunction_CreateStitch_native(IntPtr document, int numOfOutputs, float[] domain, float[] range, IntPtr[] functions, byte arg5, float[] encode, float[] bounds);

        /// <summary>
        /// psProg is pinned, with arg5 passed next to it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_CreatePS")]
        private static extern IntPtr FPDFFunction_CreatePS_native(int numOfInputs, int numOfOutputs, float[] domain, float[] range, byte[] psProg, int arg5);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_OpenHandle")]
        private static extern IntPtr FPDFFunction_OpenHandle_native(IntPtr obj);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_GetObject")]
        private static extern IntPtr FPDFFunction_GetObject_native(IntPtr function);

        /// <summary>
        /// Releases a function handle from FPDFFunction_OpenHandle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_CloseHandle")]
        private static extern void FPDFFunction_CloseHandle_native(IntPtr function);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_GetCountInput")]
        private static extern int FPDFFunction_GetCountInput_native(IntPtr function);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_GetCountOutput")]
        private static extern int FPDFFunction_GetCountOutput_native(IntPtr function);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_GetType")]
        private static extern int FPDFFunction_GetType_native(IntPtr function);

        /// <summary>
        /// count is the number of slots in result, which the caller allocates.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_GetDomainArray")]
        private static extern int FPDFFunction_GetDomainArray_native(IntPtr function, int count, float[] result);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunction_GetRangeArray")]
        private static extern int FPDFFunction_GetRangeArray_native(IntPtr function, int count, float[] result);

        /// <summary>
        /// The exponent comes back through the out float. The bool result says whether it was read.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionExp_GetExponent")]
        private static extern bool FPDFFunctionExp_GetExponent_native(IntPtr function, out float exp);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionExp_GetValuesArray0")]
        private static extern int FPDFFunctionExp_GetValuesArray0_native(IntPtr function, int count, float[] result);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionExp_GetValuesArray1")]
        private static extern int FPDFFunctionExp_GetValuesArray1_native(IntPtr function, int count, float[] result);

        /// <summary>
        /// result is an int array that the caller sizes to count.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionSampled_GetNumOfSamlesArray")]
        private static extern int FPDFFunctionSampled_GetNumOfSamlesArray_native(IntPtr function, int count, int[] result);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionSampled_GetEncodeArray")]
        private static extern int FPDFFunctionSampled_GetEncodeArray_native(IntPtr function, int count, float[] result);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionSampled_GetDecodeArray")]
        private static extern int FPDFFunctionSampled_GetDecodeArray_native(IntPtr function, int count, float[] result);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionSampled_GetBitsPerSample")]
        private static extern int FPDFFunctionSampled_GetBitsPerSample_native(IntPtr function);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionSampled_GetOrder")]
        private static extern int FPDFFunctionSampled_GetOrder_native(IntPtr function);

        /// <summary>
        /// result is a byte array that the caller sizes to count.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionSampled_GetSamplesTable")]
        private static extern int FPDFFunctionSampled_GetSamplesTable_native(IntPtr function, int count, byte[] result);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionStitch_GetBoundsArray")]
        private static extern int FPDFFunctionStitch_GetBoundsArray_native(IntPtr function, int count, float[] result);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionStitch_GetEncodeArray")]
        private static extern int FPDFFunctionStitch_GetEncodeArray_native(IntPtr function, int count, float[] result);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionStitch_GetFunctionsCount")]
        private static extern int FPDFFunctionStitch_GetFunctionsCount_native(IntPtr function);

        /// <summary>
        /// index is below the count from FPDFFunctionStitch_GetFunctionsCount.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionStitch_GetFunctionAt")]
        private static extern IntPtr FPDFFunctionStitch_GetFunctionAt_native(IntPtr function, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFFunctionPs_GetProg")]
        private static extern int FPDFFunctionPs_GetProg_native(IntPtr function, int count, byte[] result);

        /// <summary>
        /// The type is passed as its PageObjectTypes value.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_Create")]
        private static extern IntPtr FPDFPageObj_Create_native(PageObjectTypes type);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_Release")]
        private static extern void FPDFPageObj_Release_native(IntPtr handle);

        /// <summary>
        /// Returns the clone as a new raw handle.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_Clone")]
        private static extern IntPtr FPDFPageObj_Clone_native(IntPtr srcPage_obj);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_RemoveClipPath")]
        private static extern void FPDFPageObj_RemoveClipPath_native(IntPtr page_obj);

        /// <summary>
        /// The fill type is passed as its FillModes value. bAutoMerge is a 4-byte boolean.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_AppendClipPath")]
        private static extern void FPDFPageObj_AppendClipPath_native(IntPtr page_obj, IntPtr path, FillModes type, bool bAutoMerge);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_CopyClipPath")]
        private static extern void FPDFPageObj_CopyClipPath_native(IntPtr dstPageObject, IntPtr srcPageObject);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_DeleteLastMark")]
        private static extern void FPDFPageObj_DeleteLastMark_native(IntPtr page_object);

        /// <summary>
        /// sb is a byte buffer with nameLen passed next to it.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetMarkName")]
        private static extern int FPDFPageObj_GetMarkName_native(IntPtr page_object, int index, byte[] sb, int nameLen);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetMarkParamType")]
        private static extern int FPDFPageObj_GetMarkParamType_native(IntPtr page_object, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_GetMarkParam")]
        private static extern IntPtr FPDFPageObj_GetMarkParam_native(IntPtr page_object, int index);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_MarkHasMCID")]
        private static extern bool FPDFPageObj_MarkHasMCID_native(IntPtr page_object, int index);

        /// <summary>
        /// tag is marshalled as a narrow C string.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetMarkName")]
        private static extern void FPDFPageObj_SetMarkName_native(IntPtr page_object, int index, string tag);

        /// <summary>
        /// dictionary is passed through as a raw pointer.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_SetMarkParam")]
        private static extern void FPDFPageObj_SetMarkParam_native(IntPtr page_object, int index, int arg2, IntPtr dictionary);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFPageObj_NewImgeObj")]
        private static extern IntPtr FPDFPageObj_NewImgeObj_native(IntPtr document);

        /// <summary>
        /// The six values come back as doubles through out parameters.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_GetMatrix")]
        private static extern void FPDFImageObj_GetMatrix_native(IntPtr image_object, out double a, out double b, out double c, out double d, out double e, out double f);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_GetCloneBitmap")]
        private static extern IntPtr FPDFImageObj_GetCloneBitmap_native(IntPtr image_object);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_CalcBoundingBox")]
        private static extern void FPDFImageObj_CalcBoundingBox_native(IntPtr image_obj);

        /// <summary>
        /// image_obj and page are passed through as raw handles.
        /// </summary>
        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_GenerateStream")]
        private static extern IntPtr FPDFImageObj_GenerateStream_native(IntPtr image_obj, IntPtr page);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_GetStream")]
        private static extern IntPtr FPDFImageObj_GetStream_native(IntPtr image_obj);

        [DllImport("pdfium", CallingConvention = CallingConvention.Cdecl, EntryPoint = "FPDFImageObj_GetOC")]
        private static extern IntPtr FPDFImageObj_GetOC_native(IntPtr image_obj);

        #endregion
    }
}
