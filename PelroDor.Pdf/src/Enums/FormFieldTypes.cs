/*
 * These codes differ from FormFieldTypesEx, where RadioButton is 2 and CheckBox 3, so a cast
 * between the two types mislabels those fields.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Form field types (FPDF_FORMFIELD_*).
    /// </summary>
    public enum FormFieldTypes
    {
        FPDF_FORMFIELD_UNKNOWN = 0,
        FPDF_FORMFIELD_PUSHBUTTON = 1,
        FPDF_FORMFIELD_CHECKBOX = 2,
        FPDF_FORMFIELD_RADIOBUTTON = 3,
        FPDF_FORMFIELD_COMBOBOX = 4,
        FPDF_FORMFIELD_LISTBOX = 5,
        FPDF_FORMFIELD_TEXTFIELD = 6,
        FPDF_FORMFIELD_SIGNATURE = 7
    }
}
