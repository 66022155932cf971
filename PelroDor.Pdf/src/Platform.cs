using System.Text;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Conversions between .NET strings and the byte buffers pdfium reads and fills.
    /// </summary>
    internal static class Platform
    {
        /// <summary>
        /// A zero-terminated byte string in the given encoding (the default ANSI one when null).
        /// </summary>
        public static byte[] StringToAnsi(string text, Encoding enc)
        {
            if (text == null)
                return null;
            return (enc ?? Pdfium.DefaultAnsiEncoding).GetBytes(text + "\0");
        }

        public static string AnsiToString(byte[] buffer, Encoding enc)
        {
            if (buffer == null)
                return null;
            return (enc ?? Pdfium.DefaultAnsiEncoding).GetString(buffer).TrimEnd('\0');
        }

        /// <summary>
        /// Decodes UTF-16LE; with trimTerminator the text ends at the first zero character.
        /// </summary>
        public static string GetUnicode(byte[] buffer, bool trimTerminator)
        {
            if (buffer == null)
                return null;
            var text = Encoding.Unicode.GetString(buffer);
            if (!trimTerminator)
                return text;
            var end = text.IndexOf('\0');
            return end < 0 ? text : text.Substring(0, end);
        }

        public static string UnicodeToString(byte[] buffer)
        {
            return GetUnicode(buffer, true);
        }
    }
}
