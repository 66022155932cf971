/*
 * Pairs a System.Drawing.Printing Duplex value with a localized label for list binding. Text is
 * computed on every read: each of the four named duplex modes maps to its own language key, and
 * any other value falls back to the same key as Duplex.Default.
 */
using TorlaVex.Config;
using System.Drawing.Printing;

namespace PdfPrint
{
    /// <summary>
    /// 列表绑定项
    /// </summary>
    public class DuplexItem
    {
        /// <summary>
        /// 值
        /// </summary>
        public Duplex Value { get; set; }

        /// <summary>
        /// 显示文本
        /// </summary>
        public string Text
        {
            get
            {
                switch (Value)
                {
                    case Duplex.Default:
                        return LanguageHelper.GetValue("L_Tip_19");
                    case Duplex.Simplex:
                        return LanguageHelper.GetValue("L_Tip_20");
                    case Duplex.Vertical:
                        return LanguageHelper.GetValue("L_Tip_21");
                    case Duplex.Horizontal:
                        return LanguageHelper.GetValue("L_Tip_22");
                    default:
                        return LanguageHelper.GetValue("L_Tip_19");
                }
            }
        }
    }
}
