using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// Writes the document information as an incremental update after a saved file: public
    /// pdfium reads the information entries but has no call to set them.
    /// </summary>
    internal static class PdfInfoWriter
    {
        private static readonly string[] _keys = { "Title", "Author", "Subject", "Keywords", "Creator", "Producer", "CreationDate", "ModDate" };

        /// <summary>
        /// Appends to stream, which holds saved, a new Info dictionary with the document's entries.
        /// </summary>
        public static void Append(Stream stream, byte[] saved, PdfDocument document)
        {
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(saved);
            var startxref = Regex.Matches(text, @"startxref\s+(\d+)").Cast<Match>().LastOrDefault();
            var root = Regex.Matches(text, @"/Root\s+(\d+\s+\d+\s+R)").Cast<Match>().LastOrDefault();
            var size = Regex.Matches(text, @"/Size\s+(\d+)").Cast<Match>().LastOrDefault();
            // Strings of an encrypted file would have to be encrypted too.
            if (startxref == null || root == null || size == null || text.Contains("/Encrypt"))
                throw new IOException("The document information cannot be written to this file.");

            var number = int.Parse(size.Groups[1].Value);
            var info = new StringBuilder();
            info.Append("\n").Append(number).Append(" 0 obj\n<<");
            foreach (var key in _keys)
            {
                var value = key == "Creator" ? document.Creator : key == "Producer" ? document.Producer : Pdfium.FPDF_GetMetaText(document.Handle, key);
                if (!string.IsNullOrEmpty(value))
                    info.Append(" /").Append(key).Append(' ').Append(ToPdfString(value));
            }
            info.Append(" >>\nendobj\n");

            var offset = saved.Length + 1;
            var xref = saved.Length + Encoding.ASCII.GetByteCount(info.ToString());
            info.Append("xref\n0 1\n0000000000 65535 f \n").Append(number).Append(" 1\n")
                .Append(offset.ToString("D10")).Append(" 00000 n \n")
                .Append("trailer\n<< /Size ").Append(number + 1).Append(" /Root ").Append(root.Groups[1].Value)
                .Append(" /Info ").Append(number).Append(" 0 R /Prev ").Append(startxref.Groups[1].Value).Append(" >>\n")
                .Append("startxref\n").Append(xref).Append("\n%%EOF\n");
            var bytes = Encoding.ASCII.GetBytes(info.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// A literal string for ASCII text, else UTF-16BE hex with its byte order mark.
        /// </summary>
        private static string ToPdfString(string value)
        {
            if (value.All(c => c >= 32 && c < 127))
                return "(" + value.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ")";
            return "<FEFF" + string.Concat(Encoding.BigEndianUnicode.GetBytes(value).Select(b => b.ToString("X2"))) + ">";
        }
    }
}
