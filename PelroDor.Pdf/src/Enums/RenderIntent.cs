/*
 * The four PDF rendering intents, choosing how out-of-gamut colours are mapped.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Rendering intents.
    /// </summary>
    public enum RenderIntent
    {
        Perceptual = 0,
        RelativeColorimetric = 1,
        Saturation = 2,
        AbsoluteColorimetric = 3
    }
}
