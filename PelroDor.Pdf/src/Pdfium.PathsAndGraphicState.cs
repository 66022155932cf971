/*
 * Exposes native PDF functions for form content objects, page object lists, path objects, raw
 * paths and the graphics-state properties of page objects (line width, dashes, joins, caps, blend
 * mode and more) as static methods taking and returning raw IntPtr handles. Every method that
 * reaches native code does so inside `using (Lock.SyncMT)`, so these calls are serialized with any
 * other code that takes the same lock, and the lock is released when the call returns or throws.
 * An AccessViolationException raised during the native call is caught and rethrown as
 * FatalErrorException. The mutating path calls (append, copy, set point, point-count changes) also
 * call PLE() right after the native call, while the lock is still held. Convenience overloads
 * build or unpack FS_MATRIX, FS_RECTF and FS_PATHPOINTF values, and GetPoints and GetDashArray
 * copy native buffers into managed arrays before the lock is released.
 */
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.Exceptions;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;

namespace PelroDor.Pdf
{
    public static partial class Pdfium
    {
        /// <summary>
        /// On .NET Framework this attribute lets the catch below see AccessViolationException, a
        /// corrupted-state exception that the runtime otherwise does not deliver to managed catch
        /// blocks; every wrapper in this class carries it for the same reason.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFFormContent_GetDocument(IntPtr contentObject)
        {
            // The try sits inside the using, so the lock is still held while the native call runs
            // and while FatalErrorException is constructed and thrown, and it is released on the
            // way out in both cases.
            using (Lock.SyncMT)
                try
                {
                    // The handle is passed through unchanged and the native result is returned as
                    // is; no IntPtr.Zero check is made on either side.
                    return FPDFFormContent_GetDocument_native(contentObject);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The native bool result is returned unchanged; a false result is not turned into an
        /// exception here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFFormContent_Parse(IntPtr contentObject)
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFFormContent_Parse_native(contentObject);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// All four handles are forwarded without managed checks. Callers that have no parent
        /// resources use the three-argument overload below.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFFormContent_Create(IntPtr doc, IntPtr stream, IntPtr pageRes, IntPtr parentRes)
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFFormContent_Create_native(doc, stream, pageRes, parentRes);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Passes IntPtr.Zero as parentRes. The lock is taken only once, inside the four-argument
        /// overload this delegates to.
        /// </summary>
        public static IntPtr FPDFFormContent_Create(IntPtr doc, IntPtr stream, IntPtr pageRes)
            => FPDFFormContent_Create(doc, stream, pageRes, IntPtr.Zero);

        /// <summary>
        /// Nothing here clears the caller's IntPtr, so the caller's variable still holds the old
        /// value after this call returns.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFFormContent_Delete(IntPtr contentObject)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFFormContent_Delete_native(contentObject);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFFormContent_GetStream(IntPtr contentObject)
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFFormContent_GetStream_native(contentObject);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The index goes to native code unchecked, so range validation against
        /// FPDFPageObjectList_CountObject is up to the caller.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPageObjectList_GetObject(IntPtr list, int index)
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFPageObjectList_GetObject_native(list, index);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Count and GetObject each take and release the lock separately, so a loop that reads the
        /// count once and then fetches objects by index is not atomic with respect to other threads
        /// that edit the same list.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFPageObjectList_CountObject(IntPtr list)
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFPageObjectList_CountObject_native(list);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The index is forwarded unchecked. When removing several objects by index in one pass,
        /// later indices read before the first removal may no longer point at the same objects.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObjectList_RemoveObject(IntPtr list, int index)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObjectList_RemoveObject_native(list, index);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The page object handle and the position are forwarded unchecked, with no IntPtr.Zero or
        /// range test in managed code.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObjectList_InsertObject(IntPtr list, IntPtr page_object, int index)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObjectList_InsertObject_native(list, page_object, index);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Returns nothing. The computed box is not handed back by this wrapper, so any value
        /// derived from it has to be read through another call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPathObj_CalcBoundingBox(IntPtr path_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPathObj_CalcBoundingBox_native(path_obj);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The returned IntPtr is passed on as is; it is the kind of value the FPDFPath_* methods
        /// below take as their path argument.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPathObj_GetPath(IntPtr path_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFPathObj_GetPath_native(path_obj);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The FillModes enum is marshalled directly as the native return type, so a value with no
        /// named member still comes back as a FillModes.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static FillModes FPDFPathObj_GetFillType(IntPtr path_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFPathObj_GetFillType_native(path_obj);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The FillModes value is passed to native code without managed validation.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPathObj_SetFillType(IntPtr path_obj, FillModes fillMode)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPathObj_SetFillType_native(path_obj, fillMode);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFPathObj_GetIsStroke(IntPtr path_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFPathObj_GetIsStroke_native(path_obj);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The bool is passed directly, and its marshalled form is set by the native declaration.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPathObj_SetIsStroke(IntPtr path_obj, bool isStroke)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPathObj_SetIsStroke_native(path_obj, isStroke);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The six floats are the matrix coefficients a through f, written by native code straight
        /// into the caller's out variables.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPathObj_GetMatrix(IntPtr path_obj, out float a, out float b, out float c, out float d, out float e, out float f)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPathObj_GetMatrix_native(path_obj, out a, out b, out c, out d, out e, out f);
                }
                catch (AccessViolationException ex)
                {
                    // The caught exception is named ex because e is already the name of the sixth
                    // out parameter.
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// Has no corrupted-state attribute and takes no lock of its own, because the out overload
        /// it calls does both. The lock is therefore released before the struct is built.
        /// </summary>
        public static FS_MATRIX FPDFPathObj_GetMatrix(IntPtr path_obj)
        {
            // Each out value is copied into the FS_MATRIX field with the same name, so the order
            // a, b, c, d, e, f matches the six-float overload exactly.
            FPDFPathObj_GetMatrix(path_obj, out float a, out float b, out float c, out float d, out float e, out float f);
            return new FS_MATRIX()
            {
                a = a,
                b = b,
                c = c,
                d = d,
                e = e,
                f = f,
            };
        }


        /// <summary>
        /// The catch variable is ex here too, because e is one of the six float parameters.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPathObj_SetMatrix(IntPtr path_obj, float a, float b, float c, float d, float e, float f)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPathObj_SetMatrix_native(path_obj, a, b, c, d, e, f);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// Unpacks the struct in the order a, b, c, d, e, f, so passing an FS_MATRIX sets the same
        /// matrix as passing its six fields to the overload above.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPathObj_SetMatrix(IntPtr path_obj, FS_MATRIX matrix)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPathObj_SetMatrix_native(path_obj, matrix.a, matrix.b, matrix.c, matrix.d, matrix.e, matrix.f);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// Returns the native handle unchanged. An IntPtr.Zero result is not turned into an
        /// exception.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPath_Create()
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFPath_Create_native();
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// The caller's IntPtr keeps its value after this call, so the caller is responsible for
        /// not passing it on again.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPath_Delete(IntPtr path)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_Delete_native(path);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// A single locked call. Pairing it with GetPointX or GetPointY in a loop takes and
        /// releases the lock once per call, so the path can change between calls if other threads
        /// edit it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFPath_GetPointCount(IntPtr path)
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFPath_GetPointCount_native(path);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// The PathPointFlags enum is marshalled directly as the native return type. The index is
        /// forwarded unchecked.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static PathPointFlags FPDFPath_GetFlag(IntPtr path, int index)
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFPath_GetFlag_native(path, index);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// Native code reports the coordinate through an out float, which is returned here. For
        /// many points, FPDFPath_GetPoints reads them all under one hold of the lock instead of one
        /// lock per coordinate.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float FPDFPath_GetPointX(IntPtr path, int index)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_GetPointX_native(path, index, out float x);
                    return x;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// Mirrors GetPointX for the Y coordinate, with the same one-lock-per-call cost and
        /// unchecked index.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float FPDFPath_GetPointY(IntPtr path, int index)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_GetPointY_native(path, index, out float y);
                    return y;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// Returns null when native code gives no buffer, an empty array when the point count is
        /// zero or negative, and otherwise one copied FS_PATHPOINTF per point. The pointer and the
        /// count are both read under the same hold of the lock, so no other locked call can change
        /// the path between them.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static FS_PATHPOINTF[] FPDFPath_GetPoints(IntPtr path)
        {
            using (Lock.SyncMT)
                try
                {
                    // The count is read only after this pointer is found to be non-zero. This is
                    // the _native function directly, not the public wrapper, because the lock is
                    // already held.
                    IntPtr ptr = FPDFPath_GetPoints_native(path);
                    if (ptr == IntPtr.Zero)
                        return null;
                    int count = FPDFPath_GetPointCount_native(path);
                    // The empty-array case differs from the null returned when the pointer itself
                    // is IntPtr.Zero, so callers can tell a missing buffer from an empty path.
                    if (count <= 0)
                        return new FS_PATHPOINTF[] { };
                    FS_PATHPOINTF[] result = new FS_PATHPOINTF[count];
                    // The stride is the marshalled size of one FS_PATHPOINTF. It is measured on
                    // the default element result[0], which exists because the array was just
                    // allocated with count > 0.
                    var stSize = Marshal.SizeOf(result[0]);
                    for (int i = 0; i < count; i++)
                    {
                        // The address of element i is the base plus i strides. For example, if the
                        // struct marshalled to 12 bytes, element 3 would start 36 bytes past ptr.
                        // ToInt64 keeps the arithmetic valid on both 32-bit and 64-bit processes.
                        IntPtr addr = new IntPtr(ptr.ToInt64() + stSize * i);
                        // Each element is copied into managed memory while the lock is still held,
                        // so the returned array does not depend on the native buffer after this
                        // method exits.
                        result[i] = Marshal.PtrToStructure<FS_PATHPOINTF>(addr);
                    }
                    return result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// The native function writes left, top, right and bottom as separate out values. They are
        /// assigned to FS_RECTF by field name, so the struct's field order does not matter here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static FS_RECTF FPDFPath_GetBoundingBox(IntPtr path)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_GetBoundingBox_native(path, out float left, out float top, out float right, out float bottom);
                    return new FS_RECTF()
                    {
                        left = left,
                        right = right,
                        top = top,
                        bottom = bottom,
                    };
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// Same as FPDFPath_GetBoundingBox, but line_width and miter_limit are forwarded to the
        /// native call unchanged, with no range check on either.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static FS_RECTF FPDFPath_GetBoundingBoxEx(IntPtr path, float line_width, float miter_limit)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_GetBoundingBoxEx_native(path, line_width, miter_limit, out float left, out float top, out float right, out float bottom);
                    return new FS_RECTF()
                    {
                        left = left,
                        right = right,
                        top = top,
                        bottom = bottom,
                    };
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFPath_IsRect(IntPtr path)
        {
            using (Lock.SyncMT)
                try
                {
                    return FPDFPath_IsRect_native(path);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// Unpacks the matrix in the order a, b, c, d, e, f after the path and source handles, then
        /// calls PLE().
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPath_AppendEx(IntPtr path, IntPtr src, FS_MATRIX matrix)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_AppendEx_native(path, src, matrix.a, matrix.b, matrix.c, matrix.d, matrix.e, matrix.f);
                    // PLE() runs while the lock is still held and inside the try, so no other
                    // Lock.SyncMT-guarded call can run between the native append and it. An
                    // AccessViolationException from either call becomes FatalErrorException.
                    PLE();
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Forwards both handles and then calls PLE() under the same lock. This is
        /// FPDFPath_AppendEx without a matrix argument.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPath_Append(IntPtr path, IntPtr src)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_Append_native(path, src);
                    PLE();
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The rectangle is passed as left, bottom, right, top, which is not the order
        /// GetBoundingBox receives its values in. For example, left 10, top 100, right 50, bottom
        /// 20 reaches native code as (10, 20, 50, 100).
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPath_AppendRect(IntPtr path, FS_RECTF rect)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_AppendRect_native(path, rect.left, rect.bottom, rect.right, rect.top);
                    PLE();
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The argument order is destination path first, then source, the same order the append
        /// calls use.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPath_Copy(IntPtr path, IntPtr src)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_Copy_native(path, src);
                    PLE();
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The struct is split into X, Y and Flags for the native call. The index is not checked
        /// against the point count in managed code.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPath_SetPoint(IntPtr path, int index, FS_PATHPOINTF point)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_SetPoint_native(path, index, point.X, point.Y, point.Flags);
                    PLE();
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The count is forwarded as given. Zero or negative values are not rejected here, and
        /// PLE() follows under the same lock.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPath_SetPointCount(IntPtr path, int count)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_SetPointCount_native(path, count);
                    PLE();
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Forwards the count unchanged, like FPDFPath_SetPointCount, and calls PLE() afterwards
        /// while the lock is held.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPath_AllocPointCount(IntPtr path, int count)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_AllocPointCount_native(path, count);
                    PLE();
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The count is forwarded as given, with PLE() after it. Nothing here checks the value for
        /// negatives or overflow.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPath_AddPointCount(IntPtr path, int count)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_AddPointCount_native(path, count);
                    PLE();
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The count goes to native code unchecked, and PLE() follows before the lock is released.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPath_TrimPoints(IntPtr path, int count)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_TrimPoints_native(path, count);
                    PLE();
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The six coefficients are forwarded in the order a through f.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPath_Transform(IntPtr path, float a, float b, float c, float d, float e, float f)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPath_Transform_native(path, a, b, c, d, e, f);
                }
                catch (AccessViolationException ex)
                {
                    // The catch variable is named ex because e is one of the matrix parameters.
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// The native function reports the width through an out float, which is returned directly.
        /// The getters below for miter limit, dash phase, flatness and smoothness follow the same
        /// pattern.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float FPDFPageObj_GetLineWidth(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    var width = 0.0f;
                    FPDFPageObj_GetLineWidth_native(page_obj, out width);
                    return width;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// The width is forwarded without a range check, so negative values reach native code
        /// unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetLineWidth(IntPtr page_obj, float width)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetLineWidth_native(page_obj, width);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Read through an out float like the line width, under its own hold of the lock.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float FPDFPageObj_GetMiterLimit(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    var miterLimit = 0.0f;
                    FPDFPageObj_GetMiterLimit_native(page_obj, out miterLimit);
                    return miterLimit;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetMiterLimit(IntPtr page_obj, float miterLimit)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetMiterLimit_native(page_obj, miterLimit);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Returned as given by native code. It is independent of the array returned by
        /// FPDFPageObj_GetDashArray, and each is read under a separate hold of the lock.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float FPDFPageObj_GetDashPhase(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    var dashPhase = 0.0f;
                    FPDFPageObj_GetDashPhase_native(page_obj, out dashPhase);
                    return dashPhase;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetDashPhase(IntPtr page_obj, float dashPhase)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetDashPhase_native(page_obj, dashPhase);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// LineJoin is marshalled directly as an out enum, so an undefined native value still comes
        /// back as a LineJoin without validation.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static LineJoin FPDFPageObj_GetLineJoin(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_GetLineJoin_native(page_obj, out LineJoin lineJoin);
                    return lineJoin;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetLineJoin(IntPtr page_obj, LineJoin lineJoin)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetLineJoin_native(page_obj, lineJoin);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Same out-enum pattern as FPDFPageObj_GetLineJoin, using the LineCap type.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static LineCap FPDFPageObj_GetLineCap(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_GetLineCap_native(page_obj, out LineCap lineCap);
                    return lineCap;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetLineCap(IntPtr page_obj, LineCap lineCap)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetLineCap_native(page_obj, lineCap);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Returns null both when the native call reports false and when it reports a count of zero
        /// or less, so callers cannot tell the two apart. Otherwise it copies count floats from the
        /// native buffer.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFPageObj_GetDashArray(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    var count = 0;
                    if (!FPDFPageObj_GetDashArray_native(page_obj, out count, out IntPtr ptr) || count <= 0)
                        return null;
                    float[] dash_array = new float[count];
                    // Copies exactly count floats into managed memory while the lock is held, so
                    // the returned array does not depend on the native buffer afterwards.
                    Marshal.Copy(ptr, dash_array, 0, count);
                    return dash_array;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// A null array is sent as length 0 together with a null pointer. Otherwise the managed
        /// array and its Length are passed in the same call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetDashArray(IntPtr page_obj, float[] dash)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetDashArray_native(page_obj, dash == null ? 0 : dash.Length, dash);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Read through an out float and returned unchanged, under the same pattern as the other
        /// float getters.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float FPDFPageObj_GetFlatness(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    var flatness = 0.0f;
                    FPDFPageObj_GetFlatness_native(page_obj, out flatness);
                    return flatness;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// The value is forwarded with no range check in managed code.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetFlatness(IntPtr page_obj, float flatness)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetFlatness_native(page_obj, flatness);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Same out-float pattern as the other getters.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float FPDFPageObj_GetSmoothness(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    var smoothness = 0.0f;
                    FPDFPageObj_GetSmoothness_native(page_obj, out smoothness);
                    return smoothness;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetSmoothness(IntPtr page_obj, float smoothness)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetSmoothness_native(page_obj, smoothness);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Native code returns an int, which is cast to BlendTypes. C# enum casts do not validate,
        /// so a number with no named member passes through as is.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static BlendTypes FPDFPageObj_GetBlendMode(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_GetBlendMode_native(page_obj, out int blendmode);
                    return (BlendTypes)blendmode;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// The enum is cast back to int for the native call, the reverse of the getter.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetBlendMode(IntPtr page_obj, BlendTypes blendMode)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetBlendMode_native(page_obj, (int)blendMode);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Same int-to-enum cast as the blend mode getter, so undefined numbers are returned
        /// unchanged as RenderIntent values.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static RenderIntent FPDFPageObj_GetRenderIntent(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_GetRenderIntent_native(page_obj, out int intent);
                    return (RenderIntent)intent;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// The RenderIntent value is cast to int for the native call without managed validation.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetRenderIntent(IntPtr page_obj, RenderIntent renderIntent)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetRenderIntent_native(page_obj, (int)renderIntent);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Unlike blend mode and render intent, the OverprintModes enum is marshalled directly in
        /// the native signature, so no cast is needed here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static OverprintModes FPDFPageObj_GetOverprintMode(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_GetOverprintMode_native(page_obj, out OverprintModes overprintMode);
                    return overprintMode;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetOverprintMode(IntPtr page_obj, OverprintModes mode)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetOverprintMode_native(page_obj, mode);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// The native function writes the flag through an out bool, which is returned directly.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFPageObj_GetAlphaIsShapeFlag(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_GetAlphaIsShapeFlag_native(page_obj, out bool flag);
                    return flag;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }

        /// <summary>
        /// The bool is forwarded directly to the native setter under the lock.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetAlphaIsShapeFlag(IntPtr page_obj, bool flag)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_SetAlphaIsShapeFlag_native(page_obj, flag);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
        }

        /// <summary>
        /// Reads the flag through an out bool, the same way as FPDFPageObj_GetAlphaIsShapeFlag.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFPageObj_GetTextKnockoutFlag(IntPtr page_obj)
        {
            using (Lock.SyncMT)
                try
                {
                    FPDFPageObj_GetTextKnockoutFlag_native(page_obj, out bool flag);
                    return flag;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
        }
    }
}
