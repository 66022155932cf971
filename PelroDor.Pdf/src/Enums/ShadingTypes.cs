/*
 * Uses the PDF ShadingType values 1 to 7; no member is 0.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Shading types.
    /// </summary>
    public enum ShadingTypes
    {
        Function = 1,
        Axial = 2,
        Radial = 3,
        FreeForm = 4,
        LatticeForm = 5,
        Coons = 6,
        Tensor = 7
    }
}
