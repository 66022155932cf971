/*
 * Hit-tests a page point against one PDF annotation using cached geometry: text-markup rectangles,
 * line points, circle or square bounds, or ink strokes, each with the stroke width and fill flag
 * it needs. PointInThisAnnot picks the first kind of geometry whose fields are all set and passes
 * the point to IsPointOnLine, IsPointOnEllipse or IsPointOnRect. These widen every stroke and
 * outline by a tolerance of 3 page units so that thin outlines stay clickable. An unfilled shape
 * counts as hit only on its border band; a filled one counts over its whole area.
 */
using PelroDor.Pdf;
using PelroDor.Pdf.Net.Annotations;
using PelroDor.Pdf.Wpf;
using PelroDor.Pdf.Wpf.Extensions;
using System;
using System.Linq;

namespace PdfTabPlug.PdfEditPlugs
{
    /// <summary>
    /// 注释代理对象
    /// </summary>
    public class AnnotProxyObject
    {
        #region 各种注释私有对象

        /// <summary>
        /// 点击判断使用
        /// </summary>
        private float _threshold = 3;

        /// <summary>
        /// 标记注释
        /// </summary>
        private FS_RECTF[] _textMarkupAnnotRects;

        /// <summary>
        /// 直线注释
        /// </summary>
        private FS_POINTF[] _linePoints;
        /// <summary>
        /// Stroke width of the line annotation. If it is null, the line branch is skipped and the
        /// later kinds are tried.
        /// </summary>
        private float? _lineWidth;

        /// <summary>
        /// 圆形注释
        /// </summary>
        private FS_RECTF? _circleRect;
        private float? _circleBorderWidth;
        /// <summary>
        /// Whether the ellipse interior counts as a hit, not just its border band.
        /// </summary>
        private bool? _circleFill;

        /// <summary>
        /// 矩形注释
        /// </summary>
        private FS_RECTF? _squareRect;
        private float? _squareBorderWidth;
        /// <summary>
        /// Whether the rectangle interior counts as a hit, not just its border band.
        /// </summary>
        private bool? _squareFill;

        /// <summary>
        /// 墨迹注释
        /// </summary>
        private FS_POINTF[][] _inkPoints;
        /// <summary>
        /// One width is used for every ink stroke.
        /// </summary>
        private float? _inkWidth;



        #endregion

        #region 属性

        /// <summary>
        /// 页面中的注释
        /// </summary>
        public PdfAnnotation Annotation { get; }

        #endregion

