using System;
using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// A transformation matrix [a b c d e f] (public pdfium's FS_MATRIX layout); the point (x, y)
    /// maps to (a*x + c*y + e, b*x + d*y + f).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FS_MATRIX
    {
        #region 字段

        public float a;
        public float b;
        public float c;
        public float d;
        public float e;
        public float f;

        #endregion

        #region 构造方法

        /// <summary>
        /// The identity matrix.
        /// </summary>
        public FS_MATRIX()
            : this(1f, 0f, 0f, 1f, 0f, 0f)
        {
        }

        public FS_MATRIX(float a, float b, float c, float d, float e, float f)
        {
            this.a = a;
            this.b = b;
            this.c = c;
            this.d = d;
            this.e = e;
            this.f = f;
        }

        public FS_MATRIX(double a, double b, double c, double d, double e, double f)
            : this((float)a, (float)b, (float)c, (float)d, (float)e, (float)f)
        {
        }

        #endregion

        #region 方法

        public void TransformPoint(ref float x, ref float y)
        {
            var tx = a * x + c * y + e;
            y = b * x + d * y + f;
            x = tx;
        }

        /// <summary>
        /// Scales a horizontal distance by the length of the matrix's X axis.
        /// </summary>
        public void TransformXDistance(ref float dx)
        {
            var fx = a * dx;
            var fy = b * dx;
            dx = (float)Math.Sqrt(fx * fx + fy * fy);
        }

        /// <summary>
        /// Maps the four corners and takes the box around them.
        /// </summary>
        public void TransformRect(ref FS_RECTF rect)
        {
            float[] xs = { rect.left, rect.right, rect.left, rect.right };
            float[] ys = { rect.top, rect.top, rect.bottom, rect.bottom };
            for (int i = 0; i < 4; i++)
                TransformPoint(ref xs[i], ref ys[i]);
            rect.left = Math.Min(Math.Min(xs[0], xs[1]), Math.Min(xs[2], xs[3]));
            rect.right = Math.Max(Math.Max(xs[0], xs[1]), Math.Max(xs[2], xs[3]));
            rect.bottom = Math.Min(Math.Min(ys[0], ys[1]), Math.Min(ys[2], ys[3]));
            rect.top = Math.Max(Math.Max(ys[0], ys[1]), Math.Max(ys[2], ys[3]));
        }

        /// <summary>
        /// Sets this matrix to the inverse of m (identity when m cannot be inverted).
        /// </summary>
        public void SetReverse(FS_MATRIX m)
        {
            var det = m.a * m.d - m.b * m.c;
            if (det == 0)
            {
                a = d = 1;
                b = c = e = f = 0;
                return;
            }
            a = m.d / det;
            b = -m.b / det;
            c = -m.c / det;
            d = m.a / det;
            e = -(m.e * a + m.f * c);
            f = -(m.e * b + m.f * d);
        }

        #endregion
    }
}
