using TorlaVex.Tool.Enums;

namespace CamoryPDF.Extensions.Controls
{
    /// <summary>
    /// One ribbon tab a page adds: its header text, its control and the main tool it shows under.
    /// </summary>
    public class RibbonItem
    {
        #region 属性
        public string Header { get; set; }

        public object Content { get; set; }

        public MainToolType ToolType { get; set; }
        #endregion
    }
}
