/*
 * Wraps native PDFium entry points as static methods of the partial Pdfium class, covering PDF
 * functions (exponential, sampled, stitching and PostScript), page objects, clip paths, colors,
 * marked-content marks and image objects. Nearly every wrapper holds Lock.SyncMT for the whole
 * native call and turns an AccessViolationException from native code into FatalErrorException.
 * Array getters share a two-call pattern: they ask for the element count, allocate an exact
 * buffer, then fill it, and return null instead of an empty array. Handles are plain IntPtr values
 * passed through unchanged, and some results are routed through PLE before being returned. JPEG
 * loading registers its file-access wrapper in PointerManager under the returned pointer, and
 * FPDFImageObj_DestroyJpegFile removes that entry.
 */
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.Exceptions;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;

namespace PelroDor.Pdf
{
    public static partial class Pdfium {
        #region Functions

        #region Creating

        /// <summary>
        /// Creates an exponential-interpolation function from the input and output counts, the
        /// exponent and the arrays. range, valuesAt0 and valuesAt1 default to null and reach native
        /// code as null when omitted.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFFunction_CreateExp(int numOfInputs, int numOfOutputs, float exponent, float[] domain, float[] range = null, float[] valuesAt0 = null, float[] valuesAt1 = null)
        {
            // The using block holds Lock.SyncMT from before the native call until the result or
            // the exception leaves the method, so the lock is released on both paths. Every locked
            // wrapper below follows this same shape.
            using (Lock.SyncMT)
            {
                try
                {
                    // The native entry takes the exponent last, after all four arrays, so the
                    // argument order here differs from this method's parameter order. Keep the two
                    // in step if either signature changes.
                    return PLE(FPDFFunction_CreateExp_native(numOfInputs, numOfOutputs, domain, range, valuesAt0, valuesAt1, exponent));
                }
                catch (AccessViolationException ex)
                {
                    // The HandleProcessCorruptedStateExceptions attribute on the method is what
                    // allows this clause to catch an access violation raised inside native code.
                    // The violation is rethrown wrapped in FatalErrorException, with the original
                    // exception kept as the argument, so callers see one exception type for native
                    // crashes.
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Builds a stitching function from sub-function handles the caller already created, plus
        /// their encode and bounds arrays and the domain. The document handle is passed along with
        /// them, and range is optional.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFFunction_CreateStitch(IntPtr document, int numOfOutputs, IntPtr[] functions, float[] encode, float[] bounds, float[] domain, float[] range = null)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The sub-function count comes from the array itself and travels as a byte, so
                    // a null array sends 0 and only counts up to 255 can be expressed. The call
                    // reorders the arguments so that domain and range precede the functions,
                    // matching the native parameter order.
                    return PLE(FPDFFunction_CreateStitch_native(document, numOfOutputs, domain, range, functions, functions == null ? (byte)0 : (byte)functions.Length, encode, bounds));
                }
                catch (AccessViolationException ex)
                {
                    // Same conversion as in the other wrappers: a native access violation surfaces
                    // as FatalErrorException.
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Creates a PostScript calculator function whose program is given as raw bytes in psProg,
        /// together with the input and output counts, domain and range.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFFunction_CreatePS(int numOfInputs, int numOfOutputs, float[] domain, float[] range, byte[] psProg)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The program length is derived here from psProg, and is 0 when psProg is
                    // null. A separate length therefore can never disagree with the buffer the
                    // native side reads.
                    return PLE(FPDFFunction_CreatePS_native(numOfInputs, numOfOutputs, domain, range, psProg, psProg == null ? 0 : psProg.Length));
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Converts an object handle into a function handle. Unlike FPDFFunction_GetObject, the
        /// native result is returned directly without passing through PLE.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFFunction_OpenHandle(IntPtr obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFFunction_OpenHandle_native(obj);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Goes the other way, from a function handle to its underlying object handle, and routes
        /// the result through PLE before returning it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFFunction_GetObject(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return PLE(FPDFFunction_GetObject_native(function));
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Passes a function handle to the native close entry. Nothing on the managed side records
        /// which handles are open, so pairing each create or open with a close is up to the caller.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFFunction_CloseHandle(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFFunction_CloseHandle_native(function);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the native input count unchanged, with no error check on the value.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFFunction_GetCountInput(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFFunction_GetCountInput_native(function);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the native output count unchanged. For an exponential function this count is the
        /// numOfOutputs given at creation.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFFunction_GetCountOutput(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFFunction_GetCountOutput_native(function);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// The native int is cast to FunctionTypes without validation. C# enum casts accept any
        /// int, so an unknown native value comes back as an unnamed enum value rather than raising
        /// an exception.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static FunctionTypes FPDFFunction_GetType(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return (FunctionTypes)FPDFFunction_GetType_native(function);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFFunction_GetDomainArray(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The first call passes a capacity of 0 and a null buffer only to learn the
                    // element count. For example, a one-input function with domain [0 1] returns 2
                    // here.
                    var count = FPDFFunction_GetDomainArray_native(function, 0, null);
                    // A zero or negative count yields null, not an empty array, so callers must
                    // test for null.
                    if (count <= 0) return null;
                    float[] result = new float[count];
                    // The second call fills a buffer of exactly the reported size, and count is
                    // overwritten with its result. A non-positive result also yields null, so a
                    // failed fill never returns an array of zeros.
                    count = FPDFFunction_GetDomainArray_native(function, count, result);
                    return count <= 0 ? null : result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Reads the range array with the same count-then-fill sequence as the domain getter. When
        /// the native side reports no range, the method returns null.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFFunction_GetRangeArray(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The size query always comes first because the managed buffer has to be
                    // allocated at the size native code will write.
                    var count = FPDFFunction_GetRangeArray_native(function, 0, null);
                    if (count <= 0) return null;
                    float[] result = new float[count];
                    count = FPDFFunction_GetRangeArray_native(function, count, result);
                    return count <= 0 ? null : result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }


        #region Exponentional

        /// <summary>
        /// Unlike the array getters, the exponent has no "absent" form. A false result from native
        /// code is therefore turned into an exception: the method throws whatever ProcessLastError
        /// returns instead of returning a default float.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float FPDFFunctionExp_GetExponent(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    float exp;
                    // exp is only read after the native call reports success, so an unset out
                    // value is never returned.
                    if (!FPDFFunctionExp_GetExponent_native(function, out exp)) throw ProcessLastError();
                    return exp;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the output values at input 0, or null when native code reports none. It uses the
        /// same count-then-fill pattern as the domain getter.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFFunctionExp_GetValuesArray0(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The count here normally equals the function's output count; for a function
                    // with 3 outputs, a 3-element array is allocated.
                    var count = FPDFFunctionExp_GetValuesArray0_native(function, 0, null);
                    if (count <= 0) return null;
                    float[] result = new float[count];
                    count = FPDFFunctionExp_GetValuesArray0_native(function, count, result);
                    return count <= 0 ? null : result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Counterpart of the previous getter for the values at input 1, with the same null rule
        /// for an empty or failed result.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFFunctionExp_GetValuesArray1(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    var count = FPDFFunctionExp_GetValuesArray1_native(function, 0, null);
                    if (count <= 0) return null;
                    float[] result = new float[count];
                    count = FPDFFunctionExp_GetValuesArray1_native(function, count, result);
                    return count <= 0 ? null : result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        #endregion

        #region Sampled

        /// <summary>
        /// Returns the number of samples along each input dimension as an int array, or null. The
        /// buffer is int-typed, so the native side writes ints rather than floats here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int[] FPDFFunctionSampled_GetNumOfSamlesArray(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // For a two-input sampled function, this count would be 2, one entry per
                    // input.
                    var count = FPDFFunctionSampled_GetNumOfSamlesArray_native(function, 0, null);
                    if (count <= 0) return null;
                    int[] result = new int[count];
                    count = FPDFFunctionSampled_GetNumOfSamlesArray_native(function, count, result);
                    return count <= 0 ? null : result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the sampled function's encode array through the count-then-fill pattern, with
        /// null when the array is empty.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFFunctionSampled_GetEncodeArray(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    var count = FPDFFunctionSampled_GetEncodeArray_native(function, 0, null);
                    if (count <= 0) return null;
                    float[] result = new float[count];
                    count = FPDFFunctionSampled_GetEncodeArray_native(function, count, result);
                    return count <= 0 ? null : result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the decode array by the same steps as the encode getter, including the null
        /// result for a non-positive count.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFFunctionSampled_GetDecodeArray(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    int count = FPDFFunctionSampled_GetDecodeArray_native(function, 0, null);
                    if (count <= 0) return null;
                    float[] result = new float[count];
                    count = FPDFFunctionSampled_GetDecodeArray_native(function, count, result);
                    return count <= 0 ? null : result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the native bits-per-sample value unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFFunctionSampled_GetBitsPerSample(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFFunctionSampled_GetBitsPerSample_native(function);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the native interpolation order value as a plain int, without mapping it to an
        /// enum.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFFunctionSampled_GetOrder(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFFunctionSampled_GetOrder_native(function);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the raw sample table as bytes. Both the count and the buffer are measured in
        /// bytes, not in samples.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static byte[] FPDFFunctionSampled_GetSamplesTable(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // A table of 10 samples at 16 bits each would report 20 here, since the size
                    // is in bytes.
                    int count = FPDFFunctionSampled_GetSamplesTable_native(function, 0, null);
                    if (count <= 0) return null;
                    byte[] result = new byte[count];
                    count = FPDFFunctionSampled_GetSamplesTable_native(function, count, result);
                    return count <= 0 ? null : result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        #endregion

        #region Stitch

        /// <summary>
        /// Returns the stitching bounds array, or null. With k sub-functions the PDF format defines
        /// k-1 bounds, so a single-function stitch can legitimately yield null here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFFunctionStitch_GetBoundsArray(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    var count = FPDFFunctionStitch_GetBoundsArray_native(function, 0, null);
                    if (count <= 0) return null;
                    float[] result = new float[count];
                    count = FPDFFunctionStitch_GetBoundsArray_native(function, count, result);
                    return count <= 0 ? null : result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the stitching encode array, or null. In the PDF format it holds two values per
        /// sub-function.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFFunctionStitch_GetEncodeArray(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    var count = FPDFFunctionStitch_GetEncodeArray_native(function, 0, null);
                    if (count <= 0) return null;
                    float[] result = new float[count];
                    count = FPDFFunctionStitch_GetEncodeArray_native(function, count, result);
                    return count <= 0 ? null : result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the native sub-function count as an int. Together with the next method, it
        /// allows iterating the sub-functions by index.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFFunctionStitch_GetFunctionsCount(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFFunctionStitch_GetFunctionsCount_native(function);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// The index is passed to native code without a range check on this side, and the returned
        /// handle does not go through PLE.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFFunctionStitch_GetFunctionAt(IntPtr function, int index)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFFunctionStitch_GetFunctionAt_native(function, index);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        #endregion

        #region Ps

        /// <summary>
        /// Returns the PostScript program bytes as stored, the counterpart of psProg in
        /// FPDFFunction_CreatePS, or null when native code reports no program.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static byte[] FPDFFunctionPs_GetProg(IntPtr function)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    var count = FPDFFunctionPs_GetProg_native(function, 0, null);
                    if (count <= 0) return null;
                    byte[] result = new byte[count];
                    count = FPDFFunctionPs_GetProg_native(function, count, result);
                    return count <= 0 ? null : result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }
        #endregion

        #endregion

        #region Page Objects

        /// <summary>
        /// Casts the native int to PageObjectTypes with no validation, so unknown values come back
        /// as unnamed enum values.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static PageObjectTypes FPDFPageObj_GetType(IntPtr page_object)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return (PageObjectTypes)FPDFPageObj_GetType_native(page_object);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// The requested type is handed to native code as the enum itself, marshaled as its
        /// underlying value.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPageObj_Create(PageObjectTypes type)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPageObj_Create_native(type);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Hands the object handle to native release. The managed side keeps no record of it, so
        /// the handle is not cleared here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_Release(IntPtr handle)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_Release_native(handle);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the native clone of srcPage_obj as a new handle, which the managed side does not
        /// track.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPageObj_Clone(IntPtr srcPage_obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPageObj_Clone_native(srcPage_obj);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Removes the clip path from the given page object through a single native call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_RemoveClipPath(IntPtr page_obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_RemoveClipPath_native(page_obj);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Forwards the clip path handle, the fill mode and the auto-merge flag unchanged to the
        /// native append call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_AppendClipPath(IntPtr page_obj, IntPtr path, FillModes type, bool bAutoMerge)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_AppendClipPath_native(page_obj, path, type, bAutoMerge);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// The destination comes first and the source second. Swapping the arguments would copy the
        /// clip path in the opposite direction.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_CopyClipPath(IntPtr dstPageObject, IntPtr srcPageObject)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_CopyClipPath_native(dstPageObject, srcPageObject);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Integer overload of the bounding-box query. The matrix is passed as given, and the four
        /// edges come back through out parameters.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_GetBBox(IntPtr page_obj,
            FS_MATRIX pMatrix,
            out int left,
            out int top,
            out int right,
            out int bottom)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The native overload is selected by the out parameter types, so this call
                    // binds to the int form.
                    FPDFPageObj_GetBoundingBox_native(page_obj, pMatrix, out left, out top, out right, out bottom);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Float overload of the bounding-box query. It calls the same native name, and the float
        /// out parameters select the float native form.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_GetBBox(IntPtr page_obj,
            [MarshalAs(UnmanagedType.LPStruct)] FS_MATRIX pMatrix,
            [MarshalAs(UnmanagedType.R4)] out float left,
            [MarshalAs(UnmanagedType.R4)] out float top,
            [MarshalAs(UnmanagedType.R4)] out float right,
            [MarshalAs(UnmanagedType.R4)] out float bottom)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_GetBoundingBox_native(page_obj, pMatrix, out left, out top, out right, out bottom);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the fill color as the int the native side produces, without unpacking it into a
        /// Color.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFPageObj_GetFillColor(IntPtr page_obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPageObj_GetFillColor_native(page_obj);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the stroke color as a packed int, in the same form as the fill color getter.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFPageObj_GetStrokeColor(IntPtr page_obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPageObj_GetStrokeColor_native(page_obj);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Sends the argb int straight through. Any packing of the color channels has to be done by
        /// the caller.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetFillColor(IntPtr page_obj, int argb)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_SetFillColor_native(page_obj, argb);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Sets the stroke color by the same pass-through as the fill color setter.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetStrokeColor(IntPtr page_obj, int argb)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_SetStrokeColor_native(page_obj, argb);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        #region Marks and Properties

