namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Form field types as the form engine keeps them.
    /// </summary>
    public enum FormFieldTypesEx
    {
        Unknown = 0,
        PushButton = 1,
        RadioButton = 2,
        CheckBox = 3,
        Text = 4,
        RichText = 5,
        File = 6,
        ListBox = 7,
        ComboBox = 8,
        Sign = 9
    }
}
