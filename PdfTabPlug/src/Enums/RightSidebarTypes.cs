/*
 * Right sidebar panels; Properties carries its language key as Description.
 */
using System.ComponentModel;

namespace PdfTabPlug.Enums
{
    public enum RightSidebarTypes
    {
        None,

        [Description("L_PdfTab_Properties")]
        Properties,
    }
}