        /// <summary>
        /// Returns the number of marked-content marks on the page object. Valid indexes for the
        /// mark methods below run from 0 to one less than this count.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFPageObj_CountMarks(IntPtr page_object)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPageObj_CountMarks_native(page_object);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Adds a mark with the given tag and dictionary handle. The bDirect flag is forwarded
        /// unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_AddMark(IntPtr page_object, string tag, IntPtr dictionary, bool bDirect)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_AddMark_native(page_object, tag, dictionary, bDirect);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Deletes only the last mark, so the indexes of the remaining marks stay the same.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_DeleteLastMark(IntPtr page_object)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_DeleteLastMark_native(page_object);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static string FPDFPageObj_GetMarkName(IntPtr page_object, int index)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The first call, with a null buffer and a length of 0, returns the byte
                    // length of the name.
                    var nameLen = FPDFPageObj_GetMarkName_native(page_object, index, null, 0);
                    // There is no guard on the length here, unlike the array getters; a length of
                    // 0 gives an empty buffer and an empty string.
                    byte[] buffer = new byte[nameLen];
                    FPDFPageObj_GetMarkName_native(page_object, index, buffer, nameLen);
                    // Decodes the bytes with DefaultAnsiEncoding and trims NUL characters from
                    // both ends, which removes a terminator if the native side wrote one.
                    return DefaultAnsiEncoding.GetString(buffer, 0, buffer.Length).Trim('\0');
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Casts the native int to PropertyListTypes without validation.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static PropertyListTypes FPDFPageObj_GetMarkParamType(IntPtr page_object, int index)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return (PropertyListTypes)FPDFPageObj_GetMarkParamType_native(page_object, index);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the mark's parameter handle as native code gives it, without PLE.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPageObj_GetMarkParam(IntPtr page_object, int index)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPageObj_GetMarkParam_native(page_object, index);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the native bool for the mark at index unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFPageObj_MarkHasMCID(IntPtr page_object, int index)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPageObj_MarkHasMCID_native(page_object, index);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Renames the mark at index to tag through a single native call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetMarkName(IntPtr page_object, int index, string tag)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_SetMarkName_native(page_object, index, tag);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// The parameter type is passed to native code as its int value, and PLE() is called after
        /// the native call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetMarkParam(IntPtr page_object, int index, PropertyListTypes paramType, IntPtr dictionary)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_SetMarkParam_native(page_object, index, (int)paramType, dictionary);
                    PLE();
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Sets the name and then the parameter of one mark within a single hold of Lock.SyncMT.
        /// PLE() is called once, after both native calls.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetMark(IntPtr page_object, int index, [MarshalAs(UnmanagedType.LPStr)] string tag, PropertyListTypes paramType, IntPtr dictionary)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The name is written before the parameter. Keep this order if the steps are
                    // split apart, since PLE() runs only after the second call.
                    FPDFPageObj_SetMarkName_native(page_object, index, tag);
                    FPDFPageObj_SetMarkParam_native(page_object, index, (int)paramType, dictionary);
                    PLE();
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }
        #endregion

