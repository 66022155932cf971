namespace PdfTabPlug.Enums
{
    /// <summary>
    /// None is zero, so an unset value means no supported mode. Search treats every mode except
    /// TextEdit by switching to Select.
    /// </summary>
    public enum EditMode
    {
        /// <summary>
        /// 不支持
        /// </summary>
        None = 0,

        /// <summary>
        /// 滚动
        /// </summary>
        Hand,

        /// <summary>
        /// 选中
        /// </summary>
        Select,

        /// <summary>
        /// 文本编辑
        /// </summary>
        TextEdit,

        /// <summary>
        /// 图片编辑
        /// </summary>
        ImageEdit,

        /// <summary>
        /// 绘制
        /// </summary>
        Draw,

        /// <summary>
        /// 注释编辑
        /// </summary>
        AnnotEdit,
    }
}
