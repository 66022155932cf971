namespace TorlaVex.Tool.Enums
{
    /// <summary>
    /// A conversion the converter runs; the member's name is also the command keyword the Explorer
    /// menu passes to the main program.
    /// </summary>
    public enum ConvertType
    {
        PDF2Word,
        PDF2Excel,
        PDF2Ppt,
        PDF2Image,
        CAJ2PDF,
        CAJ2Word,
        CAJ2Excel,
        CAJ2Ppt,
        CAJ2Image,
        Caj2PDF,
        Word2PDF,
        Excel2PDF,
        Ppt2PDF,
        Image2PDF,
        Ofd2PDF,
        Cad2PDF
    }
}
