/*
 * Enums the print window uses for print mode, paper orientation and which pages to print.
 */
namespace PdfPrint
{
    public enum XPrintMode
    {
        Page,
        Multipage,
        Invoice,
    }
    public enum XPrintPaperOrientation
    {

        Vertical,//纵向

        Horizontal//横向
    }

    public enum XPrintRange
    {
        AllPages,//全部页
        CurrentPage,//当前页
        SomePages,//某些页
    }
}
