namespace Screenshots.Watermarker
{
    /// <summary>
    /// Where a watermark sits on the image.
    /// </summary>
    public enum WatermarkPosition
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
