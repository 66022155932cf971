namespace PdfPrint
{
    /// <summary>
    /// 水印坐落位置
    /// </summary>
    public enum XWatermarkDock
    {
        /// <summary>
        /// 铺满
        /// </summary>
        Tile,

        /// <summary>
        /// 中间
        /// </summary>
        Center,

        /// <summary>
        /// 左边
        /// </summary>
        Left,

        /// <summary>
        /// 左顶角
        /// </summary>
        LeftTop,

        /// <summary>
        /// 顶部
        /// </summary>
        Top,

        /// <summary>
        /// 右顶角
        /// </summary>
        RightTop,

        /// <summary>
        /// 右边 
        /// </summary>
        Right,

        /// <summary>
        /// 右底角
        /// </summary>
        RightBottom,

        /// <summary>
        /// 底部
        /// </summary>
        Bottom,

        /// <summary>
        /// 左底角
        /// </summary>
        LeftBottom
    }
}
