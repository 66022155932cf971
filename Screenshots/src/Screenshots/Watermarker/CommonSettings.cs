/*
 * Holds mutable watermark settings, which start at size 20, opacity 1 and a single default
 * position.
 */
using System.Collections.Generic;

namespace Screenshots.Watermarker

{
    public class CommonSettings
    {
        /// <summary>
        /// 水印大小
        /// </summary>
        public int Size { get; set; } = 20;

        
        /// <summary>
        /// The one-slot array puts a single WatermarkPosition default value into the list, so Count
        /// starts at 1, not 0.
        /// </summary>
        public List<WatermarkPosition> PositionList { get; set; } = new List<WatermarkPosition>(new WatermarkPosition[1]);

        /// <summary>
        /// 透明度
        /// </summary>
        public double Opacity { get; set; } = 1;

    }
}
