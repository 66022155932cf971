/*
 * Exposes the native PDFium form-fill and interactive-form calls to managed code as static
 * wrappers on the shared Pdfium class. Each wrapper holds Lock.SyncMT for the whole native call,
 * so calls from different threads reach the engine one at a time, and the wrappers turn an
 * AccessViolationException raised inside native code into FatalErrorException. The string getters
 * use a two-call pattern: a first call with no buffer reports the byte count needed, then a second
 * call fills a buffer of that size. Two pieces of shared state go beyond the plain forwarding.
 * _interforms records the inter-form last returned for each form handle. PointerManager keeps the
 * managed notify object installed by FPDFInterForm_SetFormNotify, and FPDFInterForm_GetFormNotify
 * hands that object back while the engine still reports the same pointer.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.Exceptions;

namespace PelroDor.Pdf
{
    public static partial class Pdfium
    {
        /// <summary>
        /// On .NET Framework this attribute is what lets the catch below see an
        /// AccessViolationException coming out of native code; without it the runtime treats that
        /// corrupted-state exception as uncatchable and the process ends. On .NET Core and later
        /// the attribute has no effect.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FORM_GetSelectedText(IntPtr form_handle, out int startIndex, out int len)
        {
            // The engine lock is held only for the length of this using block. Dispose runs even
            // when the catch below throws, so a FatalErrorException leaves the block the same way
            // a normal return does.
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // startIndex and len are assigned by the native call itself; the wrapper does
                    // not change or check them.
                    FORM_GetSelectedText_native(form_handle, out startIndex, out len);
                }
                catch (AccessViolationException e)
                {
                    // An access violation means native memory may be in a damaged state. Callers
                    // only ever see FatalErrorException, never the raw runtime exception.
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Returns the engine's success flag unchanged. No range check on startIndex or len happens
        /// on the managed side, so the bounds are left to the native code.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FORM_SetSelectedText(IntPtr form_handle, int startIndex, int len)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FORM_SetSelectedText_native(form_handle, startIndex, len);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// The engine's page index for the annotation dictionary is returned as is. Any not-found
        /// value comes from the native side, because the wrapper adds no mapping or check.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FORM_GetPageIndexByAnnotDict(IntPtr form_handle, IntPtr dict_handle)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FORM_GetPageIndexByAnnotDict_native(form_handle, dict_handle);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        #region InterForm handling

        /// <summary>
        /// Besides returning the engine's inter-form handle, this records it in _interforms, keyed
        /// by form_handle.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FORM_GetInterForm(IntPtr form_handle) 
        {
            using (var sync = Lock.SyncMT) 
            { 
                try
                {
                    var interForm = FORM_GetInterForm_native(form_handle);
                    // A repeat call for the same form handle overwrites the stored entry instead
                    // of calling Add on a key that is already present. The map therefore holds the
                    // latest inter-form for each form handle, even when that value is a zero
                    // pointer.
                    if (!_interforms.ContainsKey(form_handle))
                        _interforms.Add(form_handle, interForm);
                    else
                        _interforms[form_handle] = interForm;
                    return interForm;
                } 
                catch (AccessViolationException e) 
                { 
                    throw new FatalErrorException(e); 
                } 
            } 
        }

        /// <summary>
        /// Returns the managed notify object for an inter-form, either the instance registered
        /// earlier or a fresh copy read from native memory.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static FPDF_FORMFILLNOTIFY FPDFInterForm_GetFormNotify(IntPtr interForm)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    var p = FPDFInterForm_GetFormNotify_native(interForm);
                    // A zero pointer means no notify is installed. It maps to null, the same value
                    // FPDFInterForm_SetFormNotify accepts to uninstall one.
                    if (p == IntPtr.Zero)
                        return null;

                    // When the notify was set through the managed overload of
                    // FPDFInterForm_SetFormNotify, PointerManager holds that item under the
                    // inter-form key. If the item's first pointer still equals the one the engine
                    // reports, the caller gets back the very instance it registered, not a copy.
                    var item = PointerManager.GetAt(interForm);
                    if (item != null && (item as PointerManagerItem<FPDF_FORMFILLNOTIFY>)[0] == p)
                        return (item as PointerManagerItem<FPDF_FORMFILLNOTIFY>).Obj1;

                    // Otherwise the notify was installed some other way, for example through the
                    // IntPtr overload, or was replaced. A new object is filled from native memory
                    // by Marshal.PtrToStructure, and edits to this copy do not reach the engine.
                    var obj = new FPDF_FORMFILLNOTIFY();
                    Marshal.PtrToStructure(p, obj);
                    return obj;
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void FPDFInterForm_SetFormNotify(IntPtr interForm, FPDF_FORMFILLNOTIFY pNotify)
        {
            // Each inter-form keeps at most one pinned notify item. Under the engine lock, the
            // engine gets the new pointer before the earlier item is released, so no callback runs
            // through a freed block. Passing null unregisters it and installs a zero pointer.
            using (var sync = Lock.SyncMT)
            {
                // item stays null when pNotify is null. That selects the unregister path both in
                // the native call and in PointerManager.
                PointerManagerItem<FPDF_FORMFILLNOTIFY> item = null;
                if (pNotify != null)
                {
                    item = new PointerManagerItem<FPDF_FORMFILLNOTIFY>(pNotify);
                    // Setting Key to the inter-form is what lets FPDFInterForm_GetFormNotify find
                    // this item again through PointerManager.GetAt.
                    item.Key = interForm;
                }

                // The call goes through the IntPtr overload, which supplies the access-violation
                // handling. That overload takes Lock.SyncMT again while this method still holds
                // it, so this path relies on the lock allowing re-entry from the same thread.
                FPDFInterForm_SetFormNotify(interForm, item == null ? IntPtr.Zero : item[0]);

                // Add releases the earlier item under this key as it takes the new one.
                if (item != null)
                    PointerManager.Add(item);
                else
                    PointerManager.Remove(interForm);
            }
        }

        /// <summary>
        /// Installs a raw pointer with no bookkeeping. PointerManager is not updated, so an item
        /// registered earlier for this inter-form stays stored, and FPDFInterForm_GetFormNotify
        /// returns that stored object only while its pointer still matches the engine's.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFInterForm_SetFormNotify(IntPtr interForm, IntPtr pNotify)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    FPDFInterForm_SetFormNotify_native(interForm, pNotify);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// csFieldName is forwarded unchanged. When a caller omits it, null is what reaches the
        /// native count.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFInterForm_CountFields(IntPtr interForm, string csFieldName = null)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_CountFields_native(interForm, csFieldName);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// index and csFieldName are forwarded unchanged. To keep the index within range, use the
        /// same name that was given to FPDFInterForm_CountFields.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetField(IntPtr interForm, int index, string csFieldName = null)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_GetField_native(interForm, index, csFieldName);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Lets a caller check a field handle against this inter-form before passing it on. None of
        /// the wrappers here call it themselves.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFInterForm_IsValidFormField(IntPtr interForm, IntPtr field)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_IsValidFormField_native(interForm, field);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Works like FPDFInterForm_CountFields, but counts controls; the optional name is
        /// forwarded unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFInterForm_CountControls(IntPtr interForm, string csFieldName = null)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_CountControls_native(interForm, csFieldName);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Unlike FPDFInterForm_GetField, csFieldName has no default here, so every caller passes a
        /// name, null included.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetControl(IntPtr interForm, int index, string csFieldName)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_GetControl_native(interForm, index, csFieldName);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Checks a control handle against this inter-form; the flag is returned exactly as the
        /// engine gives it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFInterForm_IsValidFormControl(IntPtr interForm, IntPtr control)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_IsValidFormControl_native(interForm, control);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Counts controls for one page handle. That count bounds the index taken by
        /// FPDFInterForm_GetPageControl.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFInterForm_CountPageControls(IntPtr interForm, IntPtr page)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_CountPageControls_native(interForm, page);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// page and index go to the engine unchanged; no range check happens here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetPageControl(IntPtr interForm, IntPtr page, int index)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_GetPageControl_native(interForm, page, index);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Reports the size of the calculation-order list that the getter below indexes into.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFInterForm_CountFieldsInCalculationOrder(IntPtr interForm)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_CountFieldsInCalculationOrder_native(interForm);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// index is forwarded unchanged. Keep it below the count from
        /// FPDFInterForm_CountFieldsInCalculationOrder.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetFieldInCalculationOrder(IntPtr interForm, int index)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_GetFieldInCalculationOrder_native(interForm, index);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Takes a field handle and returns the engine's position for it, unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFInterForm_FindFieldInCalculationOrder(IntPtr interForm, IntPtr field)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_FindFieldInCalculationOrder_native(interForm, field);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// bNotify defaults to false, so a reset made without the flag sends false to the engine.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFInterForm_ResetForm(IntPtr interForm, bool bNotify = false)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_ResetForm_native(interForm, bNotify);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// No result comes back from the engine, so only an access violation can signal failure to
        /// the caller.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFInterForm_ReloadForm(IntPtr interForm)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    FPDFInterForm_ReloadForm_native(interForm);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Returns the engine's flag unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFInterForm_HasXFAForm(IntPtr interForm)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_HasXFAForm_native(interForm);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Passes a page handle to the engine for this inter-form; nothing is returned or checked.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFInterForm_FixPageFields(IntPtr interForm, IntPtr page)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    FPDFInterForm_FixPageFields_native(interForm, page);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// The native result goes through PLE before it is returned. FPDFInterForm_GetFormDict and
        /// FPDFFormControl_GetWidget do the same, while the other pointer-returning wrappers here
        /// return the native value directly.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_ExportToFDF(IntPtr interForm, string pdf_path, bool bSimpleFileSpec = false)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return PLE(FPDFInterForm_ExportToFDF_native(interForm, pdf_path, bSimpleFileSpec));
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Doc is a document handle passed through unchanged. bNotify defaults to false, as in
        /// FPDFInterForm_ResetForm.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFInterForm_ImportFromFDF(IntPtr interForm, IntPtr Doc, bool bNotify = false)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_ImportFromFDF_native(interForm, Doc, bNotify);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Returns the engine's font handle as is, without a PLE step.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetDefaultFormFont(IntPtr interForm)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_GetDefaultFormFont_native(interForm);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Returns the raw pointer from the engine; no string conversion happens here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetDefaultAppearance(IntPtr interForm)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_GetDefaultAppearance_native(interForm);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Like FPDFInterForm_ExportToFDF, the pointer passes through PLE before it is returned.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetFormDict(IntPtr interForm)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return PLE(FPDFInterForm_GetFormDict_native(interForm));
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// x and y reach the engine with no conversion. zOrder is assigned by the native call along
        /// with the returned control handle.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetControlAtPoint(IntPtr interForm, IntPtr page, float x, float y, out int zOrder)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_GetControlAtPoint_native(interForm, page, x, y, out zOrder);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Looks up a control from a dictionary handle and returns the engine's pointer unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetControlByDict(IntPtr interForm, IntPtr dictionary)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_GetControlByDict_native(interForm, dictionary);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// The field counterpart of FPDFInterForm_GetControlByDict, forwarded the same way.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetFieldByDict(IntPtr interForm, IntPtr dictionary)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_GetFieldByDict_native(interForm, dictionary);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Returns the document handle the engine reports for this inter-form.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetDocument(IntPtr interForm)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_GetDocument_native(interForm);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        // Form fonts
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFInterForm_CountFormFonts(IntPtr interForm)
        {
            // The count here bounds the index taken by the index-based FPDFInterForm_GetFormFont
            // overload.
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_CountFormFonts_native(interForm);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Returns a font handle by index and, when getTag is true, also that font's tag name.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetFormFont(IntPtr interForm, int index, bool getTag, out string tagName)
        {
            // name starts as null, so the first native call receives no buffer and only reports
            // the tag's byte size through buflen.
            byte[] name = null;
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    int buflen = 0;
                    // tagName is assigned before any native call so that the out parameter has a
                    // value on the early return taken when getTag is false.
                    tagName = null;
                    // The cast to uint turns a negative index into a large value rather than
                    // failing here. For example, -1 becomes 4294967295.
                    IntPtr p = FPDFInterForm_GetFormFont_native(interForm, (uint)index, name, ref buflen);
                    // When no tag is wanted, the font pointer from the size query is returned and
                    // the second call is skipped.
                    if (!getTag)
                        return p;

                    // The buffer gets exactly the byte count the first call wrote to buflen, and
                    // the same call is repeated to fill it.
                    name = new byte[buflen];
                    FPDFInterForm_GetFormFont_native(interForm, (uint)index, name, ref buflen);
                    // The bytes are decoded as UTF-8. Trim then removes NUL padding at both ends,
                    // so a 3-byte buffer holding F, 1 and a terminating 0 yields "F1".
                    tagName = Encoding.UTF8.GetString(name);
                    tagName = tagName.Trim('\0');
                    return p;
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Looks up the font by tag name instead of index; the string goes to the native overload
        /// as is.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFInterForm_GetFormFont(IntPtr interForm, string tagName)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFInterForm_GetFormFont_native(interForm, tagName);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// No result comes back; only an access violation surfaces as an error.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFInterForm_InitEmptyFormDict(IntPtr interForm)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    FPDFInterForm_InitEmptyFormDict_native(interForm);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Registers a font with the inter-form and returns the tag name read back from the engine,
        /// or null when the engine reports none.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static string FPDFInterForm_AddFormFont(IntPtr interForm, IntPtr font, string tagName = null)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // A requested tag is encoded with DefaultAnsiEncoding and sent along with its
                    // byte length. A null tagName sends no bytes and a length of 0.
                    var bytes = tagName == null ? null : DefaultAnsiEncoding.GetBytes(tagName);
                    var tagLength = FPDFInterForm_AddFormFont_native(interForm, font, bytes, bytes == null ? 0 : bytes.Length);
                    // A zero or negative result means the engine produced no tag, so null is
                    // returned without a second call.
                    if (tagLength <= 0)
                        return null;
                    // The second call gets a new buffer of exactly tagLength bytes. The returned
                    // string is whatever that buffer holds afterwards, not the tagName passed in.
                    bytes = new byte[tagLength];
                    FPDFInterForm_AddFormFont_native(interForm, font, bytes, tagLength);
                    // The bytes are decoded with the same ANSI encoding used for the request, and
                    // NUL padding is stripped at both ends.
                    return DefaultAnsiEncoding.GetString(bytes).Trim('\0');
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Removes the font by its handle. The overload below removes it by tag name instead.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFInterForm_RemoveFormFont(IntPtr interForm, IntPtr font)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    FPDFInterForm_RemoveFormFont_native(interForm, font);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Removes the font by tag name through the separate Ex native entry point; the name is
        /// forwarded unchanged.
        /// </summary>
        public static void FPDFInterForm_RemoveFormFont(IntPtr interForm, string tagName)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    FPDFInterForm_RemoveFormFontEx_native(interForm, tagName);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }


        /// <summary>
        /// Passes a dictionary handle to the engine's load-field call. Nothing is returned or
        /// checked here.
        /// </summary>
        public static void FPDFInterForm_LoadField(IntPtr interForm, IntPtr dict)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    FPDFInterForm_LoadField_native(interForm, dict);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        #endregion

        #region FormControl handling

        /// <summary>
        /// The native result arrives already typed as FormFieldTypesEx. The enum's numeric values
        /// must therefore match the engine's numbering, because no translation happens in between.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static FormFieldTypesEx FPDFFormControl_GetType(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFFormControl_GetType_native(frmControl);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Returns the field handle the engine reports for this control, unchanged.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFFormControl_GetField(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFFormControl_GetField_native(frmControl);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// The four edges come back in left, bottom, right, top order, matching the native
        /// signature. Swapping bottom and top at a call site would flip the rectangle.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static void FPDFFormControl_GetRect(IntPtr frmControl, out float left, out float bottom, out float right, out float top)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    FPDFFormControl_GetRect_native(frmControl, out left, out bottom, out right, out top);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static string FPDFFormControl_GetExportValue(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // The first call, with a null buffer and size 0, only returns the byte length
                    // needed.
                    int len = FPDFFormControl_GetExportValue_native(frmControl,null,0);
                    // A zero length gives an empty string, not null.
                    // FPDFFormControl_GetCheckedAPState returns null in the matching case.
                    if (len == 0)
                        return "";
                    var buffer = new byte[len];
                    FPDFFormControl_GetExportValue_native(frmControl, buffer, len);
                    // Platform.GetUnicode turns the filled buffer into the returned string. The
                    // three caption getters below follow the same steps.
                    return Platform.GetUnicode(buffer, true);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Returns the engine's current checked flag; the default state is a separate call.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFFormControl_IsChecked(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFFormControl_IsChecked_native(frmControl);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Reads the default checked flag, as opposed to the current one given by
        /// FPDFFormControl_IsChecked.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFFormControl_IsDefaultChecked(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFFormControl_IsDefaultChecked_native(frmControl);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// As with FPDFFormControl_GetType, the native value arrives as the enum directly, so the
        /// numbering has to match the engine's.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static FormHighlightingMode FPDFFormControl_GetHighlightingMode(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFFormControl_GetHighlightingMode_native(frmControl);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// csEntry is forwarded unchanged; the engine decides whether the entry exists.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static bool FPDFFormControl_HasMKEntry(IntPtr frmControl, string csEntry)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFFormControl_HasMKEntry_native(frmControl, csEntry);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// The rotation value is returned exactly as the engine reports it; no normalising happens
        /// here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFFormControl_GetRotation(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFFormControl_GetRotation_native(frmControl);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Returns an int color and reports the color type through iColorType. The component floats
        /// come from FPDFFormControl_GetOriginalBorderColor or its Ex form.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFFormControl_GetBorderColor(IntPtr frmControl, out ColorTypes iColorType)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFFormControl_GetBorderColor_native(frmControl,out iColorType);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static float FPDFFormControl_GetOriginalBorderColor(IntPtr frmControl, int index)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // The value returned is the one the native call writes for the given component
                    // index.
                    float pColor = 0f;
                    FPDFFormControl_GetOriginalBorderColor_native(frmControl, index, out pColor);
                    return pColor;
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFFormControl_GetOriginalBorderColorEx(IntPtr frmControl, out ColorTypes iColorType)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // Four slots fit the largest PDF color space, CMYK. The array length is 4
                    // whatever iColorType reports, and any slot the native call leaves unwritten
                    // stays 0.
                    var colors = new float[4];
                    FPDFFormControl_GetOriginalBorderColorEx_native(frmControl, out iColorType, colors);
                    return colors;
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Mirrors FPDFFormControl_GetBorderColor for the background.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static int FPDFFormControl_GetBackgroundColor(IntPtr frmControl, out ColorTypes iColorType)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFFormControl_GetBackgroundColor_native(frmControl,out iColorType);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static float FPDFFormControl_GetOriginalBackgroundColor(IntPtr frmControl, int index)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // As with the border version, the result is the float the native call writes
                    // for the given index.
                    float pColor = 0f;
                    FPDFFormControl_GetOriginalBackgroundColor_native(frmControl, index, out pColor);
                    return pColor;
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static float[] FPDFFormControl_GetOriginalBackgroundColorEx(IntPtr frmControl, out ColorTypes iColorType)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // Four slots again, as in FPDFFormControl_GetOriginalBorderColorEx. Slots the
                    // engine does not fill stay 0.
                    var colors = new float[4];
                    FPDFFormControl_GetOriginalBackgroundColorEx_native(frmControl, out iColorType, colors);
                    return colors;
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static string FPDFFormControl_GetNormalCaption(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // The size query works as in FPDFFormControl_GetExportValue, and a zero length
                    // also gives an empty string here.
                    int len = FPDFFormControl_GetNormalCaption_native(frmControl, null, 0);
                    if (len == 0)
                        return "";
                    var buffer = new byte[len];
                    FPDFFormControl_GetNormalCaption_native(frmControl, buffer, len);
                    return Platform.GetUnicode(buffer, true);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static string FPDFFormControl_GetRolloverCaption(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // The same two-call pattern, applied to the rollover caption.
                    int len = FPDFFormControl_GetRolloverCaption_native(frmControl, null, 0);
                    if (len == 0)
                        return "";
                    var buffer = new byte[len];
                    FPDFFormControl_GetRolloverCaption_native(frmControl, buffer, len);
                    return Platform.GetUnicode(buffer, true);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static string FPDFFormControl_GetDownCaption(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // The same two-call pattern, applied to the down caption.
                    int len = FPDFFormControl_GetDownCaption_native(frmControl, null, 0);
                    if (len == 0)
                        return "";
                    var buffer = new byte[len];
                    FPDFFormControl_GetDownCaption_native(frmControl, buffer, len);
                    return Platform.GetUnicode(buffer, true);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// The enum comes straight from the native call, so its values must match the engine's.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static TextPositions FPDFFormControl_GetTextPosition(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFFormControl_GetTextPosition_native(frmControl);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        /// <summary>
        /// Returned as JustifyTypes with no conversion, like the other enum getters here.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public static JustifyTypes FPDFFormControl_GetControlAlignment(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    return FPDFFormControl_GetControlAlignment_native(frmControl);
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static IntPtr FPDFFormControl_GetWidget(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // The widget pointer passes through PLE, as in FPDFInterForm_GetFormDict.
                    return PLE(FPDFFormControl_GetWidget_native(frmControl));
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static string FPDFFormControl_GetCheckedAPState(IntPtr frmControl)
        {
            using (var sync = Lock.SyncMT)
            {
                try
                {
                    // A size of zero or less returns null here, whereas the caption and
                    // export-value getters return an empty string for zero.
                    int len = FPDFFormControl_GetCheckedAPState_native(frmControl, null, 0);
                    if (len <= 0)
                        return null;
                    var buffer = new byte[len];
                    FPDFFormControl_GetCheckedAPState_native(frmControl, buffer, len);
                    // This getter decodes with DefaultAnsiEncoding instead of Platform.GetUnicode,
                    // then trims NUL padding at both ends.
                    return (DefaultAnsiEncoding.GetString(buffer) ?? "").Trim('\0');
                }
                catch (AccessViolationException e)
                {
                    throw new FatalErrorException(e);
                }
            }
        }
        #endregion
    }
}
