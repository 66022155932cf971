/*
 * Wraps the native library's document-level and object-level accessors. These cover the root,
 * info, trailer and encryption dictionaries, per-page dictionaries, and type, number, string and
 * container reads and writes on object handles. Each method runs its native call inside a
 * Lock.SyncMT scope and converts an AccessViolationException into FatalErrorException. The
 * document-level dictionary getters, FPDFOBJ_GetDict and the page-cache clearing call also invoke
 * PLE within that scope, while the other object getters return native results directly.
 */
using System;
using System.Text;
using System.Runtime.ExceptionServices;
using PelroDor.Pdf.Net.Exceptions;
using PelroDor.Pdf.Enums;

namespace PelroDor.Pdf;

public static partial class Pdfium
{
    /// <summary>
    /// The root handle is passed through PLE before it is returned, and that call still happens
    /// inside the lock.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDF_GetRoot(IntPtr document)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return PLE(FPDF_GetRoot_native(document));
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Uses the same PLE-wrapped return as FPDF_GetRoot, applied to the document info handle.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDF_GetInfo(IntPtr document)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return PLE(FPDF_GetInfo_native(document));
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Passes the trailer handle through PLE inside the lock, like the other document-level
    /// getters.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDF_GetTrailer(IntPtr document)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return PLE(FPDF_GetTrailer_native(document));
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// The result goes through PLE before it is returned, in the same way as the root, info and
    /// trailer getters.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDF_GetEncryptDictionary(IntPtr document)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return PLE(FPDF_GetEncryptDictionary_native(document));
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// The page index is forwarded unchecked, and the result goes through PLE like the other
    /// document-level dictionary getters.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDF_GetPageDictionary(IntPtr document, int index)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return PLE(FPDF_GetPageDictionary_native(document, index));
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// The native call returns nothing and is followed by the argument-less PLE overload. This
    /// order runs PLE after the native work but still inside the lock.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDF_ClearPageCaches(IntPtr document, IntPtr pageDictionary)
    {
        using (Lock.SyncMT)
        {
            try
            {
                FPDF_ClearPageCaches_native(document, pageDictionary);
                PLE();
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns the object type as IndirectObjectTypes directly from native code, without PLE.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IndirectObjectTypes FPDFOBJ_GetType(IntPtr obj_handle)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFOBJ_GetType_native(obj_handle);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// The object number and the generation number below come from separate native calls, and each
    /// is returned unchanged.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFOBJ_GetObjNum(IntPtr obj_handle)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFOBJ_GetObjNum_native(obj_handle);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    [HandleProcessCorruptedStateExceptions]
    public static int FPDFOBJ_GetGenNum(IntPtr obj_handle)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFOBJ_GetGenNum_native(obj_handle);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }
    
    /// <summary>
    /// bDirect defaults to false and is forwarded as is; the returned handle is the native result
    /// and is not passed through PLE.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFOBJ_Clone(IntPtr obj_handle, bool bDirect = false)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFOBJ_Clone_native(obj_handle, bDirect);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFOBJ_GetDirect(IntPtr obj_handle)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFOBJ_GetDirect_native(obj_handle);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Hands the handle to the native release function; nothing is returned, and PLE is not called.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFOBJ_Release(IntPtr obj_handle)
    {
        using (Lock.SyncMT)
        {
            try
            {
                FPDFOBJ_Release_native(obj_handle);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns null, not an empty string, when the measured size is 0 or negative, unlike the
    /// form-field getters, which return "" on 0. For example, a size of 9 allocates 9 bytes, which
    /// Platform.AnsiToString decodes with enc, and enc may be null.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static string? FPDFOBJ_GetString(IntPtr obj_handle, Encoding? enc = null)
    {
        using (Lock.SyncMT)
        {
            try
            {
                //Invoke the function twice, first, get the needed size for allocating the buffer.
                //Then get the info we desire.
                int needed = FPDFOBJ_GetString_native(obj_handle, null, 0);

                if (needed <= 0)
                    return null;

                byte[] buffer = new byte[needed];
                FPDFOBJ_GetString_native(obj_handle, buffer, needed);
                return Platform.AnsiToString(buffer, enc);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Has the same two-call shape and the same null result for a size of 0 or less as
    /// FPDFOBJ_GetString, but decodes with Platform.UnicodeToString and takes no encoding argument.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static string? FPDFOBJ_GetUnicodeText(IntPtr obj_handle)
    {
        using (Lock.SyncMT)
        {
            try
            {
                //Invoke the function twice, first, get the needed size for allocating the buffer.
                //Then get the info we desire.
                int needed = FPDFOBJ_GetUnicodeText_native(obj_handle, null, 0);

                if (needed <= 0)
                    return null;

                byte[] buffer = new byte[needed];
                FPDFOBJ_GetUnicodeText_native(obj_handle, buffer, needed);
                return Platform.UnicodeToString(buffer);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// The native function reports the value through an out parameter. Anything it returns is not
    /// used, and only number is handed back.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static float FPDFOBJ_GetNumber(IntPtr obj_handle)
    {
        using (Lock.SyncMT)
        {
            try
            {
                float number;
                FPDFOBJ_GetNumber_native(obj_handle, out number);
                return number;
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    [HandleProcessCorruptedStateExceptions]
    public static int FPDFOBJ_GetInteger(IntPtr obj_handle)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFOBJ_GetInteger_native(obj_handle);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Unlike FPDFOBJ_GetArray below, the dictionary handle goes through PLE before it is returned.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFOBJ_GetDict(IntPtr obj_handle)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return PLE(FPDFOBJ_GetDict_native(obj_handle));
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// The array handle is returned directly from native code, with no PLE call.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFOBJ_GetArray(IntPtr obj_handle)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFOBJ_GetArray_native(obj_handle);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Converts str with Platform.StringToAnsi using enc before the native call, so the choice of
    /// encoding happens in managed code. A null str is passed to that conversion as is.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFOBJ_SetString(IntPtr obj_handle, string? str, Encoding? enc = null)
    {
        using (Lock.SyncMT)
        {
            try
            {
                FPDFOBJ_SetString_native(obj_handle, Platform.StringToAnsi(str, enc));
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns the native bool unchanged.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFOBJ_IsModified(IntPtr obj_handle)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFOBJ_IsModified_native(obj_handle);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }
}
