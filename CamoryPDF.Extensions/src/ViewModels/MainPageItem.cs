using TorlaVex.Tool.Enums;

namespace CamoryPDF.ViewModels
{
    /// <summary>
    /// One of the main window's pages, such as the reader or the tool box.
    /// </summary>
    public class MainPageItem
    {
        #region 属性
        public string Header { get; set; }

        public MainToolType ToolType { get; set; }
        #endregion
    }
}
