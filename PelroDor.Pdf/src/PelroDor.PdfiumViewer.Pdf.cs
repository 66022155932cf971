using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;

using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.Exceptions;

namespace PelroDor.Pdf {
  /// <summary>
  /// Represents native methods of FPDF library.
  /// </summary>
  public static partial class Pdfium
  {
    /// <summary>
    /// This method can be invoked to execute the /OpenAction action, if 
    /// exists. A conforming FPDF app supports interactive form on XFA 
    /// format, should call this before <see cref="Invoke({System.IntPtr, DocumentActionTypes})"/>, 
    /// and should only call this in the case where <see cref="IsXFA(System.IntPtr)"/>
    /// returns <see langword="true"/>.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="aatype">
    /// The type of action, see <see cref="DocumentActionTypes"/>.
    /// </param>
    [HandleProcessCorruptedStateExceptions]
    public static void FORM_DoDocumentAAction(IntPtr form_handle, DocumentActionTypes aatype)
    {
      // Every entry point takes the same lock, so only one native call into the engine runs at a
      // time.
      using(Lock.SyncMT)
      {
        try
        {
          // The enum is passed to the native side as its integer value, so the enum values must
          // match the engine's action codes.
          FORM_DoDocumentAAction_native(form_handle, (int)aatype);
        }
        catch(AccessViolationException ex)
        {
          // Access violations are caught only because the method carries
          // HandleProcessCorruptedStateExceptions; they are rethrown as FatalErrorException with
          // the original as the inner exception.
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method execute the page object action.
    /// A conforming FPDF app supports interactive form on XFA 
    /// format, should call this before <see cref="Invoke({System.IntPtr, DocumentActionTypes})"/>, 
    /// and should only call this in the case where <see cref="IsXFA(System.IntPtr)"/>
    /// returns <see langword="true"/>.
    /// </summary>
    /// <param name="page">Handle to the loaded page.</param>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="aatype">Type of action.</param>
    /// <remarks>
    /// This method can be invoked to execute the /OpenAction action, if 
    /// exists. A conforming FPDF app supports interactive form on XFA 
    /// format, should call this before <see cref="Invoke({System.IntPtr, DocumentActionTypes})"/>, 
    /// and should only call this in the case where <see cref="IsXFA(System.IntPtr)"/>
    /// returns <see langword="true"/>.
    /// </remarks>
    [HandleProcessCorruptedStateExceptions]
    public static void FORM_DoPageAAction(IntPtr page, IntPtr form_handle, PageActionTypes aatype)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FORM_DoPageAAction_native(page, form_handle, (int)aatype);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method is called when a mouse is moved within a page.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="page">Handle to the page.</param>
    /// <param name="modifier">Mouse modifier.</param>
    /// <param name="page_x">X position in PDF "user space".</param>
    /// <param name="page_y">Y position in PDF "user space".</param>
    [HandleProcessCorruptedStateExceptions]
    public static bool FORM_OnMouseMove(IntPtr form_handle, IntPtr page, int modifier, Double page_x, Double page_y)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FORM_OnMouseMove_native(form_handle, page, modifier, page_x, page_y);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method is called when a mouse left button pressed within a page.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="page">Handle to the page.</param>
    /// <param name="modifier">Mouse modifier.</param>
    /// <param name="page_x">X position in PDF "user space".</param>
    /// <param name="page_y">Y position in PDF "user space".</param>
    [HandleProcessCorruptedStateExceptions]
    public static bool FORM_OnLButtonDown(IntPtr form_handle, IntPtr page, int modifier, double page_x, double page_y)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FORM_OnLButtonDown_native(form_handle, page, modifier, page_x, page_y);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method is called when a mouse left button is released 
    /// within a page.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="page">Handle to the page.</param>
    /// <param name="modifier">Mouse modifier.</param>
    /// <param name="page_x">X position in PDF "user space".</param>
    /// <param name="page_y">Y position in PDF "user space".</param>
    [HandleProcessCorruptedStateExceptions]
    public static bool FORM_OnLButtonUp(IntPtr form_handle, IntPtr page, int modifier, double page_x, double page_y)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FORM_OnLButtonUp_native(form_handle, page, modifier, page_x, page_y);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method is called when a key is pressed.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="page">Handle to the page.</param>
    /// <param name="keyCode">
    /// The virtual-key code of the given key (see <see cref="FWL_VKEYCODE"/>).
    /// </param>
    /// <param name="modifier">
    /// Mouse or keyboard modifier (see <see cref="KeyboardModifiers"/> 
    /// and <see cref="MouseFlags"/> enum).
    /// </param>
    [HandleProcessCorruptedStateExceptions]
    public static bool FORM_OnKeyDown(IntPtr form_handle, IntPtr page, FWL_VKEYCODE keyCode, KeyboardModifiers modifier)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FORM_OnKeyDown_native(form_handle, page, (int)keyCode, (int)modifier);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method is called when a key is released.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="page">Handle to the page.</param>
    /// <param name="keyCode">
    /// The virtual-key code of the given key (see <see cref="FWL_VKEYCODE"/>).
    /// </param>
    /// <param name="modifier">
    /// Mouse or keyboard modifier (see <see cref="KeyboardModifiers"/> 
    /// and <see cref="MouseFlags"/> enum).
    /// </param>
    [HandleProcessCorruptedStateExceptions]
    public static bool FORM_OnKeyUp(IntPtr form_handle, IntPtr page, FWL_VKEYCODE keyCode, KeyboardModifiers modifier)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FORM_OnKeyUp_native(form_handle, page, (int)keyCode, (int)modifier);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method is called when a char key is pressed.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="page">Handle to the page.</param>
    /// <param name="nChar">The character code value itself.</param>
    /// <param name="modifier">
    /// Mouse or keyboard modifier (see <see cref="KeyboardModifiers"/> 
    /// and <see cref="MouseFlags"/> enum).
    /// </param>
    [HandleProcessCorruptedStateExceptions]
    public static bool FORM_OnChar(IntPtr form_handle, IntPtr page, int nChar, KeyboardModifiers modifier)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FORM_OnChar_native(form_handle, page, nChar, (int)modifier);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method can be called to set keyboard focus to none of the fields.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <returns>Is <see langword="true"/> if the function is successful, <see langword="false"/> otherwise.</returns>
    [HandleProcessCorruptedStateExceptions]
    public static bool FORM_ForceToKillFocus(IntPtr form_handle)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FORM_ForceToKillFocus_native(form_handle);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This function is called to detect what type of interactive form field 
    /// a given point is in.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="page">Handle to the page.</param>
    /// <param name="page_x">X position in PDF "user space".</param>
    /// <param name="page_y">Y position in PDF "user space".</param>
    /// <returns>Type of interactive form field.</returns>
    [HandleProcessCorruptedStateExceptions]
    public static FormFieldTypes FPDPage_HasFormFieldAtPoint(IntPtr form_handle, IntPtr page, double page_x, double page_y)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // The native integer is cast straight to the enum; a value with no named member still
          // comes through as an unnamed value.
          return (FormFieldTypes)FPDPage_HasFormFieldAtPoint_native(form_handle, page, page_x, page_y);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method set the highlight color of interactive form fields.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="field_type">Type of interactive form field. </param>
    /// <param name="color">Highliht color.</param>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDF_SetFormFieldHighlightColor(IntPtr form_handle, FormFieldTypes field_type, int color)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // The caller supplies the color as 0xAARRGGBB; the native side takes the red and blue
          // bytes swapped, so the value is split into channels and reassembled as 0xAABBGGRR.
          // Example: 0x80FF0000 (half-transparent red) becomes 0x800000FF.
          byte a = (byte)(color >> 24);
          byte r = (byte)(color >> 16);
          byte g = (byte)(color >> 8);
          byte b = (byte)(color >> 0);
          // Alpha and green keep their positions; only red and blue trade places. The shifts of
          // the byte casts keep any sign bits of the input from leaking into other channels.
          int c = (a << 24) | (b << 16) | (g << 8) | (r << 0);
          FPDF_SetFormFieldHighlightColor_native(form_handle, (int)field_type, c);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method set the transparency of the form field highlight color.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="alpha">
    /// The transparency of the form field highlight color (between 0-255).
    /// </param>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDF_SetFormFieldHighlightAlpha(IntPtr form_handle, byte alpha)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDF_SetFormFieldHighlightAlpha_native(form_handle, alpha);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method removes the form field highlight color in the document.
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDF_RemoveFormFieldHighlight(IntPtr form_handle)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDF_RemoveFormFieldHighlight_native(form_handle);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method render FormFields and popup window on a page to a device 
    /// independent bitmap. 
    /// </summary>
    /// <param name="form_handle">
    /// Interactive form handle returned by 
    /// <see cref="InitFormFillEnvironment(System.IntPtr)"/>.
    /// </param>
    /// <param name="bitmap">Handle of the bitmap.</param>
    /// <param name="page">Handle of the page.</param>
    /// <param name="start_x">Left pixel position of the display area in the 
    /// device coordinates.</param>
    /// <param name="start_y">Top pixel position of the display area in the 
    /// device coordinates.</param>
    /// <param name="size_x">Horizontal size (in pixels) for displaying the 
    /// page.</param>
    /// <param name="size_y">Vertical size (in pixels) for displaying the 
    /// page.</param>
    /// <param name="rotate">Page orientation: <see cref="PageRotate.Normal"/> 
    /// (rotated 0 degrees), <see cref="PageRotate.Rotated90"/> (rotated 90 
    /// degrees clockwise), <see cref="PageRotate.Rotated180_Clockwise"/> 
    /// (rotated 180 degrees), <see cref="PageRotate.Rotated90_Counter"/> 
    /// (rotated 90 degrees counter-clockwise).</param>
    /// <param name="flags">0 for normal display, or combination of 
    /// <see cref="RenderFlags"/> constants.</param>
    /// <remarks>
    /// This function renders FormFields and popup window on a page to a 
    /// device independent bitmap (which is created by the FPDFBitmap_Create 
    /// function). An FPDF app passes the form field handle to the FDFDOC SDK 
    /// and gets back an FDF_Page object. The FPDF app then hands over the 
    /// created FDF_Page object to the FDFPage SDK that returns a bitmap. 
    /// </remarks>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDF_FFLDraw(IntPtr form_handle, IntPtr bitmap, IntPtr page, 
      int start_x, int start_y, int size_x, int size_y, PageRotate rotate, RenderFlags flags)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // Rotation and flags are passed as integers, so the enum values must match the engine's
          // codes; a flags value of 0 means normal drawing.
          FPDF_FFLDraw_native(form_handle, bitmap, page, start_x, start_y, size_x, size_y, (int)rotate, (int)flags);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method add a font which is to be added to the system font map by 
    /// the foxit SDK.
    /// </summary>
    /// <param name="mapper">A font mapper handle returned by 
    /// <see cref="FPDF_CreateFontMapper(System.IntPtr, int, string)"/> function.</param>
    /// <param name="face">Full face name of the font to be added.</param>
    /// <param name="charset">One of the <see cref="CharacterSetTypes"/> values.</param>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDF_AddInstalledFont(IntPtr mapper, string face, CharacterSetTypes charset)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // The charset enum is passed as it is, so its underlying values must match what the
          // native declaration expects.
          FPDF_AddInstalledFont_native(mapper, face, charset);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }


    /// <summary>
    /// Let foxit know which font to use in each charset if the request font 
    /// is missing. 
    /// </summary>
    /// <param name="pFontInfo">A pointer to an <see cref="FPDF_SYSFONTINFO"/>
    /// structure that you must implement.</param>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDF_SetSystemFontInfo(FPDF_SYSFONTINFO pFontInfo)
    {
      using (Lock.SyncMT)
      {
        try
        {
          //PointerManagerItem releases memory that was allocated by USER
          //this memory was created in FPDF_SYSFONTINFO, because
          //of that this memory must be free by USER at the end of using it
          //so the check for memory leaks is disabled for this item
          PointerManagerItem<FPDF_SYSFONTINFO> pm = new PointerManagerItem<FPDF_SYSFONTINFO>(pFontInfo);
          // The font-info block belongs to the caller for as long as the engine may use it, so
          // leak checking is turned off for this item.
          pm.IsNeedCheckForMemoryLeaks = false;
          // The new structure is handed to the engine before the previous one is released, so the
          // engine is never left pointing at freed memory.
          FPDF_SetSystemFontInfo_native(pm[0]);
          //free old font structure
          if (_setfontStructure != null)
            _setfontStructure.Dispose();
          //save new font structure
          _setfontStructure = pm;
        }
        catch (AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Get default system font info interface for current platform.
    /// </summary>
    /// <returns>FPDF_SYSFONTINFO value returned by the method.</returns>
    [HandleProcessCorruptedStateExceptions]
    public static FPDF_SYSFONTINFO FPDF_GetDefaultSystemFontInfo()
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FPDF_GetDefaultSystemFontInfo_native();
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }


    /// <summary>
    /// This function create a print handle, users can set print parameters for
    /// printing, such as printer resolution, output image format, color mode
    /// etc. 
    /// </summary>
    /// <param name="document">Document handle.</param>
    /// <param name="pageRange">Page range string, eg: "1,3,5-7", "2-4"</param>
    /// <param name="paperWidth">Print paper width size in points.</param>
    /// <param name="paperHeight">Print paper height size in points.</param>
    /// <param name="printableAreaLeft">Printable area left position in the 
    /// paper.</param>
    /// <param name="printableAreaTop">Printable area top point in the paper.</param>
    /// <param name="printableAreaRight">Printable area right position in the 
    /// paper.</param>
    /// <param name="printableAreaBottom">Printable area bottom point in the 
    /// paper.</param>
    /// <param name="ScallingMode">Scalling output document to fit paper size.
    /// </param>
    /// <returns>Print handle.</returns>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFPRINT_Open(IntPtr document, string pageRange, int paperWidth, 
      int paperHeight, int printableAreaLeft, int printableAreaTop, int printableAreaRight, 
      int printableAreaBottom, PrintScallingMode ScallingMode)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // The page range is passed as text, for example "1,3,5-7"; this wrapper does not parse
          // or check it.
          return FPDFPRINT_Open_native(document, pageRange, paperWidth, paperHeight, printableAreaLeft,
            printableAreaTop, printableAreaRight, printableAreaBottom, ScallingMode);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Export document to the given output buffer or file in number of copies.
    /// </summary>
    /// <param name="printHandle">Print handle.</param>
    /// <returns>Print handle.</returns>
    /// <remarks>This function will generate a printable output and print it via 
    /// the default printer or the given printer handle, e.g. the printer 
    /// directory. User can cancel the printing via the out pause notify 
    /// callback. Be aware that printing is a resource taxing activity that 
    /// will affect thread responsiveness or show even little bit blocked 
    /// periods. If printing is in the main thread, user even can pause 
    /// printing in intervals via <see cref="IFSDK_PAUSE"/> interface 
    /// parameter.</remarks>
    [HandleProcessCorruptedStateExceptions]
    public static byte[] FPDFPRINT_GetData(IntPtr printHandle)
    {
      using(Lock.SyncMT)
      {
        try
        {
          Int32 size;
          // The native call returns a pointer and writes the byte count through the out parameter;
          // both must be valid before anything is copied.
          IntPtr buf = FPDFPRINT_GetData_native(printHandle, out size);
          // A null pointer or a non-positive size gives null, never an empty array, so callers
          // must check for null.
          if(buf == IntPtr.Zero || size <= 0)
            return null;
          byte[] data = new byte[size];
          // The bytes are copied into a managed array while the lock is still held, so no other
          // call into the engine can run between the native call and the copy.
          Marshal.Copy(buf, data, 0, size);
          return data;
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Get the document handle associated with the given print handle.
    /// </summary>
    /// <param name="printHandle">The handle returned by FPDFPRINT_Open function.</param>
    /// <returns>The document handle.</returns>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFPRINT_GetDocument(IntPtr printHandle)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FPDFPRINT_GetDocument_native(printHandle);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Close the print handle.
    /// </summary>
    /// <param name="printHandle">Print handle.</param>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFPRINT_Close(IntPtr printHandle)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFPRINT_Close_native(printHandle);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    #region FDF_MEMORY

    /// <summary>
    /// Create empty FDF document.
    /// </summary>
    /// <returns>FDF document handle.</returns>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FFDF_CreateNew()
    {
      using(Lock.SyncMT)
      {
        try
        {
          // The result goes through PLE, as do the other handle-creating FDF calls in this class.
          return PLE(FFDF_CreateNew_native());
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Create an FDF document from a given file.
    /// </summary>
    /// <param name="path">File path.</param>
    /// <returns>FDF memory document handle.</returns>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FFDF_LoadDocument(String path)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return PLE(FFDF_LoadDocument_native(path));
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Create an FDF document from given data.
    /// </summary>
    /// <param name="buffer">FDF document data.</param>
    /// <returns>FDF memory document handle.</returns>
    /// <remarks>Note: Is not recommended to use this method from managed 
    /// code for large documents because of more memory consumption!</remarks>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FFDF_LoadMemDocument(byte[] buffer)
    {
      //Note: Is not recommended to use this method from managed code 
      //for large documents because of more memory consumption!
      using(Lock.SyncMT)
      {
        try
        {
          // The whole array is passed with its length. A null buffer throws at the length read,
          // before the native call. Large inputs are held in managed memory for the whole call.
          return PLE(FFDF_LoadMemDocument_native(buffer, buffer.Length));
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Close an FDF document.
    /// </summary>
    /// <param name="fdfDoc">Memory FDF document handle.</param>
    [HandleProcessCorruptedStateExceptions]
    public static void FFDF_CloseDocument(IntPtr fdfDoc)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FFDF_CloseDocument_native(fdfDoc);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Get buffered FDF document content data after you operated form fields in an FDF document. 
    /// It is usually used after you import and change form fields data from asynchronous source.
    /// </summary>
    /// <param name="fdfDoc">FDF Memory document handle.</param>
    public static string FFDF_GetDocumentContent(IntPtr fdfDoc)
    {
      // Null from the byte-level call means the document has no content, and that null is passed
      // on unchanged rather than decoded.
      var bytes = FFDF_GetDocumentContentEx(fdfDoc);
      if(bytes == null)
        return null;
      // The bytes are decoded with the default ANSI encoding, so characters outside that code page
      // do not survive the round trip.
      return DefaultAnsiEncoding.GetString(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// Get buffered FDF document content data after you operated form fields in an FDF document. 
    /// It is usually used after you import and change form fields data from asynchronous source.
    /// </summary>
    /// <param name="fdfDoc">FDF memory document handle.</param>
    [HandleProcessCorruptedStateExceptions]
    public static byte[] FFDF_GetDocumentContentEx(IntPtr fdfDoc)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // The first call passes a null buffer and zero length only to learn the required size; a
          // result of zero or less means there is no content, and null is returned instead of an
          // empty array.
          Int32 ret = FFDF_GetDocumentContent_native(fdfDoc, null, 0);
          if(ret <= 0)
            return null;
          // The reported size counts a trailing terminator, so the array is one byte shorter and
          // the terminator is never copied in. Example: a reported size of 101 yields a 100-byte
          // array.
          byte[] buff = new byte[ret - 1];
          // The second call fills the buffer whose length excludes the terminator; its return
          // value is not checked.
          FFDF_GetDocumentContent_native(fdfDoc, buff, buff.Length);
          return buff;
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Get the dictionary data of the root of the given FDF document. 
    /// A root is an optional element in FDF that contains the unique 
    /// identifier of the FDF document and a set of form fields that 
    /// have been modified by plug-in extensions.
    /// </summary>
    /// <param name="fdfDoc">FDF memory document handle.</param>
    /// <returns>FDF root dictionary data handle.</returns>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FFDF_GetRoot(IntPtr fdfDoc)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return PLE(FFDF_GetRoot_native(fdfDoc));
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Get encrypted file path of an FDF document, through which the original PDF encrypted file 
    /// can be located and pass it to the PDF SDK for import processing.
    /// </summary>
    /// <param name="fdfDoc">FDF memory document handle.</param>
    [HandleProcessCorruptedStateExceptions]
    public static String FFDF_GetPath(IntPtr fdfDoc)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // The same two-call pattern as for document content: the first call only measures. Here
          // a zero result gives an empty string rather than null.
          Int32 ret = FFDF_GetPath_native(fdfDoc, null, 0);
          if(ret == 0)
            return "";
          // Unlike the content buffer, this one keeps the full reported length, and the decoder is
          // told the data is terminated.
          byte[] buff = new byte[ret];
          FFDF_GetPath_native(fdfDoc, buff, ret);
          return Platform.GetUnicode(buff, true);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    #endregion

    /// <summary>
    /// Open or create a document from file.
    /// </summary>
    /// <param name="path">Document file path.</param>
    /// <returns>Document handle.</returns>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDF_OpenFile(string path)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // The path is passed to the engine unchanged; a failure comes back as the returned
          // handle, not as an exception.
          return FPDF_OpenFile_native(path);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Close a document which was opened used FPDF_OpenFile.
    /// </summary>
    /// <param name="handle">Document handle.</param>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDF_CloseFile(IntPtr handle)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // Closes the handle while the lock is held, so no other call can use it at the same
          // time.
          FPDF_CloseFile_native(handle);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    #region FS_MATRIX

    /// <summary>
    /// Sets the given matrix to the identity under the engine lock.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_SetIdentity(FS_MATRIX dst)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_SetIdentity_native(dst);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Writes into dst the reverse of src.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_SetReverse(FS_MATRIX dst, FS_MATRIX src)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_SetReverse_native(dst, src);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Combines src into dst; bPrepended chooses which side src is applied on, and defaults to
    /// false.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_Concat(FS_MATRIX dst, FS_MATRIX src, bool bPrepended = false)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_Concat_native(dst, src, bPrepended);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Like concatenation, but uses the inverse of src.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_ConcatInverse(FS_MATRIX dst, FS_MATRIX src, bool bPrepended = false)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_ConcatInverse_native(dst, src, bPrepended);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Applies a rotation by the given angle to dst; bPrepended picks the side it is applied on.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_Rotate(FS_MATRIX dst, float angle, bool bPrepended = false)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_Rotate_native(dst, angle, bPrepended);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Rotates about the point (x, y) rather than the origin.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_RotateAt(FS_MATRIX dst, float angle, float x, float y, bool bPrepended = false)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_RotateAt_native(dst, angle, x, y, bPrepended);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Scales dst by sx and sy.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_Scale(FS_MATRIX dst, float sx, float sy, bool bPrepended = false)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_Scale_native(dst, sx, sy, bPrepended);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Translates by floating-point offsets; the integer overload below calls a separate native
    /// entry point.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_Translate(FS_MATRIX dst, Single x, Single y, bool bPrepended = false)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_Translate_native(dst, x, y, bPrepended);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Integer form of the translation, for callers working in device pixels.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_Translate(FS_MATRIX dst, Int32 x, Int32 y, bool bPrepended = false)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_Translate_native(dst, x, y, bPrepended);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Applies shear factors along the x and y axes.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_Shear(FS_MATRIX dst, float shearX, float shearY, bool bPrepended = false)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_Shear_native(dst, shearX, shearY, bPrepended);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Transforms the point in place through the ref parameters.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_TransformPoint(FS_MATRIX matrix, ref float x, ref float y)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_TransformPoint_native(matrix, ref x, ref y);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Integer overload; the ref values are overwritten with the result.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_TransformPoint(FS_MATRIX matrix, ref int x, ref int y)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_TransformPoint_native(matrix, ref x, ref y);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Returns the length of the (dx, dy) vector after transformation, taken from the out
    /// parameter.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static float FPDFMatrix_TransformDistance(FS_MATRIX matrix, float dx, float dy)
    {
      using(Lock.SyncMT)
      {
        try
        {
          float ret;
          FPDFMatrix_TransformDistance_native(matrix, out ret, dx, dy);
          return ret;
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Integer version of the distance transform.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFMatrix_TransformDistance(FS_MATRIX matrix, int dx, int dy)
    {
      using(Lock.SyncMT)
      {
        try
        {
          int ret;
          FPDFMatrix_TransformDistance_native(matrix, out ret, dx, dy);
          return ret;
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Transforms a single distance in place.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_TransformDistance(FS_MATRIX matrix, ref float distance)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_TransformDistance_native(matrix, ref distance);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Transforms the rectangle in place through the ref parameter.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_TransformRect(FS_MATRIX matrix, ref FS_RECTF rect)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_TransformRect_native(matrix, ref rect);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Transforms a vector in place; the name sets it apart from the point transform.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_TransformVector(FS_MATRIX matrix, ref float vx, ref float vy)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_TransformVector_native(matrix, ref vx, ref vy);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Transforms only an x distance, in place.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_TransformXDistance(FS_MATRIX matrix, ref float dx)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_TransformXDistance_native(matrix, ref dx);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Transforms only a y distance, in place.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_TransformYDistance(FS_MATRIX matrix, ref float dy)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_TransformYDistance_native(matrix, ref dy);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Integer form of the x-distance transform.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_TransformXDistance(FS_MATRIX matrix, ref int dx)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_TransformXDistance_native(matrix, ref dx);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Integer form of the y-distance transform.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFMatrix_TransformYDistance(FS_MATRIX matrix, ref int dy)
    {
      using(Lock.SyncMT)
      {
        try
        {
          FPDFMatrix_TransformYDistance_native(matrix, ref dy);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Returns the unit area of the matrix through the out value.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static float FPDFMatrix_GetUnitArea(FS_MATRIX matrix)
    {
      using(Lock.SyncMT)
      {
        try
        {
          float ret;
          FPDFMatrix_GetUnitArea_native(matrix, out ret);
          return ret;
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Returns the x unit length of the matrix.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static float FPDFMatrix_GetXUnit(FS_MATRIX matrix)
    {
      using(Lock.SyncMT)
      {
        try
        {
          float ret;
          FPDFMatrix_GetXUnit_native(matrix, out ret);
          return ret;
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Returns the y unit length of the matrix.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static float FPDFMatrix_GetYUnit(FS_MATRIX matrix)
    {
      using(Lock.SyncMT)
      {
        try
        {
          float ret;
          FPDFMatrix_GetYUnit_native(matrix, out ret);
          return ret;
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Reports whether the matrix holds a rotation by 90 degrees.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFMatrix_Is90Rotated(FS_MATRIX matrix)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FPDFMatrix_Is90Rotated_native(matrix);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Reports whether the matrix is the identity.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFMatrix_IsIdentity(FS_MATRIX matrix)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FPDFMatrix_IsIdentity_native(matrix);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Reports whether the matrix can be inverted; check this before the reverse or
    /// inverse-concatenation calls.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFMatrix_IsInvertible(FS_MATRIX matrix)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FPDFMatrix_IsInvertible_native(matrix);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// Reports whether the matrix only scales.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFMatrix_IsScaled(FS_MATRIX matrix)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FPDFMatrix_IsScaled_native(matrix);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }


    #endregion

    /// <summary>
    /// This method start to load a specified page from the document file.
    /// </summary>
    /// <param name="document">Document handle.</param>
    /// <param name="page_index">The index of the page (0-based).</param>
    /// <returns>Handle to the page.</returns>
    /// <remarks>
    /// Normally you would call <see cref="FPDF_ContinueLoadPage"/> next to 
    /// continue the whole loading page process. Foxit supports progressive 
    /// page loading for rasterization, so that you can make FPDF app responsive 
    /// by separate the whole loading process into small steps.
    /// </remarks>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDF_StartLoadPage(IntPtr document, int page_index)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // The handle returned here is the one that must be passed on to the continue-loading
          // call.
          return FPDF_StartLoadPage_native(document, page_index);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    /// <summary>
    /// This method continue loading a specified page from the document file.
    /// </summary>
    /// <param name="page">Handle to the page.</param>
    /// <param name="pause">The IFSDK_PAUSE object that provides methods that 
    /// allow the parser to pause the pdf parsing and later to continue it. 
    /// Can be <see langword="null"/> if this behavior is not needed.</param>
    /// <returns>One of the <see cref="ProgressiveStatus"/> values.</returns>
    [HandleProcessCorruptedStateExceptions]
    public static ProgressiveStatus FPDF_ContinueLoadPage(IntPtr page, 
      IFSDK_PAUSE pause)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // The native status integer is cast directly to ProgressiveStatus, so the caller keeps
          // calling while the status says loading is still under way.
          return (ProgressiveStatus)FPDF_ContinueLoadPage_native(page, pause);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    #region STANDARD SECURITY HANDLER

    /// <summary>
    /// Reports whether the document was opened with the owner password.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDF_IsOwnerPasswordIsUsed(IntPtr document)
    {
      using(Lock.SyncMT)
      {
        try
        {
          return FPDF_IsOwnerPasswordIsUsed_native(document);
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }

    #endregion

    #region PDF FUNCTIONS


    /// <summary>
    /// Creates a sampled function. The array lengths are expected to match the input and output
    /// counts, and the wrapper does not check them.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFFunction_CreateSampled(
      int numOfInputs, int numOfOutputs, float[] domain, float[] range,
      int[] numOfSamples, int bitsPerSample, byte[] sampleTable,
      float[] encode = null, float[] decode = null, int order = 0)
    {
      using(Lock.SyncMT)
      {
        try
        {
          // Encode and decode are optional and may be null. The native argument order differs from
          // this method's: the sample table comes after encode and decode.
          return PLE(FPDFFunction_CreateSampled_native(numOfInputs, numOfOutputs, domain, range, numOfSamples, bitsPerSample, encode, decode, sampleTable, order));
        }
        catch(AccessViolationException ex)
        {
          throw new FatalErrorException(ex);
        }
      }
    }


    #endregion
  }
}
