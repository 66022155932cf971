/*
 * Wraps native PDF image-object, bitmap and text-object calls as static methods of the partial
 * Pdfium class. Most wrappers follow one pattern: open a using scope on Lock.SyncMT, call the
 * matching _native entry point, and rethrow an AccessViolationException as a FatalErrorException.
 * Some results pass through PLE before they are returned. A few wrappers add managed work: the
 * palette reader copies native memory into an int array, the text getters ask for a size and then
 * fill a buffer, and the matrix overloads pack six floats into an FS_MATRIX. GetTextsFromItems
 * rebuilds a text object's string from its per-character items, adding spaces where gaps between
 * the calculated character positions call for them, and it feeds both FPDFTextObj_GetTextFromItems
 * overloads.
 */
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.Exceptions;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

namespace PelroDor.Pdf
{
	public static partial class Pdfium
	{
		/// <summary>
		/// The attribute lets the catch below receive an AccessViolationException raised inside
		/// native code on .NET Framework, where ordinary catch blocks skip such corrupted-state
		/// exceptions. The same attribute sits on each locked wrapper in this file.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FPDFImageObj_GetInlineDict(IntPtr image_obj)
		{
			// The using scope on Lock.SyncMT is disposed when the block exits, whether by return
			// or by exception. The same scope wraps each native call below.
			using (Lock.SyncMT)
			{
				// The native result goes through PLE before it is returned. An access violation is
				// rethrown as a FatalErrorException built from the original exception.
				try { return PLE(FPDFImageObj_GetInlineDict_native(image_obj)); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFImageObj_IsInline(IntPtr image_obj)
		{
			using (Lock.SyncMT)
			{
				try { return PLE(FPDFImageObj_IsInline_native(image_obj)); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		internal static bool FPDFImageObj_LoadFromStream(IntPtr image_obj, IntPtr stream, bool bInline)
		{
			using (Lock.SyncMT)
			{
				// Unlike the public image-object wrappers around it, this method returns the
				// native result directly, without PLE.
				try { return FPDFImageObj_LoadFromStream_native(image_obj, stream, bInline); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFImageObj_SetJpegImage(IntPtr image_obj, byte[] imageData)
		{
			using (Lock.SyncMT)
			{
				// A null imageData is sent with a length of 0, so the Length read never fails.
				// Otherwise the full array length is given.
				try { return PLE(FPDFImageObj_SetJpegImage_native(image_obj, imageData, imageData == null ? 0 : imageData.Length)); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFImageObj_GetPixelSize(IntPtr image_obj, out int width, out int height)
		{
			using (Lock.SyncMT)
			{
				// width and height are assigned through out parameters by the native call. The
				// bool result passes through PLE like its neighbours.
				try { return PLE(FPDFImageObj_GetPixelSize_native(image_obj, out width, out height)); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFImageObj_SetBitmap(IntPtr pages, int nCount, IntPtr image_object, IntPtr bitmap, ImageCompression compress)
		{
			using (Lock.SyncMT)
			{
				try { return PLE(FPDFImageObj_SetBitmap_native(pages, nCount, image_object, bitmap, compress)); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static BitmapFormats FPDFBitmap_GetFormat(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try { return FPDFBitmap_GetFormat_native(bitmap); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static int FFPDFBitmap_GetPaletteSize(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try { return FFPDFBitmap_GetPaletteSize_native(bitmap); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static int[] FFPDFBitmap_GetPalette(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// The size comes from the public wrapper, so this method enters a Lock.SyncMT
					// scope a second time while still inside its own.
					var nPalette = FFPDFBitmap_GetPaletteSize(bitmap);
					// An empty palette gives null, not an empty array, so callers must test for
					// null.
					if (nPalette == 0) return null;
					var pPalette = FFPDFBitmap_GetPalette_native(bitmap);
					// A zero pointer also gives null, so a bitmap that reports entries but returns
					// no palette pointer still yields null.
					if (pPalette == IntPtr.Zero) return null;

					// Marshal.Copy reads nPalette 32-bit values from native memory into the new
					// array. For a palette size of 256, that is 1024 bytes.
					var palette = new int[nPalette];
					Marshal.Copy(pPalette, palette, 0, nPalette);
					return palette;
				}
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static int FFPDFBitmap_GetBPP(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try { return FFPDFBitmap_GetBPP_native(bitmap); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FFPDFBitmap_IsAlphaMask(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try { return FFPDFBitmap_IsAlphaMask_native(bitmap); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FFPDFBitmap_HasAlpha(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try { return FFPDFBitmap_HasAlpha_native(bitmap); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FFPDFBitmap_IsOpaqueImage(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try { return FFPDFBitmap_IsOpaqueImage_native(bitmap); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FFPDFBitmap_IsCmykImage(IntPtr bitmap)
		{
			using (Lock.SyncMT)
			{
				try { return FFPDFBitmap_IsCmykImage_native(bitmap); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static int FFPDFBitmap_GetPaletteEntry(IntPtr bitmap, int index)
		{
			using (Lock.SyncMT)
			{
				// index is passed to the native call as given. FFPDFBitmap_GetPaletteSize gives
				// the number of entries a caller can pick from.
				try { return FFPDFBitmap_GetPaletteEntry_native(bitmap, index); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FFPDFBitmap_SetPaletteEntry(IntPtr bitmap, int index, int color)
		{
			using (Lock.SyncMT)
			{
				try { FFPDFBitmap_SetPaletteEntry_native(bitmap, index, color); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FFPDFBitmap_CopyPalette(IntPtr bitmap, int[] palette)
		{
			using (Lock.SyncMT)
			{
				// A null palette is sent with a count of 0. Otherwise the count is the array
				// length.
				try { FFPDFBitmap_CopyPalette_native(bitmap, palette, palette == null ? 0 : palette.Length); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FFPDFBitmap_Clone(IntPtr bitmap, FX_RECT clip = null)
		{
			using (Lock.SyncMT)
			{
				// clip defaults to null and is passed to the native call unchanged, along with the
				// source bitmap.
				try { return FFPDFBitmap_Clone_native(bitmap, clip); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FFPDFBitmap_CloneConvert(IntPtr bitmap, BitmapFormats format)
		{
			using (Lock.SyncMT)
			{
				try { return FFPDFBitmap_CloneConvert_native(bitmap, format); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FFPDFBitmap_StretchTo(IntPtr bitmap, int width, int height, ImageInterpolation flags = ImageInterpolation.Default, FX_RECT clip = null)
		{
			using (Lock.SyncMT)
			{
				// flags defaults to ImageInterpolation.Default and clip to null, and both are
				// passed on unchanged with the target width and height.
				try { return FFPDFBitmap_StretchTo_native(bitmap, width, height, flags, clip); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FFPDFBitmap_TransformTo(IntPtr bitmap, FS_MATRIX matrix, ref int left, ref int top, ImageInterpolation flags = ImageInterpolation.Default, FX_RECT pClip = null)
		{
			using (Lock.SyncMT)
			{
				// left and top are passed by reference, so after the call the caller's variables
				// hold whatever values the native transform left in them.
				try { return FFPDFBitmap_TransformTo_native(bitmap, matrix, ref left, ref top, flags, pClip); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FFPDFBitmap_GetAlphaMask(IntPtr bitmap, FX_RECT pClip = null)
		{
			using (Lock.SyncMT)
			{
				try { return FFPDFBitmap_GetAlphaMask_native(bitmap, pClip); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FFPDFBitmap_SwapXY(IntPtr bitmap, bool bXFlip, bool bYFlip, FX_RECT pClip = null)
		{
			using (Lock.SyncMT)
			{
				// The two flip flags and the optional clip go to the native call as received.
				// pClip defaults to null.
				try { return FFPDFBitmap_SwapXY_native(bitmap, bXFlip, bYFlip, pClip); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static IntPtr FFPDFBitmap_FlipImage(IntPtr bitmap, bool bXFlip, bool bYFlip)
		{
			using (Lock.SyncMT)
			{
				try { return FFPDFBitmap_FlipImage_native(bitmap, bXFlip, bYFlip); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FFPDFBitmap_CopyAlphaMask(IntPtr bitmap, IntPtr mask, FX_RECT pClip = null)
		{
			using (Lock.SyncMT)
			{
				try { return FFPDFBitmap_CopyAlphaMask_native(bitmap, mask, pClip); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_ConvertFormat(IntPtr bitmap, BitmapFormats format)
		{
			using (Lock.SyncMT)
			{
				try { return FPDFBitmap_ConvertFormat_native(bitmap, format); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FPDFBitmap_Clear(IntPtr bitmap, uint color)
		{
			using (Lock.SyncMT)
			{
				try { FPDFBitmap_Clear_native(bitmap, color); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static uint FPDFBitmap_GetPixel(IntPtr bitmap, int x, int y)
		{
			using (Lock.SyncMT)
			{
				try { return FPDFBitmap_GetPixel_native(bitmap, x, y); }
				catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FPDFBitmap_SetPixel(IntPtr bitmap, int x, int y, uint color)
		{
			using (Lock.SyncMT)
			{
				try { FPDFBitmap_SetPixel_native(bitmap, x, y, color); }
				catch (AccessViolationException ex) { throw new FatalErrorException(ex); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_LoadChannel(IntPtr dstBitmap, BitmapChannels dstChannel, IntPtr srcBitmap, BitmapChannels srcChannel)
		{
			using (Lock.SyncMT)
			{
				// Two overloads share this name: this one takes a source bitmap and its channel,
				// and the next one takes a single int value for the channel.
				try { return FPDFBitmap_LoadChannel_native(dstBitmap, dstChannel, srcBitmap, srcChannel); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_LoadChannel(IntPtr bitmap, BitmapChannels channel, int value)
		{
			using (Lock.SyncMT)
			{
				try { return FPDFBitmap_LoadChannel_native(bitmap, channel, value); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_MultiplyAlpha(IntPtr bitmap, int multiplier)
		{
			using (Lock.SyncMT)
			{
				// Two overloads share this name: this one takes an int multiplier, and the next
				// one takes a second bitmap pointer as the alpha mask.
				try { return FPDFBitmap_MultiplyAlpha_native(bitmap, multiplier); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_MultiplyAlpha(IntPtr bitmap, IntPtr alphaMask)
		{
			using (Lock.SyncMT)
			{
				try { return FPDFBitmap_MultiplyAlpha_native(bitmap, alphaMask); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_TransferBitmap(IntPtr bitmap, int dest_left, int dest_top, int width, int height, IntPtr pSrcBitmap, int src_left, int src_top)
		{
			using (Lock.SyncMT)
			{
				try { return FPDFBitmap_TransferBitmap_native(bitmap, dest_left, dest_top, width, height, pSrcBitmap, src_left, src_top); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_TransferMask(IntPtr bitmap, int dest_left, int dest_top, int width, int height, IntPtr pBitmapMask, uint color, int src_left, int src_top, int alpha_flag = 0)
		{
			using (Lock.SyncMT)
			{
				// alpha_flag defaults to 0. All ten arguments reach the native call in the order
				// received.
				try { return FPDFBitmap_TransferMask_native(bitmap, dest_left, dest_top, width, height, pBitmapMask, color, src_left, src_top, alpha_flag); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_CompositeBitmap(IntPtr bitmap, int dest_left, int dest_top, int width, int height, IntPtr pSrcBitmap, int src_left, int src_top, BlendTypes blend_type = BlendTypes.FXDIB_BLEND_NORMAL, FX_RECT pClipRgn = null, bool bRgbByteOrder = false)
		{
			using (Lock.SyncMT)
			{
				// blend_type defaults to FXDIB_BLEND_NORMAL, pClipRgn to null and bRgbByteOrder to
				// false. Every argument reaches the native call in the order received.
				try { return FPDFBitmap_CompositeBitmap_native(bitmap, dest_left, dest_top, width, height, pSrcBitmap, src_left, src_top, blend_type, pClipRgn, bRgbByteOrder); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_CompositeMask(IntPtr bitmap, int dest_left, int dest_top, int width, int height, IntPtr pMaskBitmap, uint color, int src_left, int src_top, BlendTypes blend_type = BlendTypes.FXDIB_BLEND_NORMAL, FX_RECT pClipRgn = null, bool bRgbByteOrder = false, int alpha_flag = 0)
		{
			using (Lock.SyncMT)
			{
				// Same defaults as FPDFBitmap_CompositeBitmap, plus alpha_flag at 0. The mask
				// bitmap is combined with the single color value.
				try { return FPDFBitmap_CompositeMask_native(bitmap, dest_left, dest_top, width, height, pMaskBitmap, color, src_left, src_top, blend_type, pClipRgn, bRgbByteOrder, alpha_flag); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_CompositeRect(IntPtr bitmap, int dest_left, int dest_top, int width, int height, uint color, int alpha_flag = 0)
		{
			using (Lock.SyncMT)
			{
				// alpha_flag defaults to 0, so callers that pass only a color get the native
				// default handling for it.
				try { return FPDFBitmap_CompositeRect_native(bitmap, dest_left, dest_top, width, height, color, alpha_flag); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_ConvertColorScale(IntPtr bitmap, uint forecolor, uint backcolor)
		{
			using (Lock.SyncMT)
			{
				try { return FPDFBitmap_ConvertColorScale_native(bitmap, forecolor, backcolor); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static bool FPDFBitmap_DitherFS(IntPtr bitmap, uint[] pPalette, FX_RECT pRect = null)
		{
			using (Lock.SyncMT)
			{
				// The palette length is read here before the native call, so pPalette must not be
				// null. A null pRect is passed on unchanged.
				try { return FPDFBitmap_DitherFS_native(bitmap, pPalette, pPalette.Length, pRect); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FPDFTextObj_SetText(IntPtr textObject, string text, Encoding enc = default(Encoding))
		{
			using (Lock.SyncMT)
			{
				try
				{
					// A null text returns at once and leaves the text object as it was, rather
					// than clearing it.
					if (text == null) return;
					// Platform.StringToAnsi turns the string into bytes using enc, which stays
					// null when the caller gives no encoding.
					var data = Platform.StringToAnsi(text, enc);
					FPDFTextObj_SetText_native(textObject, data);
				}
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static string FPDFTextObj_GetText(IntPtr textObject, Encoding enc = default(Encoding))
		{
			using (Lock.SyncMT)
			{
				try
				{
					// The first call, with a null buffer and size 0, only asks for the byte count.
					// The second call fills a buffer of exactly that size.
					var nText = FPDFTextObj_GetText_native(textObject, null, 0);
					// A zero or negative count gives an empty string, never null.
					if (nText <= 0) return "";
					var buffer = new byte[nText];
					FPDFTextObj_GetText_native(textObject, buffer, nText);
					// The bytes are decoded with the same enc the caller passed, null by default.
					return Platform.AnsiToString(buffer, enc);
				}
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FPDFTextObj_SetTextUnicode(IntPtr textObject, string text)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// A null text returns without a native call. Otherwise the managed string goes
					// to the native call as it is.
					if (text == null) return;
					FPDFTextObj_SetTextUnicode_native(textObject, text);
				}
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static string FPDFTextObj_GetTextUnicode(IntPtr textObject)
		{
			using (Lock.SyncMT)
			{
				try
				{
					// Same two-call pattern as FPDFTextObj_GetText: a null buffer asks for the
					// byte count, then a second call fills the buffer.
					int nText = FPDFTextObj_GetTextUnicode_native(textObject, null, 0);
					if (nText <= 0) return "";
					var buffer = new byte[nText];
					FPDFTextObj_GetTextUnicode_native(textObject, buffer, nText);
					// The last two bytes are left out of decoding. A count of 6 therefore decodes
					// the first 4 bytes into two UTF-16 little-endian characters and drops the
					// final pair.
					return Encoding.Unicode.GetString(buffer, 0, buffer.Length - 2);
				}
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static int FPDFTextObj_CountItems(IntPtr textObject)
		{
			using (Lock.SyncMT)
			{
				try { return FPDFTextObj_CountItems_native(textObject); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static int FPDFTextObj_CountChars(IntPtr textObject)
		{
			using (Lock.SyncMT)
			{
				try { return FPDFTextObj_CountChars_native(textObject); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FPDFTextObj_GetItemInfo(IntPtr textObject, int index, out int charCode, out float originX, out float originY)
		{
			using (Lock.SyncMT)
			{
				// Item indices cover every item, including the ones GetTextsFromItems treats as
				// gaps because their char code is -1. They can therefore run past
				// FPDFTextObj_CountChars.
				try { FPDFTextObj_GetItemInfo_native(textObject, index, out charCode, out originX, out originY); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FPDFTextObj_GetCharInfo(IntPtr textObject, int index, out int charCode, out float kerning)
		{
			using (Lock.SyncMT)
			{
				// This overload returns the kerning value for the char. The next one returns its
				// origin coordinates.
				try { FPDFTextObj_GetCharInfo_native(textObject, index, out charCode, out kerning); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FPDFTextObj_GetCharInfo(IntPtr textObject, int index, out int charCode, out float originX, out float originY)
		{
			using (Lock.SyncMT)
			{
				try { FPDFTextObj_GetCharInfo_native(textObject, index, out charCode, out originX, out originY); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FPDFTextObj_GetTextMatrix(IntPtr textObject, out float a, out float b, out float c, out float d, out float e, out float f)
		{
			using (Lock.SyncMT)
			{
				try { FPDFTextObj_GetTextMatrix_native(textObject, out a, out b, out c, out d, out e, out f); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		/// <summary>
		/// Needs no lock or catch of its own, because the six-float overload it calls has both. It
		/// packs a to f into a new FS_MATRIX.
		/// </summary>
		public static void FPDFTextObj_GetTextMatrix(IntPtr textObject, out FS_MATRIX matrix)
		{
			float a, b, c, d, e, f;
			FPDFTextObj_GetTextMatrix(textObject, out a, out b, out c, out d, out e, out f);
			matrix = new FS_MATRIX { a = a, b = b, c = c, d = d, e = e, f = f };
		}

		/// <summary>
		/// Same as the out overload, but returns the packed matrix.
		/// </summary>
		public static FS_MATRIX FPDFTextObj_GetTextMatrix(IntPtr textObject)
		{
			float a, b, c, d, e, f;
			FPDFTextObj_GetTextMatrix(textObject, out a, out b, out c, out d, out e, out f);
			return new FS_MATRIX { a = a, b = b, c = c, d = d, e = e, f = f };
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FPDFTextObj_SetTextMatrix(IntPtr textObject, float a, float b, float c, float d, float e, float f)
		{
			using (Lock.SyncMT)
			{
				try { FPDFTextObj_SetTextMatrix_native(textObject, a, b, c, d, e, f); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		/// <summary>
		/// Spreads the matrix into six floats for the locked overload, in the same a to f order
		/// used when reading it.
		/// </summary>
		public static void FPDFTextObj_SetTextMatrix(IntPtr textObject, FS_MATRIX matrix) => FPDFTextObj_SetTextMatrix(textObject, matrix.a, matrix.b, matrix.c, matrix.d, matrix.e, matrix.f);

		[HandleProcessCorruptedStateExceptions]
		public static void FPDFTextObj_SetTextRaw(IntPtr textObject, int countChars, int[] chars, float[] kernings)
		{
			using (Lock.SyncMT)
			{
				// chars and kernings are passed as they are, alongside countChars, so the caller
				// must make their lengths match that count.
				try { FPDFTextObj_SetText_native(textObject, countChars, chars, kernings); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		[HandleProcessCorruptedStateExceptions]
		public static void FPDFTextObj_SetEmpty(IntPtr textObject)
		{
			using (Lock.SyncMT)
			{
				try { FPDFTextObj_SetEmpty_native(textObject); }
				catch (AccessViolationException x) { throw new FatalErrorException(x); }
			}
		}

		/// <summary>
		/// Rebuilds a text object's text from its character items and hands it back twice: as
		/// UTF-16 chars, and as the low byte of each char. Returns false, with both outputs null,
		/// when the object has no font or no chars.
		/// </summary>
		private static bool GetTextsFromItems(IntPtr textObject, out byte[] ascii, out char[] unicode)
		{
			ascii = null;
			unicode = null;
			// The font is needed to map each char code to Unicode below. Without it nothing is
			// built.
			var pFont = FPDFTextObj_GetFont(textObject);
			if (pFont == IntPtr.Zero) return false;

			var countChars = FPDFTextObj_CountChars(textObject);
			if (countChars == 0) return false;
			var spaceCharWidth = 0f;
			// spaceCharWidth is the divisor that turns a gap between character positions into a
			// number of spaces.
			FPDFTextObj_GetSpaceCharWidth(textObject, out spaceCharWidth);

			// Two floats are calculated per char. lastPosIdx below steps through this array two at
			// a time, one pair per char added.
			float[] itemCharPos = new float[countChars * 2];
			FPDFTextObj_CalcCharPos(textObject, itemCharPos);

			int lastPosIdx = 0;
			var chars = new List<char>();
			FPDFTextObj_GetSpaceCharWidth(textObject, out spaceCharWidth);

			int spaceCount = 0;
			for (int i = 0; i < countChars; i++)
			{
				int item_charCode;
				float item_originX, item_originY;
				FPDFTextObj_GetItemInfo(textObject, i, out item_charCode, out item_originX, out item_originY);

				// An item whose char code is -1 is handled as a gap between chars, but only once
				// at least one char has been added.
				if (item_charCode == -1 && lastPosIdx > 0)
				{
					// The loop treats gap items as not counted in countChars, so the bound grows
					// by one for each gap. This keeps the loop going until every char item is
					// read. For A, gap, B the count starts at 2, becomes 3 at i = 1, and B is read
					// at i = 2.
					countChars++;
					// Add extra space if needed
					var diff = itemCharPos[lastPosIdx] - itemCharPos[lastPosIdx - 1];
					// diff is the first position of the next char's pair minus the last position
					// of the previous char's pair, and spaces already emitted just before the gap
					// are subtracted. With positions 0, 5, 12, 17 after one char, lastPosIdx is 2
					// and diff is 12 - 5 = 7. With a space width of 3, (int)(7 / 3) = 2 spaces are
					// added, or 1 if the previous char was a space. A narrower gap still gets one
					// space when diff exceeds 1.0 and no space precedes it, so a diff of 2 with
					// width 3 yields one space.
					var diffSpaces = (int)(diff / spaceCharWidth) - spaceCount;
					if (diffSpaces > 0)
						chars.AddRange(new string(' ', diffSpaces));
					else if (diff > 1.0 && spaceCount == 0)
						chars.Add(' ');
				}
				else
				{
					var unicodeChar = FPDFFont_UnicodeFromCharCode(pFont, item_charCode);
					// A char code the font cannot map comes back as '\0', and the raw code is then
					// cast to a char and used itself.
					var unicodeCharWithFallback = unicodeChar == '\0' ? (char)item_charCode : unicodeChar;
					chars.Add(unicodeCharWithFallback);
					// spaceCount holds how many spaces in a row end the text so far. Any other
					// char resets it to 0.
					spaceCount = unicodeCharWithFallback == ' ' ? spaceCount + 1 : 0;
					// lastPosIdx advances only for real chars, which keeps it aligned with the
					// position pairs.
					lastPosIdx += 2;
				}
			}

			unicode = new char[chars.Count];
			ascii = new byte[chars.Count];
			for (int i = 0; i < chars.Count; i++)
			{
				unicode[i] = chars[i];
				// The cast keeps only the low 8 bits, so U+00E9 becomes 0xE9 and U+0141 becomes
				// 0x41. The byte array is decoded later with a code page.
				ascii[i] = (byte)chars[i];
			}
			return true;
		}

		public static string FPDFTextObj_GetTextFromItems(IntPtr textObject, int codePage)
		{
			// Only the byte output is used here. A false result from GetTextsFromItems gives an
			// empty string.
			if (!GetTextsFromItems(textObject, out var ascii, out _)) return "";
			// Code page 0 selects DefaultAnsiEncoding. Any other value goes to
			// Encoding.GetEncoding, which throws for a code page it does not support.
			var encoding = codePage != 0 ? Encoding.GetEncoding(codePage) : DefaultAnsiEncoding;
			return encoding.GetString(ascii);
		}

		public static string FPDFTextObj_GetTextFromItems(IntPtr textObject)
		{
			// The UTF-16 output is used directly, so chars beyond a single byte survive here but
			// not in the code-page overload.
			if (!GetTextsFromItems(textObject, out _, out var unicode)) return "";
			return new string(unicode);
		}

		/// <summary>
		/// Code page 0 becomes a null encoding, which FPDFTextObj_GetText passes on to
		/// Platform.AnsiToString.
		/// </summary>
		public static string FPDFTextObj_GetText(IntPtr textObject, int codePage) => FPDFTextObj_GetText(textObject, codePage != 0 ? Encoding.GetEncoding(codePage) : null);
	}
}