        #region Image Objects

        /// <summary>
        /// Asks native code for a new image object belonging to the given document and returns its
        /// handle unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPageObj_NewImgeObj(IntPtr document)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPageObj_NewImgeObj_native(document);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Reads the image object's matrix as six separate doubles, a to f, through out parameters.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFImageObj_GetMatrix(IntPtr image_object, out double a, out double b, out double c, out double d, out double e, out double f)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFImageObj_GetMatrix_native(image_object, out a, out b, out c, out d, out e, out f);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Convenience overload with no lock of its own: it relies on the locked overload above and
        /// packs its six values into FS_MATRIX in a-to-f order.
        /// </summary>
        public static FS_MATRIX FPDFImageObj_GetMatrix(IntPtr image_object)
        {
            FPDFImageObj_GetMatrix(image_object, out var a, out var b, out var c, out var d, out var e, out var f);
            return new FS_MATRIX(a, b, c, d, e, f);
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFImageObj_SetMatrix(IntPtr image_object, double a, double b, double c, double d, double e, double f)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFImageObj_SetMatrix_native(image_object, a, b, c, d, e, f);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Unpacks the matrix fields in the same a-to-f order that the getter packs them, so a
        /// value read and then written back is unchanged.
        /// </summary>
        public static void FPDFImageObj_SetMatrix(IntPtr image_object, FS_MATRIX matrix)
        {
            FPDFImageObj_SetMatrix(image_object, matrix.a, matrix.b, matrix.c, matrix.d, matrix.e, matrix.f);
        }

        /// <summary>
        /// Loads JPEG data through the caller's file-access structure into the image object, for
        /// the given pages and count. On success it returns the pointer that identifies the
        /// registration, and IntPtr.Zero on failure.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFImageObj_LoadJpegFile(IntPtr pages, int nCount, IntPtr image_object, FPDF_FILEACCESS fileAccess)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The structure is wrapped in a PointerManagerItem, and fa[0] is the pointer
                    // handed to native code.
                    var fa = new PelroDor.Pdf.PointerManagerItem<FPDF_FILEACCESS>(fileAccess);
                    // On failure the method returns IntPtr.Zero before anything is added to
                    // PointerManager.
                    if (!FPDFImageObj_LoadJpegFile_native(pages, nCount, image_object, fa[0]))
                        return IntPtr.Zero;
                    // The item is keyed by the same pointer that native code received and that
                    // this method returns.
                    fa.Key = fa[0];
                    // Registering the item in PointerManager ties it to the returned pointer until
                    // FPDFImageObj_DestroyJpegFile removes it.
                    PointerManager.Add(fa);
                    return fa[0];
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Removes the PointerManager entry under the handle returned by FPDFImageObj_LoadJpegFile.
        /// This method makes no native call and takes no lock.
        /// </summary>
        public static void FPDFImageObj_DestroyJpegFile(IntPtr jpegHandle)
        {
            PointerManager.Remove(jpegHandle);
        }

        /// <summary>
        /// Attaches a bitmap handle to the image object for the given pages and count, and returns
        /// the native success flag unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFImageObj_SetBitmap(IntPtr pages, int nCount, IntPtr image_object, IntPtr bitmap)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFImageObj_SetBitmap_native(pages,nCount, image_object, bitmap);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Get a copy of Image object bitmap
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFImageObj_GetCloneBitmap(IntPtr image_object)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFImageObj_GetCloneBitmap_native(image_object);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Triggers the native bounding-box calculation for the image object and returns nothing.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFImageObj_CalcBoundingBox(IntPtr image_obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFImageObj_CalcBoundingBox_native(image_obj);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Generates a stream for the image object on the given page. The result is returned
        /// directly, without PLE.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFImageObj_GenerateStream(IntPtr image_obj, IntPtr page)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFImageObj_GenerateStream_native(image_obj, page);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the image object's stream handle after routing it through PLE.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFImageObj_GetStream(IntPtr image_obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return PLE(FPDFImageObj_GetStream_native(image_obj));
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the image object's OC handle after routing it through PLE, in the same way as
        /// the stream getter.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFImageObj_GetOC(IntPtr image_obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return PLE(FPDFImageObj_GetOC_native(image_obj));
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        #endregion

        #endregion
    }
}
