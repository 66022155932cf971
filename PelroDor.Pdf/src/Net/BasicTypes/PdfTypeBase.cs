using System;

namespace PelroDor.Pdf.Net.BasicTypes
{
    /// <summary>
    /// A PDF object.
    /// </summary>
    public class PdfTypeBase
    {
        public PdfTypeBase(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        public bool Is<T>() where T : PdfTypeBase
        {
            return this is T;
        }

        /// <summary>
        /// This object as T; with throwIfWrong a wrong type throws instead of giving null.
        /// </summary>
        public T As<T>(bool throwIfWrong) where T : PdfTypeBase
        {
            if (this is T value)
                return value;
            if (throwIfWrong)
                throw new InvalidCastException("The object is not a " + typeof(T).Name + ".");
            return null;
        }
    }
}