        /// <summary>
        /// 点击判定，判断指定页面坐标是否在当前注释中
        /// </summary>
        public bool PointInThisAnnot(FS_POINTF pagePoint)
        {
            // Only one branch runs, in the order markup, line, circle, square, ink. A non-null
            // markup array decides the result even when no rectangle contains the point.
            if (_textMarkupAnnotRects != null)
            {
                if (_textMarkupAnnotRects.Any(p => p.Contains(pagePoint)))
                {
                    return true;
                }
            }
            else if (_linePoints != null && _lineWidth != null)
            {
                try
                {
                    // Consecutive points form segments, so n points are tested as n-1 segments. A
                    // single point gives no segment and never hits.
                    for (int i = 0; i < _linePoints.Length - 1; i++)
                    {
                        if (IsPointOnLine(pagePoint, _linePoints[i], _linePoints[i + 1], _lineWidth.Value, _threshold))
                        {
                            return true;
                        }
                    }
                }
                catch { }
            }
            else if (_circleRect != null && _circleBorderWidth != null && _circleFill != null)
            {
                if (IsPointOnEllipse(pagePoint, _circleRect.Value, _circleBorderWidth.Value, _threshold, _circleFill.Value))
                {
                    return true;
                }
            }
            else if (_squareRect != null && _squareBorderWidth != null && _squareFill != null)
            {
                if (IsPointOnRect(pagePoint, _squareRect.Value, _squareBorderWidth.Value, _threshold, _squareFill.Value))
                {
                    return true;
                }
            }
            else if (_inkPoints != null && _inkWidth != null)
            {
                try
                {
                    // Each stroke is tested as its own polyline. No segment joins the last point
                    // of one stroke to the first point of the next.
                    foreach (var pointsSingle in _inkPoints)
                    {
                        for (int i = 0; i < pointsSingle.Length - 1; i++)
                        {
                            if (IsPointOnLine(pagePoint, pointsSingle[i], pointsSingle[i + 1], _inkWidth.Value, _threshold))
                            {
                                return true;
                            }
                        }
                    }
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// 点是否在一个直线线段上
        /// </summary>
        public bool IsPointOnLine(FS_POINTF point, FS_POINTF lineStart, FS_POINTF lineEnd, float lineWidth, float threshold)
        {

            // 计算点到线段的向量
            float vectorX = point.X - lineStart.X;
            float vectorY = point.Y - lineStart.Y;

            // 计算线段的向量
            float lineVectorX = lineEnd.X - lineStart.X;
            float lineVectorY = lineEnd.Y - lineStart.Y;

            // 计算线段的长度平方
            float lineLengthSquared = lineVectorX * lineVectorX + lineVectorY * lineVectorY;

            // 计算点到线段的投影长度
            float projection = vectorX * lineVectorX + vectorY * lineVectorY;

            // 若投影长度为负数或大于线段长度的平方，则点不在线段上
            bool isPointOnLine = true;
            // The projection is a raw dot product, so comparing it with the squared length tests
            // whether the foot of the perpendicular falls between the two ends. For segment
            // (0,0)-(10,0), the point (5,2) gives 50 against 100 and passes; the point (12,0)
            // gives 120 and misses, since there are no rounded caps past the ends.
            if (projection < 0 || projection > lineLengthSquared)
            {
                isPointOnLine = false;
            }

            // 如果点在线段上，则计算点到线段的距离
            if (isPointOnLine)
            {
                // For a zero-length segment the projection is 0 and passes the check above. The
                // test then falls back to plain distance from the start point.
                if (lineLengthSquared != 0)
                {
                    float u = projection / lineLengthSquared;
                    float closestPointX = lineStart.X + u * lineVectorX;
                    float closestPointY = lineStart.Y + u * lineVectorY;
                    // With lineWidth 2 and threshold 3, the point (5,2) is 2 away from its closest
                    // point (5,0), which is within 1+3=4, so it hits.
                    float distance = (float)Math.Sqrt((point.X - closestPointX) * (point.X - closestPointX) + (point.Y - closestPointY) * (point.Y - closestPointY));



                    // 判断距离是否小于等于线段宽度的一半
                    return distance <= lineWidth / 2 + threshold;
                }
                else
                {
                    float distance = (float)Math.Sqrt((point.X - lineStart.X) * (point.X - lineStart.X) + (point.Y - lineStart.Y) * (point.Y - lineStart.Y));


                    return distance <= (lineWidth / 2) + threshold;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 点是否在椭圆上
        /// </summary>
        public bool IsPointOnEllipse(FS_POINTF point, FS_RECTF rect, float lineWidth, float threshold, bool isFillBackground)
        {
            // 计算椭圆中心
            float centerX = rect.left + rect.Width / 2;
            float centerY = rect.bottom + rect.Height / 2;

            // 计算长轴和短轴
            float a = rect.Width / 2 + threshold;
            // The outer ellipse grows each semi-axis by threshold. A 100x50 rect at the origin
            // gives centre (50,25), a=53 and b=28.
            float b = rect.Height / 2 + threshold;

            // 计算椭圆的标准方程
            double standardizedEquation = System.Math.Pow(point.X - centerX, 2) / System.Math.Pow(a, 2) + System.Math.Pow(point.Y - centerY, 2) / System.Math.Pow(b, 2);

            // 判断标准方程的值和线宽
            if (standardizedEquation > 1)
            {
                // A value above 1 lies outside the outer ellipse.
                return false;
            }
            else
            {
                if (isFillBackground)
                {
                    return true;
                }
                else
                {
                    // 计算椭圆
                    float centerX1 = rect.left + rect.Width / 2;
                    float centerY1 = rect.bottom + rect.Height / 2;

                    // 计算长轴和短轴
                    float a1 = rect.Width / 2 - lineWidth - threshold;
                    // The inner ellipse shrinks each semi-axis by the line width plus threshold,
                    // so a hit lies between the inner and outer curves. For the 100x50 rect with
                    // lineWidth 2, a1=45 and b1=20. The point (50,3) gives 484/400=1.21, which
                    // hits, while the centre gives 0 and misses.
                    float b1 = rect.Height / 2 - lineWidth - threshold;

                    // 计算椭圆的标准方程
                    standardizedEquation = System.Math.Pow(point.X - centerX1, 2) / System.Math.Pow(a1, 2) + System.Math.Pow(point.Y - centerY1, 2) / System.Math.Pow(b1, 2);

                    if (standardizedEquation >= 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// 点是否在矩形上
        /// </summary>
        public bool IsPointOnRect(FS_POINTF point, FS_RECTF rect, float lineWidth, float threshold, bool isFillBackground)
        {
            // The point is first tested against the rectangle GetSurroundingRect returns for the
            // tolerance. A point outside it is never a hit.
            if (!rect.GetSurroundingRect(threshold).Contains(point))
            {
                return false;
            }


            if (isFillBackground)
            {
                return true;
            }
            else
            {
                float hotW = lineWidth + threshold;
                // 宽度小于热区两倍，只会选中，否则命中后需要反检测内部是否是空的
                if (rect.Width <= hotW * 2 || rect.Height <= hotW * 2)
                {
                    // With lineWidth 2 and threshold 3, hotW is 5, so any rectangle 10 or less
                    // wide or high counts as all border.
                    return true;
                }

                // For larger rectangles, the rectangle for -hotW marks the hollow centre. A point
                // outside it but within the outer test lies on the border band.
                var r = rect.GetSurroundingRect(-hotW);
                if (!r.Contains(point))
                {
                    return true;
                }
            }

            // Reached only for an unfilled rectangle when the point lies in its hollow centre.
            return false;
        }
    }
}
