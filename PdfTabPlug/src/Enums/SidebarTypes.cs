/*
 * Sidebar panels; each one but None carries a language key in its Description attribute.
 */
using System.ComponentModel;

namespace PdfTabPlug.Enums
{
    public enum SidebarTypes
    {
        None,

        [Description("L_PdfTab_Thumbnail")]
        Thumbnail,

        [Description("L_PdfTab_Contents")]
        Contents,

        [Description("L_PdfTab_Search")]
        Search,
    }
}
