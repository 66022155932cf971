namespace PdfPrint
{
    /// <summary>
    /// Placements for a watermark: tiled, centred, or docked to an edge or corner.
    /// </summary>
    public enum XWatermarkDock
    {
        Tile,
        Center,
        Left,
        LeftTop,
        Top,
        RightTop,
        Right,
        RightBottom,
        Bottom,
        LeftBottom
    }
}
