/*
 * Holds an ARGB colour as four ints; == and != go through Equals, so colours compare channel by
 * channel.
 */
using System;

namespace PelroDor.Pdf
{
    /// <summary>
    /// An ARGB colour, each channel 0–255; two colours are equal when every channel is.
    /// </summary>
    public struct FS_COLOR : IEquatable<FS_COLOR>
    {
        public int A;
        public int R;
        public int G;
        public int B;

        public FS_COLOR(int a, int r, int g, int b)
        {
            A = a;
            R = r;
            G = g;
            B = b;
        }

        public bool Equals(FS_COLOR other) => A == other.A && R == other.R && G == other.G && B == other.B;

        public override bool Equals(object obj) => obj is FS_COLOR other && Equals(other);

        /// <summary>
        /// Packs the channels into one int with A in the top byte; e.g. A=255, R=16, G=32, B=48
        /// gives 0xFF102030, a negative int.
        /// </summary>
        public override int GetHashCode() => (A << 24) | (R << 16) | (G << 8) | B;

        public static bool operator ==(FS_COLOR left, FS_COLOR right) => left.Equals(right);

        public static bool operator !=(FS_COLOR left, FS_COLOR right) => !left.Equals(right);
    }
}
