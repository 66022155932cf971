namespace CamoryPDF.Extensions.Plugs
{
    /// <summary>
    /// A file extension a plug opens, with the language key of its description.
    /// </summary>
    public class SupportedFileInfo
    {
        #region 属性
        public string FileExtension { get; set; }

        public string Desc { get; set; }
        #endregion
    }
}
