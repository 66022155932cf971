/*
 * Exposes form-control and form-field operations of the native PDF library as static methods that
 * each take a raw IntPtr handle and forward it to a matching _native function. Every wrapper
 * enters a Lock.SyncMT scope for the length of the native work and turns an
 * AccessViolationException raised there into FatalErrorException. String getters use a two-call
 * pattern: a first call with no buffer and length zero returns the byte count, a buffer of that
 * size is allocated, and a second call fills it before it is decoded. Setters and selection
 * methods pass their arguments straight through and return the native result unchanged.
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
    /// Returns the control's normal icon handle exactly as the native call produces it. Unlike
    /// FPDFFormField_GetFieldDict, the result is not passed through PLE, so whatever handle comes
    /// back, zero included, reaches the caller unchanged. The attribute lets the catch block below
    /// receive an AccessViolationException, which the runtime otherwise treats as a corrupted-state
    /// exception that ordinary catch blocks do not see.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFFormControl_GetNormalIcon(IntPtr frmControl)
    {
        // The lock is taken with using, so Dispose releases it both on a normal return and when
        // the FatalErrorException below propagates.
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormControl_GetNormalIcon_native(frmControl);
            }
            catch (AccessViolationException aex)
            {
                // Converts an access violation from native code into the library's
                // FatalErrorException and hands the caught exception to its constructor;
                // exceptions of any other type are not caught here.
                throw new FatalErrorException(aex);
            }
        }
    }
    /// <summary>
    /// Same pass-through shape as the normal-icon getter, with no PLE call and no check on the
    /// returned handle.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFFormControl_GetRolloverIcon(IntPtr frmControl)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormControl_GetRolloverIcon_native(frmControl);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }
    /// <summary>
    /// Forwards the control handle unchanged and returns the native handle as is.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFFormControl_GetDownIcon(IntPtr frmControl)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormControl_GetDownIcon_native(frmControl);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }
    /// <summary>
    /// The font handle is returned without PLE or a null check, so a zero result goes to the caller
    /// as is.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFFormControl_GetDefaultControlFont(IntPtr frmControl)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormControl_GetDefaultControlFont_native(frmControl);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }
    /// <summary>
    /// Returns the native handle directly; nothing about it is interpreted in this wrapper.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFFormControl_GetDefaultAppearance(IntPtr frmControl)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormControl_GetDefaultAppearance_native(frmControl);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }
    /// <summary>
    /// Same direct pass-through as the other control getters above.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFFormControl_GetIconFit(IntPtr frmControl)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormControl_GetIconFit_native(frmControl);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Reads the field's full name in two native calls. The first, with a null buffer and length 0,
    /// returns the number of bytes needed, and the second fills a buffer of exactly that size. For
    /// example, a count of 12 allocates 12 bytes, and all 12 go to Platform.GetUnicode with true as
    /// its second argument. The value returned by the second call is discarded.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static string FPDFFormField_GetFullName(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                // Declared null so that the first call only measures; this is the same as passing
                // null directly, as the other string getters do.
                byte[]? buffer = null;
                int needed = FPDFFormField_GetFullName_native(frmField, buffer, 0);
                // A count of 0 yields an empty string rather than null, which differs from
                // FPDFOBJ_GetString in the parser wrappers.
                if (needed == 0)
                    return "";
                buffer = new byte[needed];
                // Both calls run within the same Lock.SyncMT scope, so the size measured above is
                // used before the lock is released.
                FPDFFormField_GetFullName_native(frmField, buffer, needed);
                return Platform.GetUnicode(buffer, true);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns the type as FormFieldTypesEx; FPDFFormField_GetFieldType below returns the separate
    /// FormFieldTypes enum from a different native entry point, so the two results are not
    /// interchangeable.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static FormFieldTypesEx FPDFFormField_GetType(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_GetType_native(frmField);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// bNotify defaults to false, and the bool result is the native function's own value, returned
    /// unchanged.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFFormField_ResetField(IntPtr frmField, bool bNotify = false)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_ResetField_native(frmField, bNotify);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns the native control count unchanged. No range checks happen in this wrapper, so
    /// indexes passed to FPDFFormField_GetControl reach native code exactly as given.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_CountControls(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_CountControls_native(frmField);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// The index is forwarded without validation, and the control handle comes back without PLE.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFFormField_GetControl(IntPtr frmField, int index)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_GetControl_native(frmField, index);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Passes both handles to native code and returns its int result unchanged.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_GetControlIndex(IntPtr frmField, IntPtr pControl)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_GetControlIndex_native(frmField, pControl);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    [HandleProcessCorruptedStateExceptions]
    public static FormFieldTypes FPDFFormField_GetFieldType(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_GetFieldType_native(frmField);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Same two-call read as FPDFFormField_GetFullName, but with null passed directly as the
    /// measuring buffer. For example, a count of 8 allocates 8 bytes, which Platform.GetUnicode
    /// then decodes.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static string FPDFFormField_GetAlternateName(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                int needed = FPDFFormField_GetAlternateName_native(frmField, null, 0);
                if (needed == 0)
                    return "";
                byte[] buffer = new byte[needed];
                FPDFFormField_GetAlternateName_native(frmField, buffer, needed);
                return Platform.GetUnicode(buffer, true);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Uses the same measuring, allocating and decoding steps as the alternate-name getter, with an
    /// empty string on a count of 0.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static string FPDFFormField_GetMappingName(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                int needed = FPDFFormField_GetMappingName_native(frmField, null, 0);
                if (needed == 0)
                    return "";
                byte[] buffer = new byte[needed];
                FPDFFormField_GetMappingName_native(frmField, buffer, needed);
                return Platform.GetUnicode(buffer, true);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns FieldFlagsEx, which is a different enum from the FieldFlags returned by
    /// FPDFFormField_GetFlags near the end of this class.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static FieldFlagsEx FPDFFormField_GetFieldFlags(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_GetFieldFlags_native(frmField);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Unlike the other string getters in this class, this one decodes with DefaultAnsiEncoding
    /// rather than Platform.GetUnicode.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static string FPDFFormField_GetDefaultStyle(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                int needed = FPDFFormField_GetDefaultStyle_native(frmField, null, 0);
                if (needed == 0)
                    return "";
                byte[] buffer = new byte[needed];
                FPDFFormField_GetDefaultStyle_native(frmField, buffer, needed);
                // Decodes buffer.Length - 1 bytes and leaves out the final byte, so a count of 6
                // decodes bytes 0 to 4. This line is reached only after a successful allocation of
                // a non-zero count, so the buffer holds at least 1 byte here and the length passed
                // is never negative.
                return DefaultAnsiEncoding.GetString(buffer, 0, buffer.Length - 1);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Follows the same two-call pattern and decodes the filled buffer with Platform.GetUnicode.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static string FPDFFormField_GetRichTextString(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                int needed = FPDFFormField_GetRichTextString_native(frmField, null, 0);
                if (needed == 0)
                    return "";
                byte[] buffer = new byte[needed];
                FPDFFormField_GetRichTextString_native(frmField, buffer, needed);
                return Platform.GetUnicode(buffer, true);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Reads the current value with the shared two-call pattern. A count of 0 returns "", which is
    /// the same result an empty decoded value would give, so the two cases look alike to callers.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static string FPDFFormField_GetValue(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                int needed = FPDFFormField_GetValue_native(frmField, null, 0);
                if (needed == 0)
                    return "";
                byte[] buffer = new byte[needed];
                FPDFFormField_GetValue_native(frmField, buffer, needed);
                return Platform.GetUnicode(buffer, true);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Same as FPDFFormField_GetValue, applied to the default-value native function.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static string FPDFFormField_GetDefaultValue(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                int needed = FPDFFormField_GetDefaultValue_native(frmField, null, 0);
                if (needed == 0)
                    return "";
                byte[] buffer = new byte[needed];
                FPDFFormField_GetDefaultValue_native(frmField, buffer, needed);
                return Platform.GetUnicode(buffer, true);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// The string, which may be null, is handed to the native declaration as is, so how it is
    /// marshaled is decided by that declaration and not here. bNotify defaults to false.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFFormField_SetValue(IntPtr frmField, string? value, bool bNotify = false)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_SetValue_native(frmField, value, bNotify);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Mirrors FPDFFormField_SetValue for the default value, with the same nullable string and the
    /// same bNotify default of false.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFFormField_SetDefaultValue(IntPtr frmField, string? value, bool bNotify = false)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_SetDefaultValue_native(frmField, value, bNotify);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns the native integer unchanged; this wrapper gives no meaning to special values.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_GetMaxLen(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_GetMaxLen_native(frmField);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// The count is returned as is and is not checked against any index used by
    /// FPDFFormField_GetSelectedIndex.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_CountSelectedItems(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_CountSelectedItems_native(frmField);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// The index is forwarded unchecked, and the int the native call returns is passed through.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_GetSelectedIndex(IntPtr frmField, int index)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_GetSelectedIndex_native(frmField, index);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Forwards bNotify, which defaults to false, and returns the native success flag unchanged.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFFormField_ClearSelection(IntPtr frmField, bool bNotify = false)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_ClearSelection_native(frmField, bNotify);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Queries one item by index; the index is not range-checked here.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFFormField_IsItemSelected(IntPtr frmField, int index)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_IsItemSelected_native(frmField, index);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Changes the selection of one item. The index, bSelected and bNotify all go to native code
    /// unchanged, and the bool result is returned as is.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFFormField_SetItemSelection(IntPtr frmField, int index, bool bSelected, bool bNotify = false)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_SetItemSelection_native(frmField, index, bSelected, bNotify);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Passes the index straight through and returns the native bool.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFFormField_IsItemDefaultSelected(IntPtr frmField, int index)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_IsItemDefaultSelected_native(frmField, index);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns the native int directly, with no mapping of special values.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_GetDefaultSelectedItem(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_GetDefaultSelectedItem_native(frmField);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns the option count unchanged; the option getters below take indexes that are passed on
    /// without a check against it.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_CountOptions(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_CountOptions_native(frmField);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }
    
    /// <summary>
    /// A two-call read keyed by option index. The same index must go to both calls so that the
    /// measured size belongs to the label that fills the buffer. If the count is 0, the method
    /// returns "" and the second call never happens.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static string FPDFFormField_GetOptionLabel(IntPtr frmField, int index)
    {
        using (Lock.SyncMT)
        {
            try
            {
                int needed = FPDFFormField_GetOptionLabel_native(frmField, index, null, 0);
                if (needed == 0)
                    return "";
                byte[] buffer = new byte[needed];
                FPDFFormField_GetOptionLabel_native(frmField, index, buffer, needed);
                return Platform.GetUnicode(buffer, true);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Same index-keyed two-call read as FPDFFormField_GetOptionLabel, applied to the option value
    /// native function.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static string FPDFFormField_GetOptionValue(IntPtr frmField, int index)
    {
        using (Lock.SyncMT)
        {
            try
            {
                int needed = FPDFFormField_GetOptionValue_native(frmField, index, null, 0);
                if (needed == 0)
                    return "";
                byte[] buffer = new byte[needed];
                FPDFFormField_GetOptionValue_native(frmField, index, buffer, needed);
                return Platform.GetUnicode(buffer, true);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns the index of the item with the label<paramref name="csOptLabel"/>.
    /// </summary>
    /// <param name="frmField">Field pointer</param>
    /// <param name="csOptLabel">Label string to search for</param>
    /// <returns></returns>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_FindOption(IntPtr frmField, string csOptLabel)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_FindOption_native(frmField, csOptLabel);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Works like FPDFFormField_FindOption but passes csOptValue to a different native function;
    /// the managed string goes straight to native code and the int result is returned unchanged.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_FindOptionValue(IntPtr frmField, string csOptValue)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_FindOptionValue_native(frmField, csOptValue);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }

        }
    }

    /// <summary>
    /// All four arguments, including iControlIndex and bNotify (false by default), go to native
    /// code unchanged.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFFormField_CheckControl(IntPtr frmField, int iControlIndex, bool bChecked, bool bNotify = false)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_CheckControl_native(frmField, iControlIndex, bChecked, bNotify);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns the native index unchanged.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_GetTopVisibleIndex(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_GetTopVisibleIndex_native(frmField);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns the native count directly; it pairs with the index argument of
    /// FPDFFormField_GetSelectedOptionIndex, which is not checked against it.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_CountSelectedOptions(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_CountSelectedOptions_native(frmField);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// The index is forwarded without validation.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static int FPDFFormField_GetSelectedOptionIndex(IntPtr frmField, int index)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_GetSelectedOptionIndex_native(frmField, index);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Passes iOptIndex through and returns the native bool.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFFormField_IsOptionSelected(IntPtr frmField, int iOptIndex)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_IsOptionSelected_native(frmField, iOptIndex);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Forwards iOptIndex, bSelected and bNotify unchanged and returns the native success value.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFFormField_SelectOption(IntPtr frmField, int iOptIndex, bool bSelected, bool bNotify = false)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_SelectOption_native(frmField, iOptIndex, bSelected, bNotify);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Passes bNotify, false by default, to the native call and returns its result.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static bool FPDFFormField_ClearSelectedOptions(IntPtr frmField, bool bNotify = false)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_ClearSelectedOptions_native(frmField, bNotify);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// Returns FieldFlags, which is distinct from the FieldFlagsEx returned by
    /// FPDFFormField_GetFieldFlags.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static FieldFlags FPDFFormField_GetFlags(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return FPDFFormField_GetFlags_native(frmField);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }

    /// <summary>
    /// This is the only getter in this class whose result goes through PLE before it is returned.
    /// PLE runs inside both the try and the lock, so it completes before the lock is released.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static IntPtr FPDFFormField_GetFieldDict(IntPtr frmField)
    {
        using (Lock.SyncMT)
        {
            try
            {
                return PLE(FPDFFormField_GetFieldDict_native(frmField));
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }
    
    /// <summary>
    /// Sends the dictionary handle to the field. Nothing is returned, and unlike the getter above,
    /// PLE is not called afterwards.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public static void FPDFFormField_SetFieldDict(IntPtr frmField, IntPtr dictionary)
    {
        using (Lock.SyncMT)
        {
            try
            {
                FPDFFormField_SetFieldDict_native(frmField, dictionary);
            }
            catch (AccessViolationException aex)
            {
                throw new FatalErrorException(aex);
            }
        }
    }
}
