/*
 * Names the modes for combining a drawn colour with what lies beneath it.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Blend modes.
    /// </summary>
    public enum BlendTypes
    {
        FXDIB_BLEND_NORMAL = 0,
        FXDIB_BLEND_MULTIPLY = 1,
        FXDIB_BLEND_SCREEN = 2,
        FXDIB_BLEND_OVERLAY = 3,
        FXDIB_BLEND_DARKEN = 4,
        FXDIB_BLEND_LIGHTEN = 5,
        FXDIB_BLEND_COLORDODGE = 6,
        FXDIB_BLEND_COLORBURN = 7,
        FXDIB_BLEND_HARDLIGHT = 8,
        FXDIB_BLEND_SOFTLIGHT = 9,
        FXDIB_BLEND_DIFFERENCE = 10,
        FXDIB_BLEND_EXCLUSION = 11,
        /// <summary>
        /// The numbers jump from 11 to 21 here: the four non-separable modes, which mix hue,
        /// saturation and luminosity, start at 21.
        /// </summary>
        FXDIB_BLEND_HUE = 21,
        FXDIB_BLEND_SATURATION = 22,
        FXDIB_BLEND_COLOR = 23,
        FXDIB_BLEND_LUMINOSITY = 24
    }
}
