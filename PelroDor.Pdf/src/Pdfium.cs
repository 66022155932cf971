using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Text;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.Exceptions;

namespace PelroDor.Pdf
{
	/// <summary>
	/// PDF file management.
	/// </summary>
    public static partial class Pdfium
    {		
		/// <summary>
		/// Search next.
		/// </summary>
		/// <param name="search_handle">Pointer to search-objec.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFText_FindNext(IntPtr search_handle)
		{
			// Each wrapper follows the same pattern: native calls are serialised through
			// Lock.SyncMT. Any access violation, which the attribute allows to be caught, is
			// turned into a FatalErrorException.
			using (Lock.SyncMT)
			{
				try
				{
					// A non-zero native result means a match was found.
					return FPDFText_FindNext_native(search_handle) != 0;
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Search previous.
		/// </summary>
		/// <param name="search_handle">Pointer to search-objec.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFText_FindPrev(IntPtr search_handle)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFText_FindPrev_native(search_handle) != 0;
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Gets the result index in the document.
		/// </summary>
		/// <param name="search_handle">Pointer to search-objec.</param>
		/// <returns>Index in the document.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDFText_GetSchResultIndex(IntPtr search_handle)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFText_GetSchResultIndex_native(search_handle);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Gets the result count in the document
		/// </summary>
		/// <param name="search_handle">Pointer to search-objec.</param>
		/// <returns>Count in the document.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDFText_GetSchCount(IntPtr search_handle)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFText_GetSchCount_native(search_handle);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Close search. Should be called no matter search is done or not.
		/// </summary>
		/// <param name="search_handle">Pointer to search-objec.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDFText_FindClose(IntPtr search_handle)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// Must be called once for each search handle, whether or not the search ran to
					// the end.
					FPDFText_FindClose_native(search_handle);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get/Prepare WebLinks for page.
		/// </summary>
		/// <param name="text_page">Page-text.</param>
		/// <returns></returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDFLink_LoadWebLinks(IntPtr text_page)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFLink_LoadWebLinks_native(text_page);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get count of WebLinks.
		/// </summary>
		/// <param name="link_page">Link page.</param>
		/// <returns></returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDFLink_CountWebLinks(IntPtr link_page)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFLink_CountWebLinks_native(link_page);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get URL of WebLink.
		/// </summary>
		/// <param name="link_page">Link page.</param>
		/// <param name="link_index">Link index.</param>
		/// <returns></returns>
		[HandleProcessCorruptedStateExceptions]
		public static string FPDFLink_GetURL(IntPtr link_page, int link_index)
		{
			using (Lock.SyncMT)
			{
				try
				{
					byte[] bBuffer = null;
					// A first call with a null buffer and zero count only asks for the URL length
					// in characters. If that length is zero or less, the result is an empty string
					// and no second call is made.
					Int32 length = FPDFLink_GetURL_native(link_page, link_index, bBuffer, 0);
					if (length <= 0) return "";
					// The buffer holds UTF-16 text, so it needs two bytes per character plus two
					// for a terminator. For example, a length of 20 gives 42 bytes.
					bBuffer = new byte[length * 2 + 2];
					FPDFLink_GetURL_native(link_page, link_index, bBuffer, length);
					// Any unused bytes after the text decode as NUL characters, and the Trim on
					// the next line strips them.
					string url = Encoding.Unicode.GetString(bBuffer);
					return url.Trim(new char[]{'\0'});
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get count of WebLinks' rectangle.
		/// </summary>
		/// <param name="link_page">Link page.</param>
		/// <param name="link_index">Link index.</param>
		/// <returns></returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDFLink_CountRects(IntPtr link_page, int link_index)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFLink_CountRects_native(link_page, link_index);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get specified WebLink's area.
		/// </summary>
		/// <param name="link_page">Link page.</param>
		/// <param name="link_index">Link index.</param>
		/// <param name="rect_index">Rectangle index.</param>
		/// <param name="left">Left of area.</param>
		/// <param name="top">Top of area</param>
		/// <param name="right">Right of area</param>
		/// <param name="bottom">Bottom of area</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDFLink_GetRect(IntPtr link_page, int link_index, int rect_index,
			out double left, out double top, out double right, out double bottom)
		{
			using (Lock.SyncMT)
			{
				try
				{
					FPDFLink_GetRect_native(link_page, link_index, rect_index, out left, out top, out right, out bottom);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Dismiss WebLinks page.
		/// </summary>
		/// <param name="link_page">Link page.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDFLink_CloseWebLinks(IntPtr link_page)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// Releases the link page returned by FPDFLink_LoadWebLinks. The handle must
					// not be used after this call.
					FPDFLink_CloseWebLinks_native(link_page);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		#region Files

		#region Loading

		/// <summary>
		/// Load a PDF document from a file path.
		/// </summary>
		/// <param name="file_path">Path to the file.</param>
		/// <param name="password">Password, if PDF-file is encrypted.</param>
		/// <returns>Document object.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDF_LoadDocument(string file_path, string password = "")
		{
			// Every loader checks library initialisation before taking the lock. A document can
			// therefore only be opened once the library is set up.
			CheckForInit();
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_LoadDocument_native(file_path, password);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Load a PDF document from a byte[].
		/// </summary>
		/// <param name="file_content">Byte-Array with file-content.</param>
		/// <param name="content_size">Length of byte-array</param>
		/// <param name="password">Password, if PDF-file is encrypted.</param>
		/// <returns>Document object.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDF_LoadMemDocument(byte[] file_content, int content_size, string password)
		{
			CheckForInit();
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_LoadMemDocument_native(file_content, content_size, password);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Load a PDF document with custom access file.
		/// </summary>
		/// <param name="pFileAccess">FPDF_FILEACCESS-structure of PDF-file.</param>
		/// <param name="password">Password, if PDF-file is encrypted.</param>
		/// <returns>Document object.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDF_LoadCustomDocument(FPDF_FILEACCESS pFileAccess, string password)
		{
			CheckForInit();
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_LoadCustomDocument_native(pFileAccess, password);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}
		#endregion //Loading
		/// <summary>
		/// Get document-version.
		/// </summary>
		/// <param name="doc">Document object.</param>
		/// <param name="fileVersion">Document version, on exit.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static bool FPDF_GetFileVersion(IntPtr doc, out int fileVersion)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_GetFileVersion_native(doc, out fileVersion) != 0;
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get document-permissions.
		/// </summary>
		/// <param name="document">Document object.</param>
		/// <returns>Document permission bitfield</returns>
		[HandleProcessCorruptedStateExceptions]
		public static UInt32 FPDF_GetDocPermissions(IntPtr document)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_GetDocPermissions_native(document);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get document-revision.
		/// </summary>
		/// <param name="document">Document object.</param>
		/// <returns></returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDF_GetSecurityHandlerRevision(IntPtr document)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_GetSecurityHandlerRevision_native(document);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Close a loaded PDF document.
		/// </summary>
		/// <param name="document">Document object.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDF_CloseDocument(IntPtr document)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// Pages loaded from this document should be closed before the document itself
					// is closed.
					FPDF_CloseDocument_native(document);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}
		#endregion //Files

		#region Pages

		/// <summary>
		/// Get number of pages in document.
		/// </summary>
		/// <param name="document">Document object.</param>
		/// <returns>Page count.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDF_GetPageCount(IntPtr document)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_GetPageCount_native(document);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Load single page.
		/// </summary>
		/// <param name="document">Document object.</param>
		/// <param name="page_index">Page index, starting at 0.</param>
		/// <returns>Page object.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDF_LoadPage(IntPtr document, int page_index)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_LoadPage_native(document, page_index);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get page width.
		/// </summary>
		/// <param name="page">Page object.</param>
		/// <returns>Page width.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static double FPDF_GetPageWidth(IntPtr page)
		{
			using (Lock.SyncMT)
			{
				try
				{
					double width = 0;
					FPDF_GetPageWidth_native(page, out width);
					return width;
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get page height.
		/// </summary>
		/// <param name="page">Page object.</param>
		/// <returns>Page height.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static double FPDF_GetPageHeight(IntPtr page)
		{
			using (Lock.SyncMT)
			{
				try
				{
					double height = 0;
					FPDF_GetPageHeight_native(page, out height);
					return height;
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get page size of specific page.
		/// </summary>
		/// <param name="document">Document object.</param>
		/// <param name="page_index">Page index.</param>
		/// <param name="width">Page width, on exit.</param>
		/// <param name="height">Page height, on exit.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static bool FPDF_GetPageSizeByIndex(IntPtr document, int page_index, out double width, out double height)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_GetPageSizeByIndex_native(document, page_index, out width, out height);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get page index by special resource dictionary.
		/// </summary>
		/// <param name="document">Document object.</param>
		/// <param name="dict">Dictionary object.</param>
		/// <param name="objNumber">Kid*s object number.</param>
		/// <returns></returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDF_GetPageIndexByDict(IntPtr document, IntPtr dict, int objNumber = 0)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_GetPageIndexByDict_native(document, dict, objNumber);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get page-sizes.
		/// </summary>
		/// <param name="document">Document object.</param>
		/// <param name="buffer">Buffer for page-sizes.</param>
		/// <returns></returns>
		[HandleProcessCorruptedStateExceptions]
		public static bool FPDF_GetPageSizes(IntPtr document, float[] buffer)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// The buffer length is passed as the element count, so a null buffer throws a
					// NullReferenceException before any native call is made.
					return FPDF_GetPageSizes_native(document, buffer, buffer.Length);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get page-rotation.
		/// </summary>
		/// <param name="document">Document object.</param>
		/// <param name="page_index">Page index.</param>
		/// <param name="rotation">Rotation.</param>
		/// <returns></returns>
		[HandleProcessCorruptedStateExceptions]
		public static bool FPDF_GetPageRotationByIndex(IntPtr document, int page_index, out PageRotate rotation)
		{
			using (Lock.SyncMT)
			{
				try
				{
					int rot = 0;
					// The out parameter must be assigned on every path. It stays Normal when the
					// native call fails.
					rotation = PageRotate.Normal;
					int rc = (FPDF_GetPageRotationByIndex_native(document, page_index, out rot) ? 1 : 0);
					if (rc != 0)
					{
						// The native rotation is reduced to the four PageRotate values. The
						// remainder is taken first, and a negative remainder is then shifted into
						// range, so -1 becomes 3.
						rot %= 4;
						if (rot < 0) rot = 4 + rot;
						rotation = (PageRotate)rot;
					}
					return rc != 0;
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Render a page. 
		/// </summary>
		/// <param name="hdc">Graphic-device IntPtr.</param>
		/// <param name="page">Page object.</param>
		/// <param name="start_x">Left pixel position of the display area in the device coordinate</param>
		/// <param name="start_y">Top pixel position of the display area in the device coordinate</param>
		/// <param name="size_x">Horizontal size (in pixels) for displaying the page</param>
		/// <param name="size_y">Vertical size (in pixels) for displaying the page</param>
		/// <param name="rotate">Page orientation</param>
		/// <param name="flags">0 for normal display, or combination of flags defined above.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDF_RenderPage(
				IntPtr hdc, IntPtr page,
				int start_x, int start_y,
				int size_x, int size_y,
				PageRotate rotate, RenderFlags flags)
		{
			using (Lock.SyncMT)
			{
				try
				{
					FPDF_RenderPage_native(hdc, page, start_x, start_y, size_x, size_y, (int)rotate, (int)flags);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Render contents in a pdf page to a IntPtr (Bitmap).
		/// </summary>
		/// <param name="bitmap">Pdf-bitmap.</param>
		/// <param name="page">Page-object.</param>
		/// <param name="start_x">Left pixel position of the display area in the device coordinate</param>
		/// <param name="start_y">Top pixel position of the display area in the device coordinate</param>
		/// <param name="size_x">Horizontal size (in pixels) for displaying the page</param>
		/// <param name="size_y">Vertical size (in pixels) for displaying the page</param>
		/// <param name="rotate">Page orientation</param>
		/// <param name="flags">0 for normal display, or combination of the Flags defined above.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDF_RenderPageBitmap(
				IntPtr bitmap, IntPtr page,
				int start_x, int start_y,
				int size_x, int size_y,
				PageRotate rotate, RenderFlags flags)
		{
			using (Lock.SyncMT)
			{
				try
				{
					FPDF_RenderPageBitmap_native(bitmap, page, start_x, start_y, size_x, size_y, (int)rotate, (int)flags);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Close a loaded PDF page.
		/// </summary>
		/// <param name="page">Page object.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDF_ClosePage(IntPtr page)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// For a form-enabled page, FORM_OnBeforeClosePage must be called before this
					// method.
					FPDF_ClosePage_native(page);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// This function converts a point in device coordinate to page coordinate.
		/// </summary>
		/// <param name="page">Handle to the page.</param>
		/// <param name="start_x">Left pixel position of the display area in the device coordinate</param>
		/// <param name="start_y">Top pixel position of the display area in the device coordinate</param>
		/// <param name="size_x">Horizontal size (in pixels) for displaying the page</param>
		/// <param name="size_y">Vertical size (in pixels) for displaying the page</param>
		/// <param name="rotate">Page orientation</param>
		/// <param name="device_x">X value in device coordinate to be converted.</param>
		/// <param name="device_y">Y value in device coordinate to be converted.</param>
		/// <param name="page_x">A pointer to a double receiving the converted X value in page coordinate.</param>
		/// <param name="page_y">A pointer to a double receiving the converted Y value in page coordinate.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDF_DeviceToPage(
			IntPtr page,
			int start_x, int start_y,
			int size_x, int size_y,
			PageRotate rotate,
			int device_x, int device_y,
			out double page_x, out double page_y)
		{
			using (Lock.SyncMT)
			{
				try
				{
					FPDF_DeviceToPage_native(page, start_x, start_y, size_x, size_y, (int)rotate, device_x, device_y, out page_x, out page_y);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// This function converts a point in page coordinate to device coordinate.
		/// </summary>
		/// <param name="page">Handle to the page.</param>
		/// <param name="start_x">Left pixel position of the display area in the device coordinate</param>
		/// <param name="start_y">Top pixel position of the display area in the device coordinate</param>
		/// <param name="size_x">Horizontal size (in pixels) for displaying the page</param>
		/// <param name="size_y">Vertical size (in pixels) for displaying the page</param>
		/// <param name="rotate">Page orientation</param>
		/// <param name="page_x">X value in page coordinate.</param>
		/// <param name="page_y">Y value in page coordinate.</param>
		/// <param name="device_x">A pointer to an integer receiving the result X value in device coordinate.</param>
		/// <param name="device_y">A pointer to an integer receiving the result Y value in device coordinate.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDF_PageToDevice(
			IntPtr page,
			int start_x, int start_y,
			int size_x, int size_y,
			PageRotate rotate,
			double page_x, double page_y,
			out int device_x, out int device_y)
		{
			using (Lock.SyncMT)
			{
				try
				{
					FPDF_PageToDevice_native(page, start_x, start_y, size_x, size_y, (int)rotate, page_x, page_y, out device_x, out device_y);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		#endregion //Pages	


		#region Create/Draw/Dispose Bitmap

		/// <summary>
		/// Create a bitmap
		/// </summary>
		/// <param name="width">Width of the bitmap, in pixels.</param>
		/// <param name="height">Height of the bitmap, in pixels.</param>
		/// <param name="isUseAlpha">A flag indicating whether to use alpha channel or not.</param>
		/// <returns></returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDFBitmap_Create(int width, int height, bool isUseAlpha)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// The native call takes the alpha flag as an integer, so the bool is converted
					// to 1 or 0.
					return FPDFBitmap_Create_native(width, height, isUseAlpha ? 1 : 0);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Create a bitmap object for an external buffer starting from "first_scan".
		/// </summary>
		/// <param name="width">Width of the bitmap, in pixels.</param>
		/// <param name="height">Height of the bitmap, in pixels.</param>
		/// <param name="format">PDFium bitmap format.</param>
		/// <param name="first_scan">A pointer to the first byte of the first line, if it uses 
		/// an external buffer, or zero for PDFium to allocate the buffer.</param>
		/// <param name="stride">Number of bytes for each scan line for the bitmap.</param>
		/// <returns></returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDFBitmap_CreateEx(int width, int height, FXDIBFormats format, IntPtr first_scan, int stride)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFBitmap_CreateEx_native(width, height, (int)format, first_scan, stride);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Create a bitmap object for an external buffer starting from "first_scan".
		/// </summary>
		/// <param name="width">Width of the bitmap, in pixels.</param>
		/// <param name="height">Height of the bitmap, in pixels.</param>
		/// <param name="format">Bitmap format.</param>
		/// <param name="first_scan">A pointer to the first byte of the first line, if it uses 
		/// an external buffer, or zero for PDFium to allocate the buffer.</param>
		/// <param name="stride">Number of bytes for each scan line for the bitmap.</param>
		/// <returns></returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDFBitmap_CreateEx(int width, int height, BitmapFormats format, IntPtr first_scan, int stride)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// This overload passes the BitmapFormats value through unchanged, while the
					// FXDIBFormats overload above casts its format to int.
					return FPDFBitmap_CreateEx2_native(width, height, format, first_scan, stride);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Fill a rectangle in a Bitmap.
		/// </summary>
		/// <param name="bitmap">Pdf-Bitmap.</param>
		/// <param name="left">Left position.</param>
		/// <param name="top">Top position.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		/// <param name="color">A 32-bit value specifing the color, in 8888 ARGB format.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDFBitmap_FillRect(IntPtr bitmap, int left, int top, int width, int height, int color)
		{
			using (Lock.SyncMT)
			{
				try
				{
					FPDFBitmap_FillRect_native(bitmap, left, top, width, height, color);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get the first buffer for a Pdf-Bitmap. 
		/// </summary>
		/// <param name="bitmap">Handle to the Pdf-Bitmap.</param>
		/// <returns>Buffer starting from the first line of the bitmap, or NULL if an error hs occured.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDFBitmap_GetBuffer(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFBitmap_GetBuffer_native(bitmap);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get the width of a Pdf-Bitmap.
		/// </summary>
		/// <param name="bitmap">Bitmap handle.</param>
		/// <returns>Width of the Bitmap in pixels.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDFBitmap_GetWidth(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFBitmap_GetWidth_native(bitmap);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get the height of a Pdf-Bitmap.
		/// </summary>
		/// <param name="bitmap">Bitmap handle.</param>
		/// <returns>Height of the Bitmap in pixels.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDFBitmap_GetHeight(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFBitmap_GetHeight_native(bitmap);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get the number of bytes for each line in the bitmap buffer.
		/// </summary>
		/// <param name="bitmap">Bitmap handle.</param>
		/// <returns>Number of bytes for each line in the bitmap buffer.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDFBitmap_GetStride(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFBitmap_GetStride_native(bitmap);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Destroy a Pdf-Bitmap
		/// </summary>
		/// <param name="bitmap">Bitmap handle.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDFBitmap_Destroy(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try
				{
					FPDFBitmap_Destroy_native(bitmap);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}
		#endregion

		#region Document information


		/// <summary>
		/// Get the Print Scaling Option for a document.
		/// </summary>
		/// <param name="document">Loaded document.</param>
		/// <returns>Scaling bool.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static bool FPDF_VIEWERREF_GetPrintScaling(IntPtr document)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_VIEWERREF_GetPrintScaling_native(document) != 0;
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get the number of copies to be printed.
		/// </summary>
		/// <param name="document">Loaded document.</param>
		/// <returns>Number of copy.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDF_VIEWERREF_GetNumCopies(IntPtr document)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_VIEWERREF_GetNumCopies_native(document);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get the page numbers to be printed.
		/// </summary>
		/// <param name="document">Loaded document/></param>
		/// <returns>FPDF_PAGERANGE ref as IntPtr.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDF_VIEWERREF_GetPrintPageRange(IntPtr document)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_VIEWERREF_GetPrintPageRange_native(document);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get the paper handling option to be used when 
		/// printing from the print dialog.
		/// </summary>
		/// <param name="document">Loaded document.</param>
		/// <returns>Pdf-DuplexType.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static DuplexTypes FPDF_VIEWERREF_GetDuplex(IntPtr document)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// The raw native value is cast without any check, so values that are not
					// defined in DuplexTypes pass through unchanged.
					return (DuplexTypes)FPDF_VIEWERREF_GetDuplex_native(document);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get the count of named destinations.
		/// </summary>
		/// <param name="document">Loaded document.</param>
		/// <returns>Count of named desitnations.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static int FPDF_CountNamedDests(IntPtr document)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_CountNamedDests_native(document);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get a named destination by name.
		/// </summary>
		/// <param name="document">Loaded document.</param>
		/// <param name="name">Name of named destination.</param>
		/// <returns>A pointer to a FPDF_DEST structure.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDF_GetNamedDestByName(IntPtr document, string name)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDF_GetNamedDestByName_native(document, name);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get the miscellaneous information for a particular destination
		/// index in the PDF.
		/// </summary>
		/// <param name="document">Loaded document.</param>
		/// <param name="index">The index of the destination.</param>
		/// <param name="name">Name of name destination, on exit.</param>
		/// <returns>A pointer to a FPDF_DEST structure.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDF_GetNamedDest(IntPtr document, Int32 index, out string name)
		{
			using (Lock.SyncMT)
			{
				try
				{
					Int32 bufferSize = 0;
					IntPtr result = IntPtr.Zero;
					name = "";
					// Passing a null buffer makes the native call report the required size in
					// bytes through bufferSize. No name is copied on this call.
					FPDF_GetNamedDest_native(document, index, null, ref bufferSize);
					// If the size is zero or less, the method returns IntPtr.Zero and leaves name
					// as the empty string set above.
					if (bufferSize <= 0) return IntPtr.Zero;
					byte[] bBuffer = new byte[bufferSize];
					result = FPDF_GetNamedDest_native(document, index, bBuffer, ref bufferSize);
					// The size reported by the native call is in bytes, so the buffer is decoded
					// directly as UTF-16. The terminating NUL is removed on the next line.
					name = Encoding.Unicode.GetString(bBuffer);
					name = name.Trim(new char[]{'\0'});
					return result;
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		#endregion

		#region Dummys

		/// <summary>
		/// Set sand-box policy.
		/// </summary>
		/// <param name="policy">Policy.</param>
		/// <param name="enable">Flag, enable or disable policy.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDF_SetSandBoxPolicy(SandboxPolicies policy, bool enable)
		{
			using (Lock.SyncMT)
			{
				try
				{
					FPDF_SetSandBoxPolicy_native((Int32)policy, enable);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		#endregion

		#region Linearized

		#region Progressive Loading

		/// <summary>
		/// Create a document availability provider.
		/// </summary>
		/// <param name="file_avail">Pointer to file availability structure.</param>
		/// <param name="file">Pointer to a structure defines how to acces the file.</param>
		/// <returns>Handle to document availability provider.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDFAvail_Create(FX_FILEAVAIL file_avail, FPDF_FILEACCESS file)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// The wrapper item holds the two managed structures so they can be passed as
					// pointers. It stays registered with PointerManager for as long as the native
					// provider exists.
					PointerManagerItem<FX_FILEAVAIL, FPDF_FILEACCESS> avail = new PointerManagerItem<FX_FILEAVAIL, FPDF_FILEACCESS>(file_avail, file);
					avail.Key = FPDFAvail_Create_native(avail[0], avail[1]);
					// If creation fails, the item is disposed at once because no handle will ever
					// remove it. If it succeeds, it is registered under the returned handle so
					// FPDFAvail_Destroy can release it.
					if (avail.Key == IntPtr.Zero) avail.Dispose();
					else PointerManager.Add(avail);
					return avail.Key;
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Destroy a document-availability provider.
		/// </summary>
		/// <param name="avail">Handle to document available provider.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDFAvail_Destroy(IntPtr avail)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// The registration is removed before the native provider is destroyed.
					PointerManager.Remove(avail);
					FPDFAvail_Destroy_native(avail);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Checks if the whole document is available.
		/// </summary>
		/// <param name="avail">Document availability provider.</param>
		/// <param name="hints">Pointer to a download hints structure.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFAvail_IsDocAvail(IntPtr avail, FX_DOWNLOADHINTS hints)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFAvail_IsDocAvail_native(avail, hints);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get document from provider.
		/// </summary>
		/// <param name="avail">Document availability provider.</param>
		/// <param name="password">Password for decrypting document if document is encrypted.</param>
		/// <returns>Loaded PDF-file.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDFAvail_GetDocument(IntPtr avail, string password)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFAvail_GetDocument_native(avail, password);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Get document*s first page number.
		/// </summary>
		/// <param name="document">Document availability provider.</param>
		/// <returns>First page-number.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static Int32 FPDFAvail_GetFirstPageNum(IntPtr document)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFAvail_GetFirstPageNum_native(document);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Check if specific page is avail.
		/// </summary>
		/// <param name="avail">Document availability provider.</param>
		/// <param name="page_index">Page index.</param>
		/// <param name="hints">Pointer to a download hints structure.</param>
		/// <returns>Boolean indicating success or failure.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFAvail_IsPageAvail(IntPtr avail, int page_index, FX_DOWNLOADHINTS hints)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// A non-zero native result is treated as "available".
					return FPDFAvail_IsPageAvail_native(avail, page_index, hints) != 0;
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Check is form avail.
		/// </summary>
		/// <param name="avail">Document availability provider.</param>
		/// <param name="hints">Pointer to a download hints structure.</param>
		/// <returns>PDF-Result.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IsFormAvailableResults FPDFAvail_IsFormAvail(IntPtr avail, FX_DOWNLOADHINTS hints)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return (IsFormAvailableResults)FPDFAvail_IsFormAvail_native(avail, hints);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Check is linearized.
		/// </summary>
		/// <param name="avail">Document availability provider.</param>
		/// <returns>PDF-Result.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IsLinearizedResults FPDFAvail_IsLinearized(IntPtr avail)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return (IsLinearizedResults)FPDFAvail_IsLinearized_native(avail);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		#endregion //Progressive Loading

		#endregion // Linearized

		#region Form Filling Environment

		/// <summary>
		/// Initialize form fill environment.
		/// </summary>
		/// <param name="document">Loaded document.</param>
		/// <param name="formInfo">FPDF_FORMFILLINFO structure.</param>
		/// <param name="jsPlatform">IPDF_JSPLATFORM structure.</param>
		/// <returns>Handle to the form fill module.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDFDOC_InitFormFillEnvironment(IntPtr document, FPDF_FORMFILLINFO formInfo, IPDF_JSPLATFORM jsPlatform)
		{
			// This overload takes no lock itself. The pointer overload it calls takes the lock
			// around the native call only.
			PointerManagerItem<FPDF_FORMFILLINFO, IPDF_JSPLATFORM> info = new PointerManagerItem<FPDF_FORMFILLINFO, IPDF_JSPLATFORM>(formInfo, jsPlatform);
			info.Key = FPDFDOC_InitFormFillEnvironment(document, info[0], info[1]);
			// On failure the wrapper item is disposed. On success it is kept, keyed by the form
			// handle, until FPDFDOC_ExitFormFillEnvironment removes it.
			if (info.Key == IntPtr.Zero) info.Dispose();
			else PointerManager.Add(info);
			return info.Key;
		}

		/// <summary>
		/// Initialize form fill environment.
		/// </summary>
		/// <param name="document">Loaded document.</param>
		/// <param name="formInfo">Pointer to a FPDF_FORMFILLINFO structure.</param>
		/// <param name="jsPlatform">Pointer to a IPDF_JSPLATFORM structure.</param>
		/// <returns>Handle to the form fill module.</returns>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDFDOC_InitFormFillEnvironment(IntPtr document, IntPtr formInfo, IntPtr jsPlatform)
		{
			using (Lock.SyncMT)
			{
				try
				{
					return FPDFDOC_InitFormFillEnvironment_native(document, formInfo, jsPlatform);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Exit form fill environment.
		/// </summary>
		/// <param name="form_handle">Form fill handle.</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FPDFDOC_ExitFormFillEnvironment(IntPtr form_handle)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// If an interactive form is recorded for this handle, its notify callback is
					// cleared before the environment is torn down.
					if (_interforms.ContainsKey(form_handle) && _interforms[form_handle] != IntPtr.Zero) FPDFInterForm_SetFormNotify(_interforms[form_handle], (FPDF_FORMFILLNOTIFY)null);
					FPDFDOC_ExitFormFillEnvironment_native(form_handle);
					// The pinned structures are released only after the native exit call has
					// returned.
					PointerManager.Remove(form_handle);
					// The interactive form entry is dropped last. Handles that never had one
					// return early.
					if (!_interforms.ContainsKey(form_handle)) return;
					_interforms.Remove(form_handle);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// This method is required for implementing all the form related functions. Should be
		/// invoked after user successfully loaded a PDF page, and MUST be invoked before user
		/// closes the loaded page.
		/// </summary>
		/// <param name="page">Handle to the loaded page.</param>
		/// <param name="form_handle">Handle to the form fill module, aseturned by FPDFDOC_InitFormFillEnvironment</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FORM_OnAfterLoadPage(IntPtr page, IntPtr form_handle)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// Call this after the page has loaded and before any form operation on it.
					FORM_OnAfterLoadPage_native(page, form_handle);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// This method is required for implementing all the form related functions. Should be
		/// invoked before user closes the PDF page.
		/// </summary>
		/// <param name="page">Handle to the loaded page.</param>
		/// <param name="form_handle">Handle to the form fill module, aseturned by FPDFDOC_InitFormFillEnvironment</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FORM_OnBeforeClosePage(IntPtr page, IntPtr form_handle)
		{
			using (Lock.SyncMT)
			{
				try
				{
					FORM_OnBeforeClosePage_native(page, form_handle);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Perform the javascript action of document.
		/// </summary>
		/// <param name="form_handle">Handle to the form fill module, aseturned by FPDFDOC_InitFormFillEnvironment</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FORM_DoDocumentJSAction(IntPtr form_handle)
		{
			using (Lock.SyncMT)
			{
				try
				{
					FORM_DoDocumentJSAction_native(form_handle);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}

		/// <summary>
		/// Perform the open action of document.
		/// </summary>
		/// <param name="form_handle">Handle to the form fill module, aseturned by FPDFDOC_InitFormFillEnvironment</param>
		[HandleProcessCorruptedStateExceptions]
		public static void FORM_DoDocumentOpenAction(IntPtr form_handle)
		{
			using (Lock.SyncMT)
			{
				try
				{
					FORM_DoDocumentOpenAction_native(form_handle);
				}
				catch (AccessViolationException ex)
				{
					throw new FatalErrorException(ex);
				}
			}
		}


		#endregion //Form-Environment
	}
}
