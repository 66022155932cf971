// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using System;

namespace PelroDor.Pdf.Wpf.Extensions
{
    public static class RectExtensions
    {
        /// <summary>
        /// The rectangle grown by distance on every side; a negative distance shrinks it.
        /// </summary>
        public static FS_RECTF GetSurroundingRect(this FS_RECTF rect, float distance)
        {
            return new FS_RECTF(rect.left - distance, rect.top + distance, rect.right + distance, rect.bottom - distance);
        }

        /// <summary>
        /// Whether the two rectangles overlap by more than minOverlap in both directions, so that
        /// rectangles that only touch (two lines of text) don't count.
        /// </summary>
        public static bool Intersect(this FS_RECTF rect, FS_RECTF other, float minOverlap)
        {
            var overlapX = Math.Min(Math.Max(rect.left, rect.right), Math.Max(other.left, other.right))
                - Math.Max(Math.Min(rect.left, rect.right), Math.Min(other.left, other.right));
            var overlapY = Math.Min(Math.Max(rect.top, rect.bottom), Math.Max(other.top, other.bottom))
                - Math.Max(Math.Min(rect.top, rect.bottom), Math.Min(other.top, other.bottom));
            return overlapX > minOverlap && overlapY > minOverlap;
        }
    }
}
