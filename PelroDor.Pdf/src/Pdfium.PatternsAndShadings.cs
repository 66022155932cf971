/*
 * Exposes native calls for page-object knockout, overprint and soft-mask settings, patterns,
 * shading objects and shading patterns, plus a few tool and form-focus helpers, as static wrappers
 * in the partial Pdfium class. Each wrapper runs its `_native` counterpart inside a `using
 * (Lock.SyncMT)` block. It catches AccessViolationException, which the
 * HandleProcessCorruptedStateExceptions attribute allows, and rethrows it as FatalErrorException.
 * Calls that return variable-length data use the native function twice within the same block:
 * first with a zero length and null buffer to learn the size, then with a buffer of that size. The
 * per-shading-type helpers map typed parameters onto the generic domain, matrix, coordinate and
 * extend calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Runtime.ConstrainedExecution;
using PelroDor.Pdf.Net.CoreTypes;
using System.Text;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Net.Annot;
using PelroDor.Pdf.Net.Bookmark;
using PelroDor.Pdf.Net.EmbedLoader;
using PelroDor.Pdf.Net.Exceptions;
using PelroDor.Pdf.Net.Links;
using PelroDor.Pdf.Net.Structure.Page.Annotation;
using PelroDor.Pdf.Net.Structure.Page.FormField;
using System.Security.Cryptography;
using System.Runtime.ExceptionServices;
using System.Runtime.Remoting.Messaging;
using PelroDor.Pdf.Net.Structure.Page;
using PelroDor.Pdf.Net.Structure.Page.PathData;
using PelroDor.Pdf.EmbedLoader;

namespace PelroDor.Pdf
{
    #region API Declaration

    public static partial class Pdfium
    {
        /// <summary>
        /// Forwards the page-object handle and knockout flag unchanged; nothing is returned, so the
        /// caller gets no success indication from this call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetTextKnockoutFlag(IntPtr page_obj, bool flag)
        {
            // The object from Lock.SyncMT is disposed when this block exits, including when the
            // catch below rethrows, so it always spans the whole native call.
            using (Lock.SyncMT)
            {
                // Without the HandleProcessCorruptedStateExceptions attribute on the method, the
                // runtime would not deliver an access violation to this catch.
                try
                {
                    FPDFPageObj_SetTextKnockoutFlag_native(page_obj, flag);

                }
                catch (AccessViolationException ex)
                {
                    // Native access violations reach callers only as FatalErrorException; the
                    // caught exception is passed to its constructor.
                    throw new FatalErrorException(ex);
                }
            }
        }



        /// <summary>
        /// Reads the stroke overprint flag through an out parameter of the native call rather than
        /// through a return value.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFPageObj_GetStrokeOverprintFlag(IntPtr page_obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // Declared without a value; the compiler accepts the return below only because
                    // the native call assigns it as an out argument.
                    bool value;
                    FPDFPageObj_GetStrokeOverprintFlag_native(page_obj, out value);
                    return value;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Writes the stroke overprint flag; together with FPDFPageObj_GetStrokeOverprintFlag it
        /// forms a get/set pair on the same page object.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetStrokeOverprintFlag(IntPtr page_obj, bool flag)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_SetStrokeOverprintFlag_native(page_obj, flag);

                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }


        /// <summary>
        /// Same out-parameter pattern as the stroke variant, but for the fill overprint flag.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFPageObj_GetFillOverprintFlag(IntPtr page_obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    bool value;
                    FPDFPageObj_GetFillOverprintFlag_native(page_obj, out value);
                    return value;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Writes the fill overprint flag of the page object; no result is returned.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetFillOverprintFlag(IntPtr page_obj, bool flag)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_SetFillOverprintFlag_native(page_obj, flag);

                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }



        /// <summary>
        /// Returns the soft-mask handle exactly as the native call gives it; no zero check is made
        /// here, so callers must test for IntPtr.Zero themselves.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPageObj_GetSoftMask(IntPtr page_obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPageObj_GetSoftMask_native(page_obj);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Attaches the given soft-mask handle to the page object; the handle is passed through
        /// untouched.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPageObj_SetSoftMask(IntPtr page_obj, IntPtr softMask)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPageObj_SetSoftMask_native(page_obj, softMask);

                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }


        /// <summary>
        /// Forwards the force-clear flag to the pattern handle; nothing is returned.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPattern_SetForceClear(IntPtr pattern, bool bForceClear)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPattern_SetForceClear_native(pattern, bForceClear);

                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// The native call already returns a PatternTypes value, so no integer conversion or range
        /// check happens here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static PatternTypes FPDFPattern_GetPatternType(IntPtr pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPattern_GetPatternType_native(pattern);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the object handle that the pattern refers to, without validation.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPattern_GetPatternObj(IntPtr pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPattern_GetPatternObj_native(pattern);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the document handle associated with the pattern, as given by the native call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFPattern_GetDocument(IntPtr pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFPattern_GetDocument_native(pattern);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }


        /// <summary>
        /// Fills the six coefficients a to f of the pattern's parent matrix directly from the
        /// native out parameters.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPattern_GetParentMatrix(IntPtr pattern, out float a, out float b, out float c, out float d, out float e, out float f)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPattern_GetParentMatrix_native(pattern, out a, out b, out c, out d, out e, out f);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Same six-coefficient layout as FPDFPattern_GetParentMatrix, but for the pattern-to-form
        /// matrix.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFPattern_GetPattern2FormMatrix(IntPtr pattern, out float a, out float b, out float c, out float d, out float e, out float f)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFPattern_GetPattern2FormMatrix_native(pattern, out a, out b, out c, out d, out e, out f);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Asks native code to recompute the shading object's bounding box; the result is not
        /// returned here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFShadingObj_CalcBoundingBox(IntPtr shadingObject)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFShadingObj_CalcBoundingBox_native(shadingObject);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }



        /// <summary>
        /// Core matrix getter; the FS_MATRIX overload below builds on it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFShadingObj_GetMatrix(IntPtr shading_obj, out float a, out float b, out float c, out float d, out float e, out float f)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFShadingObj_GetMatrix_native(shading_obj, out a, out b, out c, out d, out e, out f);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Has no lock or catch of its own; both come from the six-float overload it calls. For
        /// example, coefficients 1, 0, 0, 1, 10, 20 come back as an FS_MATRIX with a=1, d=1, e=10,
        /// f=20.
        /// </summary>
        public static FS_MATRIX FPDFShadingObj_GetMatrix(IntPtr shading_obj)
        {
            float a, b, c, d, e, f;
            FPDFShadingObj_GetMatrix(shading_obj, out a, out b, out c, out d, out e, out f);
            return new FS_MATRIX() { a = a, b = b, c = c, d = d, e = e, f = f };
        }


        /// <summary>
        /// Core matrix setter taking the six coefficients separately; the FS_MATRIX overload
        /// forwards to it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFShadingObj_SetMatrix(IntPtr shading_obj, float a, float b, float c, float d, float e, float f)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFShadingObj_SetMatrix_native(shading_obj, a, b, c, d, e, f);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// FS_MATRIX is a reference type here, so a null matrix is rejected before any native call.
        /// Locking and access-violation handling come from the six-float overload.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFShadingObj_SetMatrix(IntPtr shading_obj, FS_MATRIX matrix)
        {
            if (matrix == null) throw new ArgumentNullException(nameof(matrix));
            FPDFShadingObj_SetMatrix(shading_obj, matrix.a, matrix.b, matrix.c, matrix.d, matrix.e, matrix.f);
        }


        /// <summary>
        /// Returns the shading pattern handle attached to the shading object.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFShadingObj_GetShaddingPattern(IntPtr shading_obj)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingObj_GetShaddingPattern_native(shading_obj);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Replaces the shading pattern attached to the shading object with the given handle.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFShadingObj_SetShaddingPattern(IntPtr shading_obj, IntPtr shading_pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFShadingObj_SetShaddingPattern_native(shading_obj, shading_pattern);

                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }


        /// <summary>
        /// pMatrix is optional and defaults to null. The created handle is passed through PLE
        /// before being returned.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFShadingPattern_Create(IntPtr document, ShadingTypes shadingType, FS_MATRIX pMatrix = null)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return PLE(FPDFShadingPattern_Create_native(document, shadingType, pMatrix));
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Deletes the shading pattern behind the handle; the handle must not be used with the
        /// other wrappers afterwards.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFShadingPattern_Delete(IntPtr shadding_pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFShadingPattern_Delete_native(shadding_pattern);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// The native call already yields a ShadingTypes value, so no cast or range check is done
        /// here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static ShadingTypes FPDFShadingPattern_GetShadingType(IntPtr shadding_pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_GetShadingType_native(shadding_pattern);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the shading object handle held by the pattern, unchecked.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFShadingPattern_GetShadingObj(IntPtr shadding_pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_GetShadingObj_native(shadding_pattern);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// A negative native result is treated as failure and raises the exception from
        /// ProcessLastError. Zero and positive values are cast straight to ColorTypes, so a value
        /// with no named member passes through unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static ColorTypes FPDFShadingPattern_GetColorSpace(IntPtr shadding_pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // Kept as int, unlike most getters here, so the sign can be tested before the
                    // cast.
                    int result = FPDFShadingPattern_GetColorSpace_native(shadding_pattern);
                    if (result < 0)
                        throw ProcessLastError();
                    return (ColorTypes)result;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Unlike the getter, the native int result is returned as-is with no error check;
        /// interpreting it is left to the caller.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFShadingPattern_SetColorSpace(IntPtr shadding_pattern, ColorTypes colorSpace)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_SetColorSpace_native(shadding_pattern, colorSpace);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the background as the raw int from native code, matching the argb int accepted
        /// by the setter.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFShadingPattern_GetBackground(IntPtr shadding_pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_GetBackground_native(shadding_pattern);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }



        /// <summary>
        /// The background is a single packed int named argb, passed through without any unpacking.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFShadingPattern_SetBackground(IntPtr shadding_pattern, int argb)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFShadingPattern_SetBackground_native(shadding_pattern, argb);

                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }


        /// <summary>
        /// The four edges are filled straight from the native out parameters; no return value
        /// reports success.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFShadingPattern_GetBoundingBox(IntPtr shadding_pattern, [MarshalAs(UnmanagedType.R4)]out float left, [MarshalAs(UnmanagedType.R4)]out float top, [MarshalAs(UnmanagedType.R4)]out float right, [MarshalAs(UnmanagedType.R4)]out float bottom)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFShadingPattern_GetBoundingBox_native(shadding_pattern, out left, out top, out right, out bottom);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the native success flag for setting the four bounding-box edges.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingPattern_SetBoundingBox(IntPtr shadding_pattern, float left, float top, float right, float bottom)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_SetBoundingBox_native(shadding_pattern, left, top, right, bottom);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the anti-alias flag as the native call's return value.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingPattern_GetAntiAlias(IntPtr shadding_pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_GetAntiAlias_native(shadding_pattern);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Returns whatever the native setter reports; the flag itself is not read back.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingPattern_SetAntiAlias(IntPtr shadding_pattern, bool bAntiAlias)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_SetAntiAlias_native(shadding_pattern, bAntiAlias);

                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }


        /// <summary>
        /// Two-pass read. The first call passes 0 and null to get the element count. A count of
        /// zero or less returns null. The second call fills an array of that size, and a result of
        /// zero or less from it also returns null. A domain of four values comes back as a
        /// four-element array.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFShadingPattern_GetDomain(IntPtr shadding_pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // Both passes run inside the same Lock.SyncMT block, so other wrappers using
                    // that object cannot run between the size query and the fill.
                    int count = FPDFShadingPattern_GetDomain_native(shadding_pattern, 0, null);
                    if (count <= 0) return null;
                    var values = new float[count];
                    return FPDFShadingPattern_GetDomain_native(shadding_pattern, count, values) <= 0 ? null : values;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }


        /// <summary>
        /// Read a domain for shading type 1.
        /// </summary>
        /// <param name="shadding_pattern">Shadding pattern handle.</param>
        /// <param name="xMin">X-min</param>
        /// <param name="yMin">Y-min</param>
        /// <param name="xMax">X-max</param>
        /// <param name="yMax">Y-max</param>
        /// <returns>True is successful, False - otherwise.</returns>
        public static bool FPDFShadingType1_GetDomain(IntPtr shadding_pattern, out float xMin, out float yMin, out float xMax, out float yMax)
        {
            // The outputs are zeroed first, so every false return leaves all four at 0.
            yMax = xMax = yMin = xMin = 0;
            // The array order is [xMin, xMax, yMin, yMax], not the parameter order. For example,
            // {0, 100, 0, 50} gives xMin=0, xMax=100, yMin=0, yMax=50.
            float[] domain = FPDFShadingPattern_GetDomain(shadding_pattern);
            // Any domain that is missing or does not have exactly four values is rejected,
            // including one from a pattern of another shading type.
            if (domain == null || domain.Length != 4) return false;
            xMin = domain[0];
            xMax = domain[1];
            yMin = domain[2];
            yMax = domain[3];
            return true;
        }

        /// <summary>
        /// Read a domain for shading type 2
        /// </summary>
        /// <param name="shadding_pattern">Shadding pattern handle.</param>
        /// <param name="t0">t0</param>
        /// <param name="t1">t1</param>
        /// <returns>True is successful, False - otherwise.</returns>
        public static bool FPDFShadingType2_GetDomain(IntPtr shadding_pattern, out float t0, out float t1)
        {
            // Outputs start at 0, so they stay 0 when the domain is missing or has a length other
            // than two.
            t0 = t1 = 0;
            float[] domain = FPDFShadingPattern_GetDomain(shadding_pattern);
            // Only a two-value domain is accepted; for {0, 1}, t0=0 and t1=1.
            if (domain == null || domain.Length != 2) return false;
            t0 = domain[0];
            t1 = domain[1];
            return true;
        }

        /// <summary>
        /// Read a domain for shading type 3
        /// </summary>
        /// <param name="shadding_pattern">Shadding pattern handle.</param>
        /// <param name="t0">t0</param>
        /// <param name="t1">t1</param>
        /// <returns>True is successful, False - otherwise.</returns>
        public static bool FPDFShadingType3_GetDomain(IntPtr shadding_pattern, out float t0, out float t1)
        {
            // Same logic as the type 2 reader; both expect a two-value domain [t0, t1].
            t0 = t1 = 0;
            float[] domain = FPDFShadingPattern_GetDomain(shadding_pattern);
            // A four-value type 1 domain fails this length check and returns false.
            if (domain == null || domain.Length != 2) return false;
            t0 = domain[0];
            t1 = domain[1];
            return true;
        }


        /// <summary>
        /// A null domain is sent as length 0 with a null array, so the native call decides what an
        /// empty domain means.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingPattern_SetDomain(IntPtr shadding_pattern, float[] domain)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The length passed is always the array's own length, so caller and native
                    // side agree on how many floats are read.
                    return FPDFShadingPattern_SetDomain_native(shadding_pattern, domain == null ? 0 : domain.Length, domain);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Set a domain for shading type 1
        /// </summary>
        /// <param name="shadding_pattern">Shadding pattern handle.</param>
        /// <param name="xMin">X-min</param>
        /// <param name="yMin">Y-min</param>
        /// <param name="xMax">X-max</param>
        /// <param name="yMax">Y-max</param>
        /// <returns>True is successful, False - otherwise.</returns>
        public static bool FPDFShadingType1_SetDomain(IntPtr shadding_pattern, float xMin, float yMin, float xMax, float yMax)
        {
            // Packed as [xMin, xMax, yMin, yMax], the same order FPDFShadingType1_GetDomain reads,
            // so the two round-trip: SetDomain(p, 0, 0, 100, 50) stores {0, 100, 0, 50}.
            var values = new float[] { xMin, xMax, yMin, yMax };
            return FPDFShadingPattern_SetDomain(shadding_pattern, values);
        }

        /// <summary>
        /// Set a domain for shading type 2
        /// </summary>
        /// <param name="shadding_pattern">Shadding pattern handle.</param>
        /// <param name="t0">t0</param>
        /// <param name="t1">t1</param>
        /// <returns>True is successful, False - otherwise.</returns>
        public static bool FPDFShadingType2_SetDomain(IntPtr shadding_pattern, float t0, float t1)
        {
            // Builds the two-value array [t0, t1] and delegates to the generic setter, which does
            // the locking.
            var values = new float[] { t0, t1 };
            return FPDFShadingPattern_SetDomain(shadding_pattern, values);
        }

        /// <summary>
        /// Set a domain for shading type 3
        /// </summary>
        /// <param name="shadding_pattern">Shadding pattern handle.</param>
        /// <param name="t0">t0</param>
        /// <param name="t1">t1</param>
        /// <returns>True is successful, False - otherwise.</returns>
        public static bool FPDFShadingType3_SetDomain(IntPtr shadding_pattern, float t0, float t1)
        {
            // Identical to the type 2 setter; only the method name marks the shading type.
            var values = new float[] { t0, t1 };
            return FPDFShadingPattern_SetDomain(shadding_pattern, values);
        }

        /// <summary>
        /// Reads the shading pattern's own matrix, which is separate from the shading object's
        /// matrix returned by FPDFShadingObj_GetMatrix.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFShadingType1_GetMatrix(IntPtr shadding_pattern, out float a, out float b, out float c, out float d, out float e, out float f)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The six coefficients come from the generic pattern-matrix native call;
                    // nothing here checks the shading type.
                    FPDFShadingPattern_GetMatrix_native(shadding_pattern, out a, out b, out c, out d, out e, out f);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }

        }

        /// <summary>
        /// Writes the pattern matrix through the generic native setter and returns its success
        /// flag.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingType1_SetMatrix(IntPtr shadding_pattern, float a, float b, float c, float d, float e, float f)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_SetMatrix_native(shadding_pattern, a, b, c, d, e, f);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }


        /// <summary>
        /// Reads the axis endpoints (x0, y0) and (x1, y1) through the generic axis-coordinates call
        /// and returns its success flag.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingType2_GetCoords(IntPtr shadding_pattern, out float x0, out float y0, out float x1, out float y1)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_GetAxisCoords_native(shadding_pattern, out x0, out y0, out x1, out y1);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Writes both axis endpoints in one call; the return value is the native success flag.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingType2_SetCoords(IntPtr shadding_pattern, float x0, float y0, float x1, float y1)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_SetAxisCoords_native(shadding_pattern, x0, y0, x1, y1);

                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Radial coordinates: a start circle centred at (x0, y0) with radius r0 and an end circle
        /// centred at (x1, y1) with radius r1.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingType3_GetCoords(IntPtr shadding_pattern, out float x0, out float y0, out float r0, out float x1, out float y1, out float r1)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_GetRadialCoords_native(shadding_pattern, out x0, out y0, out r0, out x1, out y1, out r1);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Sends all six radial values in one call and returns the native success flag.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingType3_SetCoords(IntPtr shadding_pattern, float x0, float y0, float r0, float x1, float y1, float r1)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_SetRadialCoords_native(shadding_pattern, x0, y0, r0, x1, y1, r1);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Both extend flags come from one native call; no return value reports whether the read
        /// succeeded.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFShadingType2_GetExtend(IntPtr shadding_pattern, out bool isExtendAtStart, out bool isExtendAtEnd)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FPDFShadingPattern_GetExtend_native(shadding_pattern, out isExtendAtStart, out isExtendAtEnd);

                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Sets whether shading extends beyond the start and end of the domain, returning the
        /// native success flag.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingType2_SetExtend(IntPtr shadding_pattern, bool isExtendAtStart, bool isExtendAtEnd)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_SetExtend_native(shadding_pattern, isExtendAtStart, isExtendAtEnd);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// Delegates to the type 2 getter, so both types read extend flags through the same native
        /// call and lock.
        /// </summary>
        public static void FPDFShadingType3_GetExtend(IntPtr shadding_pattern, out bool isExtendAtStart, out bool isExtendAtEnd)
        {
            FPDFShadingType2_GetExtend(shadding_pattern, out isExtendAtStart, out isExtendAtEnd);
        }
        /// <summary>
        /// Has no lock or catch of its own; both come from FPDFShadingType2_SetExtend, which it
        /// calls.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingType3_SetExtend(IntPtr shadding_pattern, bool isExtendAtStart, bool isExtendAtEnd)
        {
            return FPDFShadingType2_SetExtend(shadding_pattern, isExtendAtStart, isExtendAtEnd);
        }





        /// <summary>
        /// Same two-pass pattern as FPDFShadingPattern_GetDomain, but for function handles. It
        /// returns null, not an empty array, when there are none or the fill pass fails.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr[] FPDFShadingPattern_GetFunctions(IntPtr shadding_pattern)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The null buffer on this first pass only asks for the count; no handles are
                    // written.
                    int count = FPDFShadingPattern_GetFunctions_native(shadding_pattern, 0, null);
                    if (count <= 0) return null;
                    var functions = new IntPtr[count];
                    return FPDFShadingPattern_GetFunctions_native(shadding_pattern, count, functions) <= 0 ? null : functions;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }

        /// <summary>
        /// A null array is sent as count 0 with a null pointer; otherwise the array length is
        /// passed as the count.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFShadingPattern_SetFunctions(IntPtr shadding_pattern, IntPtr[] functions)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FPDFShadingPattern_SetFunctions_native(shadding_pattern, functions == null ? 0 : functions.Length, functions);

                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }




        /// <summary>
        /// Parses a default-appearance string into stroke and fill colours of up to four floats
        /// each, a font name, a font size and an optional text matrix. Three unmanaged buffers are
        /// allocated up front and freed on every exit path. A null or empty string returns false
        /// with all outputs null or zero.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFTOOLS_ParseDefaultAppearance(string defaultAppearance, out float[] strokeColor, out float[] fillColor,
            out string fontName, out float fontSize, out FS_MATRIX matrix)
        {
            IntPtr fontNamePtr = IntPtr.Zero;
            // Four floats per colour buffer; the colour arrays built below are capped at four
            // elements, so the copies never read past these buffers.
            IntPtr pFillColor = Marshal.AllocHGlobal(4 * sizeof(float));
            IntPtr pStrokeColor = Marshal.AllocHGlobal(4 * sizeof(float));
            // Sized with Marshal.SizeOf so the native side can write a whole FS_MATRIX that is
            // later read back with PtrToStructure.
            IntPtr pMatrix = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(FS_MATRIX)));

            // All outputs are set before any exit, as out parameters require; these are the values
            // a false return leaves behind.
            fontName = null; fillColor = null; strokeColor = null; matrix = null;
            fontSize = 0;
            bool has_strokeColor = false;
            int strokeColorLength = 0;
            bool has_fillColor = false;
            int fillColorLength = 0;
            bool has_font = false;
            bool has_textMatrix = false;
            int fontNameLen = 0;
            // Treats null the same as an empty string.
            if ((defaultAppearance ?? "") == "")
            {
                // The finally block that frees the buffers is inside the lock block, so this early
                // exit has to free them itself.
                Marshal.FreeHGlobal(pFillColor);
                Marshal.FreeHGlobal(pStrokeColor);
                Marshal.FreeHGlobal(pMatrix);
                return false;
            }
            using (Lock.SyncMT)
            {
                try
                {
                    bool result;
                    // First pass: fontNamePtr is still zero and fontNameLen is 0, so this call
                    // only reports how many bytes the font name needs, and also fills the colour
                    // and matrix buffers.
                    result = FPDFTOOLS_ParseDefaultAppearance_native(defaultAppearance, out has_strokeColor, out strokeColorLength, pStrokeColor,
                            out has_fillColor, out fillColorLength, pFillColor,
                            out has_font, fontNamePtr, ref fontNameLen, out fontSize, out has_textMatrix, pMatrix);
                    // The second pass runs only when the first succeeded and reported a font name;
                    // otherwise the colour and matrix outputs come from the first pass.
                    if (result && fontNameLen > 0)
                    {
                        fontNamePtr = Marshal.AllocHGlobal(fontNameLen);
                        result = FPDFTOOLS_ParseDefaultAppearance_native(defaultAppearance, out has_strokeColor, out strokeColorLength, pStrokeColor,
                            out has_fillColor, out fillColorLength, pFillColor,
                            out has_font, fontNamePtr, ref fontNameLen, out fontSize, out has_textMatrix, pMatrix);
                        // Returns false straight away, leaving fontName and the colours null; the
                        // finally block still frees all buffers.
                        if (!result) return false;
                        byte[] bytes = new byte[fontNameLen];
                        Marshal.Copy(fontNamePtr, bytes, 0, bytes.Length);
                        // The last byte is left out of decoding, so for fontNameLen 6 only the
                        // first five bytes become the name.
                        fontName = DefaultAnsiEncoding.GetString(bytes, 0, bytes.Length - 1);
                    }
                    // The has_ flags are checked on their own, so colours can be copied even when
                    // result is false.
                    if (has_fillColor)
                    {
                        // Lengths of 2 or more get one extra element, capped at 4: length 1 gives
                        // 1 float, 2 gives 3, 3 gives 4, and 4 stays 4.
                        fillColor = new float[Math.Min(4, fillColorLength >= 2 ? fillColorLength + 1 : fillColorLength)];
                        Marshal.Copy(pFillColor, fillColor, 0, fillColor.Length);
                    }
                    if (has_strokeColor)
                    {
                        // Same sizing rule as the fill colour, for the stroke colour buffer.
                        strokeColor = new float[Math.Min(4, strokeColorLength >= 2 ? strokeColorLength + 1 : strokeColorLength)];
                        Marshal.Copy(pStrokeColor, strokeColor, 0, strokeColor.Length);
                    }
                    if (has_textMatrix)
                    {
                        matrix = new FS_MATRIX();
                        // This PtrToStructure overload fills the existing object, which works
                        // because FS_MATRIX is a class.
                        Marshal.PtrToStructure(pMatrix, matrix);
                    }
                    return result;

                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
                finally
                {
                    // Runs on normal return, early return and rethrow alike, so no unmanaged
                    // buffer outlives the call.
                    if (fontNamePtr != IntPtr.Zero) Marshal.FreeHGlobal(fontNamePtr);
                    if (pFillColor != IntPtr.Zero) Marshal.FreeHGlobal(pFillColor);
                    if (pStrokeColor != IntPtr.Zero) Marshal.FreeHGlobal(pStrokeColor);
                    if (pMatrix != IntPtr.Zero) Marshal.FreeHGlobal(pMatrix);
                }
            }
        }


        /// <summary>
        /// Converts wave data into a PCM byte array using two passes. The first pass sizes the
        /// output, the second fills it, and its count must match exactly or the exception from
        /// ProcessLastError is thrown. Format, channel count, rate and bits per sample come from
        /// the second pass.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static byte[] FPDFTOOLS_GetWaveData(byte[] waveData, out SoundEncodingFormats format, out int chanels, out int rate, out int bps)
        {
            // A null input is rejected before any locking, since its length is needed for both
            // native calls.
            if (waveData == null) throw new ArgumentNullException(nameof(waveData));
            using (Lock.SyncMT)
            {
                try
                {
                    // Passing 0 and null here makes the call return only the required output size.
                    int retSize = FPDFTOOLS_GetWaveData_native(waveData.Length, waveData, 0, null,
                        out format, out chanels, out rate, out bps);
                    if (retSize <= 0) throw ProcessLastError();
                    var pcmData = new byte[retSize];
                    // A mismatch between the promised and written sizes counts as failure, so a
                    // partly filled array is never returned.
                    if (retSize != FPDFTOOLS_GetWaveData_native(waveData.Length, waveData, retSize, pcmData,
                        out format, out chanels, out rate, out bps) )
                        throw ProcessLastError();
                    return pcmData;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }


        /// <summary>
        /// Collects the reference numbers of a page's annotations that lack an appearance stream.
        /// Like the other two-pass wrappers, the first call with a null array gets the count and
        /// the second fills the array. It returns null when the count is zero.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static uint[] FPDFTOOLS_GetAnnotsWithoutAP(IntPtr page)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    IntPtr ret = IntPtr.Zero;
                    int n = FPDFTOOLS_GetAnnotsWithoutAP_native(page, ref ret, null);
                    // With a count of 0 this is an empty array, and the second call still runs;
                    // only after that check is it turned into null.
                    var references = new uint[n];
                    // If the second call reports a different count, the exception from
                    // ProcessLastError is thrown instead of returning a mismatched array.
                    if (n != FPDFTOOLS_GetAnnotsWithoutAP_native(page, ref ret, references)) throw ProcessLastError();
                    return n == 0 ? null : references;
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }



        /// <summary>
        /// Returns the focused annotation handle as given by the native call; no zero check is
        /// made.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FORM_GetFocusAnnot(IntPtr form_handle)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    return FORM_GetFocusAnnot_native(form_handle);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }
        /// <summary>
        /// flags defaults to 0 and is passed through unchanged, along with the page and annotation
        /// handles.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FORM_SetFocusAnnot(IntPtr form_handle, IntPtr page, IntPtr annot, int flags = 0)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    FORM_SetFocusAnnot_native(form_handle, page, annot, flags);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }
        /// <summary>
        /// Returns the form's focused text, or an empty string (not null) when its length is zero
        /// or less.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static string FORM_GetFocusedText(IntPtr form_handle)
        {
            using (Lock.SyncMT)
            {
                try
                {
                    // The first call with a null buffer and 0 length only returns the byte count
                    // needed.
                    int textLen = FORM_GetFocusedText_native(form_handle, null, 0);
                    if (textLen <= 0) return "";
                    var buffer = new byte[textLen];
                    // The second call's return value is not checked; the buffer is decoded as
                    // filled.
                    FORM_GetFocusedText_native(form_handle, buffer, textLen);
                    // Decoding is left to Platform.GetUnicode, which receives the whole byte
                    // buffer, including any bytes the call did not fill.
                    return Platform.GetUnicode(buffer, true);
                }
                catch (AccessViolationException ex)
                {
                    throw new FatalErrorException(ex);
                }
            }
        }
    }
    #endregion

}
